/*
 * Text adapter whose lowercase members mirror those of Unity's UI Text component.
 */
namespace NORLAVEX.Core.TextAdapters
{
    public interface IText
    {
        string text { get; set; }

        bool isActiveAndEnabled { get; }
    }
}
