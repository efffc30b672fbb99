using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using SmartLocalization;
using NORLAVEX.Utils;
using UnityEngine;
using Zenject;

namespace NORLAVEX
{
    public sealed class ProjectInitializer : IInitializable
    {
        public void Initialize()
        {
#if UNITY_ANDROID
            ServicePointManager.ServerCertificateValidationCallback +=
                (sender, certificate, chain, errors) => { return errors == SslPolicyErrors.None; };

#endif
            var localizationCatalog = Resources.Load<TextAsset>("Localization/default_localization");
            LocalizationHelper.InitLocalizationIso();
            LanguageManager.Instance.AppendLanguageWithTextData(localizationCatalog.text);
            LanguageManager.Instance.ChangeLanguage("en");
            LanguageManager.SetDontDestroyOnLoad();
        }
    }
}
