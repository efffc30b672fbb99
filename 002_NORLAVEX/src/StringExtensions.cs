/*
 * Extension method that turns a localization key into text using the LanguageManager singleton.
 */
using SmartLocalization;

public static class StringExtensions
{
    public static string Localize(this string key)
    {
        return LanguageManager.Instance.GetTextValue(key);
    }
}
