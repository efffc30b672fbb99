using System.Globalization;
using System.Threading;

namespace NORLAVEX.Utils
{
    /// <summary>
    /// The language the texts are shown in, by ISO code. The game ships one language, English, and
    /// numbers and dates are formatted in its culture whatever the device's settings.
    /// </summary>
    public static class LocalizationHelper
    {
        public const string DefaultIso = "en";

        public static string Iso { get; private set; }

        public static void InitLocalizationIso()
        {
            Iso = DefaultIso;
            var culture = CultureInfo.GetCultureInfo(Iso);
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }
    }
}
