/*
 * Localization key suffixes; LocalizedEntity builds one key per member, seven in all, with Name
 * first at 0.
 */
namespace Design.Model.Enums
{
    public enum LocalizationField
    {
        Name,

        Description,

        Header,

        Content,

        Title,

        Text,

        Outfit
    }
}
