/*
 * Holds the directory channel's settings: an output path plus three integer limits, each written
 * through UpdateProperty, and a Clone that copies them.
 */
using System;

namespace BELTARIA.Agent.Common.Entities
{
    [Serializable]
    public class DirectoryChannelConfig : AgentChannelConfig
    {
        private string outputPath;
        private int maximumSize;
        private int minimumSize;
        private int percentToFree;

        public string OutputPath
        {
            get { return outputPath; }
            set { UpdateProperty<string>("outputPath", value); }
        }

        public int MaximumSize
        {
            get { return maximumSize; }
            set { UpdateProperty<int>("maximumSize", value); }
        }

        public int MinimumSize
        {
            get { return minimumSize; }
            set { UpdateProperty<int>("minimumSize", value); }
        }

        public int PercentToFree
        {
            get { return percentToFree; }
            set { UpdateProperty<int>("percentToFree", value); }
        }
        #region implement ICloneable

        /// <summary>
        /// Copies the fields straight into a new instance, bypassing the setters, so the copy gets
        /// the same values, including the inherited enabled flag. The strings are shared, which is
        /// harmless because strings are immutable.
        /// </summary>
        public override object Clone()
        {
            DirectoryChannelConfig channel = new DirectoryChannelConfig();
            channel.enabled = this.enabled;
            channel.outputPath = this.outputPath;
            channel.maximumSize = this.maximumSize;

            channel.minimumSize = this.minimumSize;
            channel.percentToFree = this.percentToFree;

            return channel;
        }
        #endregion
    }
}
