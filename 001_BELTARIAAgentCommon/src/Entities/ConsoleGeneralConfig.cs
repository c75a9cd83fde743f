/*
 * Holds the console's language setting, reading it from the generalConfig section of the General
 * configuration under the console prefix rather than the service prefix. Saving writes the
 * language only when IsPropertyChanged reports it as changed.
 */
namespace BELTARIA.Agent.Common.Entities
{
    public class ConsoleGeneralConfig : ConfigEntity
    {
        private string language;

        public string Language
        {
            get { return language; }
            set { UpdateProperty<string>("language", value); }
        }

        protected override void ConfigToObject()
        {
            language = Section["Language"];
        }

        protected override void ObjectToConfig()
        {
            if (IsPropertyChanged("Language"))
            {
                Section["Language"] = language;
            }
        }

        protected override string ConfigPrefixName
        {
            get { return AGENT_CONSOLE_CONFIG_PREFIX; }
        }

        protected override string ConfigName
        {
            get { return "General"; }
        }

        protected override string ConfigSectionName
        {
            get { return "generalConfig"; }
        }

        /// <summary>
        /// Copies only the language into a new instance; Load or Save fetches the section and
        /// configuration again.
        /// </summary>
        public override object Clone()
        {
            ConsoleGeneralConfig clone = new ConsoleGeneralConfig();
            clone.language = this.language;
            return clone;
        }
    }
}
