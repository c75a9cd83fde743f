/*
 * Maps a single license file path between the b1ServerConfig section of the B1Server configuration
 * and this entity. Loading always reads the path, while saving writes it only when
 * IsPropertyChanged reports a change and otherwise leaves the stored value alone.
 */
using System;

namespace BELTARIA.Agent.Common.Entities
{
    [Serializable]
    public class B1ServerConfig : ConfigEntity
    {
        private string licenseFilePath;

        public string LicenseFilePath
        {
            get { return licenseFilePath; }
            set { UpdateProperty<string>("licenseFilePath", value); }
        }

        protected override string ConfigName
        {
            get { return "B1Server"; }
        }

        protected override string ConfigSectionName
        {
            get { return "b1ServerConfig"; }
        }

        protected override void ConfigToObject()
        {
            licenseFilePath = Section["LicenseFilePath"];
        }

        protected override void ObjectToConfig()
        {
            if (IsPropertyChanged("LicenseFilePath"))
            {
                Section["LicenseFilePath"] = licenseFilePath;
            }
        }

        /// <summary>
        /// Copies only the path; the new instance starts with its own creation time and no loaded
        /// section.
        /// </summary>
        public override object Clone()
        {
            B1ServerConfig clone = new B1ServerConfig();
            clone.licenseFilePath = licenseFilePath;
            return clone;
        }
    }
}
