using System;
using System.IO;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Service.TaskManagement;
using Xunit;

namespace BELTARIA.Agent.Tests.Service
{
    /// <summary>
    /// The system status report task (EwaTask) and the rating rules it loads from the shipped
    /// Config/BELTARIA.Agent.Service.SystemReport.RatingRule.config.
    /// </summary>
    public class EwaTests
    {
        private static string ShippedConfigFolder()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "004_BELTARIAAgentService", "Config")))
            {
                dir = dir.Parent;
            }
            Assert.NotNull(dir);
            return Path.Combine(dir.FullName, "004_BELTARIAAgentService", "Config") + Path.DirectorySeparatorChar;
        }

        // Backups in the last 30 days: [0,1) Poor, [1,4) Acceptable, [4,...) Excellent.
        [Theory]
        [InlineData(0, RatingValue.Poor)]
        [InlineData(1, RatingValue.Acceptable)]
        [InlineData(3.99, RatingValue.Acceptable)]
        [InlineData(4, RatingValue.Excellent)]
        public void BackupCountRatedAtTheBoundariesOfTheShippedRule(double backups, RatingValue expected)
        {
            string previous = Utility.ConfigurationFolder;
            Utility.ConfigurationFolder = ShippedConfigFolder();
            try
            {
                EwaTask task = new EwaTask(null, new TaskEntity());
                Assert.Equal(expected, task.SysReportRatingRule.Statistic.Rating((decimal)backups, DbServerType.MSSQL));
            }
            finally
            {
                Utility.ConfigurationFolder = previous;
            }
        }
    }
}
