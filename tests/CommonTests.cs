using System;
using System.IO;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Utilities;
using Xunit;

namespace BELTARIA.Agent.Tests
{
    public class CommonTests
    {
        [Fact]
        public void ConfigFileSavedAndLoadedAgain()
        {
            LogManager.Initialize();
            string folder = Path.Combine(Path.GetTempPath(), "beltaria-config-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            string previous = Utility.ConfigurationFolder;
            Utility.ConfigurationFolder = folder;
            try
            {
                Directory.CreateDirectory(folder);
                ApprovalConfig config = new ApprovalConfig();
                config.NewTaskApproval = ApprovalType.Auto;
                config.UpdateTaskApproval = ApprovalType.Disabled;
                config.OutgoingDataApproval = ApprovalType.Mannual;
                config.HealingApproval = ApprovalType.Auto;
                config.Recipients = new System.Collections.Generic.List<string> { "admin@example.com" };
                Assert.True(new ConfigProvider<ApprovalConfig>().SetConfig(config));

                ApprovalConfig loaded = new ConfigProvider<ApprovalConfig>().GetConfig();
                Assert.Equal(ApprovalType.Auto, loaded.NewTaskApproval);
                Assert.Equal(ApprovalType.Disabled, loaded.UpdateTaskApproval);
                Assert.Equal(ApprovalType.Mannual, loaded.OutgoingDataApproval);
                Assert.Equal(new[] { "admin@example.com" }, loaded.Recipients);
            }
            finally
            {
                Utility.ConfigurationFolder = previous;
            }
        }
    }
}
