/*
 * Opens the online help file in the language set in the console's general configuration. Execute
 * reads that language and falls back to en-US if reading the configuration throws. It maps the
 * culture through a static table to a short suffix, builds the .chm file name from that suffix,
 * and hands the path to the shared context to display. Cultures missing from the table use the EN
 * suffix.
 */
using System;
using System.Collections.Generic;

using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Console
{
    internal class OnlineHelpAction : HelpAction
    {
        public OnlineHelpAction(ActionContext context)
            : base(context)
        {
        }

        #region PublicMethod

        public override void Execute()
        {
            #region [Get language value]
            // Get language value
            string languageValue = @"en-US";

            // Any exception from creating the provider or reading the config is only logged and
            // leaves languageValue at en-US, so help still opens.
            try
            {
                ConfigProvider<ConsoleGeneralConfig> provider = new ConfigProvider<ConsoleGeneralConfig>();
                ConsoleGeneralConfig config = provider.GetConfig();
                languageValue = config.Language;
            }
            catch(Exception exception)
            {
                LogManager.Logger.Error("Get language from display configuration failed, using default language", exception);
            }

            #endregion

            #region [Limit display language for online help]
            // Unknown cultures fall back to EN, which is not the US suffix that en-US maps to; for
            // example, fr-CA gives BELTARIA_OnlineHelp_EN.chm.
            string pre_language = "EN";
            // The dictionary uses the default comparer, so matching is case-sensitive: en-us would
            // not match en-US and would get EN.
            if (languages.ContainsKey(languageValue))
            {
                pre_language = languages[languageValue];
            }
            #endregion

            // Plain concatenation, so HelpFolder must end with a separator. For example, zh-TW
            // gives HelpFolder + "BELTARIA_OnlineHelp_TW.chm".
            string onlineHelpFilePath = Utility.HelpFolder + string.Format(HelpFileName, pre_language);
            BELTARIAContext.Instance.DisplayHelpDocument(onlineHelpFilePath);
        }

        #endregion

        #region Constants

        /// <summary>
        /// {0} receives the suffix from the table, or EN.
        /// </summary>
        private const string HelpFileName = "BELTARIA_OnlineHelp_{0}.chm";
        private static Dictionary<string, string> languages;

        #endregion

        #region StaticMethod

        /// <summary>
        /// The static constructor fills the table once, before the type is first used; Add throws
        /// on a duplicate key, so each culture may appear only once.
        /// </summary>
        static OnlineHelpAction()
        {
            // Initial languages.
            languages = new Dictionary<String, string>();
            languages.Add("cs-CZ", "CZ");
            languages.Add("da-DK", "DK");
            languages.Add("nl-NL", "NL");
            languages.Add("fi-FI", "FI");
            languages.Add("fr-FR", "FR");
            languages.Add("hu-HU", "HU");
            languages.Add("it-IT", "IT");
            languages.Add("nb-NO", "NO");
            languages.Add("pl-PL", "PL");
            languages.Add("ru-RU", "RU");
            languages.Add("sk-SK", "SK");
            languages.Add("sv-SE", "SE");
            languages.Add("pt-BR", "BR");
            languages.Add("pt-PT", "PT");
            languages.Add("en-GB", "GB");
            languages.Add("en-US", "US");
            languages.Add("zh-CN", "CN");
            languages.Add("zh-TW", "TW");
            languages.Add("de-DE", "DE");
            languages.Add("el-GR", "GR");
            languages.Add("he-IL", "IL");
            languages.Add("ja-JP", "JP");
            languages.Add("ko-KR", "KR");
            languages.Add("es-CO", "CO");
            languages.Add("es-ES", "ES");

        }
        #endregion
    }
}
