/*
 * Filter kinds for lists, with None as the default zero value.
 */
namespace NORLAVEX.Core.List.ListFilter
{
    public enum ListFilterType
    {
        None,
        Odd,
        Even,
        Male,
        Female,
    }
}
