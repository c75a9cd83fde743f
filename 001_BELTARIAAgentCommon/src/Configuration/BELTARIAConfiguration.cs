/*
 * Wraps a loaded System.Configuration.Configuration object together with a file path made from the
 * configuration folder, a component and a name. Callers get a custom section through
 * getBELTARIAConfigSection, which first adds the group and the section to the object when they are
 * missing, so the same call serves both reading and creating. Changes stay in the wrapped object
 * until save writes them out. saveAs writes to another path built the same way, and delete removes
 * the file at the stored path.
 */
using System.Collections.Generic;
using System.Configuration;
using System.IO;

using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Common.Configuration
{
    public class BELTARIAConfiguration
    {
        private System.Configuration.Configuration config;
        private string fileName;

        /// <summary>
        /// Create a new BELTARIA Configuration instance
        /// Only used internal.
        /// </summary>
        internal BELTARIAConfiguration(System.Configuration.Configuration config, string component, string name)
        {
            this.config = config;
            // Plain concatenation with no separator added, so any path separator must already be
            // part of ConfigurationFolder. Example: component BELTARIA.Agent.Common and name
            // System give the folder followed by BELTARIA.Agent.Common.System.config.
            this.fileName = Utility.ConfigurationFolder + component + "." + name + ".config";
        }

        public BELTARIAConfigSection getBELTARIAConfigSection(string groupName, string sectionName)
        {
            ConfigurationSectionGroup configurationSectionGroup = config.RootSectionGroup.SectionGroups[groupName];
            if (configurationSectionGroup == null)
            {
                config.RootSectionGroup.SectionGroups.Add(groupName, new ConfigurationSectionGroup());
                // Read back from the collection so the variable refers to the group as it is
                // registered under groupName.
                configurationSectionGroup = config.RootSectionGroup.SectionGroups[groupName];
            }

            if (configurationSectionGroup.Sections[sectionName] == null)
            {
                configurationSectionGroup.Sections.Add(sectionName, new BELTARIAConfigSection());
            }
            // The as-cast yields null if the section found under groupName/sectionName is not a
            // BELTARIAConfigSection.
            return config.GetSection(groupName + "/" + sectionName) as BELTARIAConfigSection;
        }

        public void removeBELTARIAConfigSection(string groupName, string sectionName, bool keepGroup)
        {
            ConfigurationSectionGroup configurationSectionGroup = config.RootSectionGroup.SectionGroups[groupName];
            if (configurationSectionGroup != null &&
                configurationSectionGroup.Sections[sectionName] != null)
            {
                configurationSectionGroup.Sections.Remove(sectionName);
            }
            // With keepGroup false the whole group goes, including any other sections it still
            // holds, even when sectionName itself was not present.
            if (!keepGroup && configurationSectionGroup != null)
            {
                config.RootSectionGroup.SectionGroups.Remove(groupName);
            }
        }

        /// <summary>
        /// Save to current file
        /// </summary>
        public void save()
        {
            if (File.Exists(fileName))
            {
                // Clears attributes such as read-only on an existing file so the full save can
                // overwrite it.
                File.SetAttributes(fileName, FileAttributes.Normal);
            }
            config.Save(ConfigurationSaveMode.Full);
        }

        /// <summary>
        /// Save As
        /// </summary>
        /// <param name="component"></param>
        /// <param name="name"></param>
        public void saveAs(string component, string name)
        {
            // This local shadows the field, so after saveAs, save and delete still act on the
            // original path.
            string fileName = Utility.ConfigurationFolder + component + "." + name + ".config";
            config.SaveAs(fileName);
        }

        /// <summary>
        /// Delete the current file
        /// </summary>
        public void delete()
        {
            File.Delete(fileName);
        }
    }
}
