/*
 * Tests the system status report in two ways. EwaTests checks parts of it without a database: the
 * backup-count rating read from the shipped rule file, and the XML of a database list.
 * EwaTaskRunTests shares the SqlServer collection fixture. Its constructor seeds a company
 * database, that company's entry in SBO-COMMON and one recent msdb backup, but only if the
 * database is missing, so later instances reuse the data. Its test imports a checksummed task file
 * if TaskMgr lacks the task, runs it for that company and then reads the result XML and the
 * company list.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Service.Business.B1ServerProxy;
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
        // Backups in the last 30 days: [0,1) Poor, [1,4) Acceptable, [4,...) Excellent.
        [Theory]
        [InlineData(0, RatingValue.Poor)]
        [InlineData(1, RatingValue.Acceptable)]
        [InlineData(3.99, RatingValue.Acceptable)]
        [InlineData(4, RatingValue.Excellent)]
        public void BackupCountRatedAtTheBoundariesOfTheShippedRule(double backups, RatingValue expected)
        {
            LogManager.Initialize();
            string previous = Utility.ConfigurationFolder;
            // The folder ends in a separator, as the setup example also sets it, so the rule file
            // comes from the repository's shipped Config folder rather than the fixture's.
            Utility.ConfigurationFolder = Path.Combine(SqlServerFixture.RepositoryRoot, "004_BELTARIAAgentService", "Config") + Path.DirectorySeparatorChar;
            try
            {
                // Only the rating rule that the task loads is used, so no task manager and an
                // empty entity are enough.
                EwaTask task = new EwaTask(null, new TaskEntity());
                // InlineData cannot hold decimal constants, so the count arrives as a double and
                // is converted here; 3.99 shows that the upper bound 4 is exclusive.
                Assert.Equal(expected, task.SysReportRatingRule.Statistic.Rating((decimal)backups, DbServerType.MSSQL));
            }
            finally
            {
                // The folder is static state shared by every test, so it is put back even when the
                // assertion fails.
                Utility.ConfigurationFolder = previous;
            }
        }

        // The Database Settings section keeps a brace in a database's path, as in a folder named
        // by a GUID, for every database of the list.
        [Fact]
        public void DatabaseSettingsKeepBracesInThePaths()
        {
            DbBasicInfoList list = new DbBasicInfoList();
            foreach (string db in new[] { "SBO-COMMON", "SBODEMO" })
            {
                DbBasicInfo info = new DbBasicInfo();
                info.DbName = db;
                // The braces are literal characters in a verbatim path; the test fails if ToXml
                // drops or alters them.
                info.DbPath = @"C:\Data\{5E2A}\" + db + ".mdf";
                list.Add(info);
            }

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(list.ToXml());
            // Row Id 1 is the second database of the list, SBODEMO, so rows are expected to be
            // numbered from 0 in list order.
            Assert.Equal(@"C:\Data\{5E2A}\SBODEMO.mdf", doc.SelectSingleNode("//Row[@Id='1']/Column[@Name='Database Full Path']").InnerText);
        }
    }

    /// <summary>
    /// The system status report task (GUID 0001290086) run through TaskMgr for one company on the
    /// SQL Server stand-in: its sections, its Overview rating and the company's rating.
    /// </summary>
    [Collection("SqlServer")]
    public class EwaTaskRunTests
    {
        private const string CompanyDb = "SBODEMO_EWA";
        private const string EwaGuid = "0001290086";

        private readonly SqlServerFixture fixture;

        public EwaTaskRunTests(SqlServerFixture fixture)
        {
            this.fixture = fixture;
            // The static folder points at the fixture's configuration, where TaskMgr works and
            // where WriteTaskFile saves the task file.
            Utility.ConfigurationFolder = fixture.ConfigFolder;

            if (!fixture.DatabaseExists(CompanyDb))
            {
                fixture.Execute("master", "CREATE DATABASE [" + CompanyDb + "]");
                // Batches are separated by GO lines, as in a T-SQL script. CINF's Version 880181
                // lies in the task's CmpDbVersion range 880000 to 889999, and OACP's DfltIncom
                // value is what the test later expects as the Domestic Revenue Account.
                fixture.Execute(CompanyDb, "CREATE TABLE CINF (CompnyName nvarchar(100), Version int, EnbSgmnAct char(1), RelStkNoPr char(1), BlockZeroQ char(1), EnblExpns char(1), RateBase char(1))\nGO\n"
                    + "INSERT INTO CINF VALUES ('OEC Computers', 880181, 'N', 'Y', 'N', 'Y', 'P')\nGO\n"
                    + "CREATE TABLE OADM (CompnyName nvarchar(100), CompnyAddr nvarchar(254), CompType char(1), MainCurncy nvarchar(3), SysCurrncy nvarchar(3), Country nvarchar(3), "
                    + "InvntSystm char(1), PriceSys char(1), CostPrcLst int, GrossBySal char(1), RoundMthd char(1), SumDec int, PriceDec int, RateDec int, QtyDec int, PercentDec int, "
                    + "MeasureDec int, DecSep nvarchar(1), SHandleWT char(1), SDfltWT nvarchar(4), NINum nvarchar(32), ExpireDate datetime, CrtfcateNO nvarchar(32), PHandleWT char(1), PDfltWT nvarchar(4))\nGO\n"
                    + "INSERT INTO OADM VALUES ('OEC Computers', '10 Main Street', 'C', 'EUR', 'EUR', 'DE', 'M', 'N', 1, 'Y', 'Y', 2, 2, 4, 3, 2, 3, '.', 'N', '', '', NULL, '', 'N', '')\nGO\n"
                    + "CREATE TABLE OACP (F_RefDate datetime, DpmSalAct nvarchar(15), DfltIncom nvarchar(15), forgnIncm nvarchar(15), eCIncome nvarchar(15), SaleVatOff nvarchar(15), "
                    + "DfltExpn nvarchar(15), ForgnExpn nvarchar(15), ECExepnses nvarchar(15), DpmPurAct nvarchar(15), ExpVarAct nvarchar(15), PurcVatOff nvarchar(15), ComissAct nvarchar(15))\nGO\n"
                    + "INSERT INTO OACP VALUES ('2024-01-01', '_SYS00000000001', '_SYS00000000002', '_SYS00000000003', '', '_SYS00000000004', '_SYS00000000005', '', '', '', '', '', '')");
                // The company is registered under the same database name and version, and the test
                // later finds it among GetCompanies by DbName.
                fixture.Execute("SBO-COMMON", "INSERT INTO SRGC (dbName, cmpName, versStr) VALUES ('" + CompanyDb + "', 'OEC Computers', '880181')");
                // One backup in the last 30 days: the shipped rule rates 1 to 3 backups Acceptable.
                fixture.Execute("msdb", "INSERT INTO backupset (database_name, type, backup_start_date, backup_finish_date, backup_size) "
                    + "VALUES ('" + CompanyDb + "', 'D', DATEADD(day, -1, GETDATE()), DATEADD(day, -1, GETDATE()), 1048576)");
            }
        }

        private static string Section(string name, string group, string content)
        {
            // Each section is an EwaStep whose Content names the section to build; Group is the
            // Overview group that the assertions look up.
            return string.Format("<Step Type=\"Other\" TechType=\"EwaStep\" Name=\"{0}\" Group=\"{1}\"><Content>{2}</Content></Step>", name, group, content);
        }

        /// <summary>The system report task file as the backend sends it, checksum over the Definition.</summary>
        private string WriteTaskFile()
        {
            XmlDocument doc = new XmlDocument();
            // The Validity ranges admit the seeded company version and the agent's own version
            // 210000 (EWAVersion 200000 to 299999); quotes are doubled inside the verbatim string.
            doc.LoadXml(@"<Definition schema-version=""2.0""><Tasks><Task>
  <General>
    <GUID>" + EwaGuid + @"</GUID>
    <Name>System Status Report</Name>
    <Category>DataCollection</Category>
    <Priority>Medium</Priority>
    <Exclusive>Share</Exclusive>
    <ExecutionMode>ManualOnly</ExecutionMode>
    <PublishDate>2024-03-04</PublishDate>
    <Status>Inactive</Status>
    <TechnicalType>Mixed</TechnicalType>
    <Version>1</Version>
    <Description>Reports the status of the system</Description>
    <Document></Document>
  </General>
  <Validity>
    <B1Version><Version From="""" To="""" /></B1Version>
    <CmpDbVersion><Version From=""880000"" To=""889999"" /></CmpDbVersion>
    <EWAVersion><Version From=""200000"" To=""299999"" /></EWAVersion>
  </Validity>
  <Steps>"
    + Section("Customer Information", "Customer Information", "CustomerInformation")
    + Section("Business Settings", "Business Information", "BusinessSettings")
    + Section("Company Database Backup Statistic", "Database Information", "CompanyDatabaseStatistic")
    + Section("Report Adjustment", "Business Information", "ReportAdjustment") + @"</Steps>
</Task></Tasks></Definition>");
            // The checksum covers the root element's OuterXml and sits in a processing instruction
            // before it; any change to the element after this line would make it stop matching.
            doc.InsertBefore(doc.CreateProcessingInstruction("checksum",
                TaskValidator.Current.GenerateChecksum(doc.DocumentElement.OuterXml)), doc.DocumentElement);
            string path = Path.Combine(fixture.ConfigFolder, EwaGuid + ".xml");
            doc.Save(path);
            return path;
        }

        [Fact]
        public void SystemReportRunRatesTheCompanyAndOpensItsReport()
        {
            // The task is imported only when it is absent, so a repository that already holds it
            // is used as it is.
            if (TaskMgr.Instance.GetTaskByGUID(EwaGuid) == null)
            {
                // Exactly one task must come out of the file.
                Assert.Single(TaskMgr.Instance.ImportTasks(WriteTaskFile(), true, true));
            }
            // The GUID makes TaskMgr build the report as an EwaTask rather than a generic task.
            Assert.IsType<EwaTask>(TaskMgr.Instance.GetTaskByGUID(EwaGuid));

            TaskExecutionParameters parameters = new TaskExecutionParameters();
            // Naming the database makes this a company run, and the report then has one item per
            // company, here exactly one.
            parameters.DatabaseName = CompanyDb;
            CompanyBasedReport report = (CompanyBasedReport)TaskMgr.Instance.ExecuteTask(EwaGuid, parameters);
            TaskReportItem item = Assert.Single(report.Items);
            Assert.Equal(TaskExecutionResult.Success, item.Result);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(item.ResultEntity.XmlContent);
            // The Overview comes before the steps; the backup statistic (1 backup) rates the whole report.
            Assert.Equal("Acceptable", doc.SelectSingleNode("/Task/Overview/@Rating").Value);
            Assert.Equal("Acceptable", doc.SelectSingleNode("/Task/Overview/Group[@Name='Database Information']/@Rating").Value);
            Assert.Equal("Excellent", doc.SelectSingleNode("/Task/Overview/Group[@Name='Customer Information']/@Rating").Value);
            // The customer name comes from the seeded CompnyName, the same in CINF and OADM.
            Assert.Equal("OEC Computers", doc.SelectSingleNode("/Task/SpecialInfo/CustomerName").InnerText);
            Assert.Equal("0123456789", doc.SelectSingleNode("//Step[@Name='Customer Information']//Column[@Name='Installation Number']").InnerText);
            Assert.Equal("Moving Average", doc.SelectSingleNode("//Step[@Name='Business Settings']//Column[@Name='Inventory Valuation Method']").InnerText);
            Assert.Equal("_SYS00000000002", doc.SelectSingleNode("//Step[@Name='Business Settings']//Column[@Name='Domestic Revenue Account']").InnerText);
            // One row, matching the single backupset row seeded for this company.
            Assert.Single(doc.SelectNodes("//Step[@Name='Company Database Backup Statistic']/Result/Row"));
            Assert.Equal(16, doc.SelectNodes("//Step[@Name='Report Adjustment']/Result/Row").Count);

            // The console's Overview: the company carries the report's rating and opens the report.
            CompanyEntity company = null;
            foreach (CompanyEntity c in TaskMgr.Instance.GetCompanies())
            {
                if (c.DbName == CompanyDb) company = c;
            }
            Assert.NotNull(company);
            // The company carries the report's overall rating, Acceptable from its single backup.
            Assert.Equal(RatingValue.Acceptable, company.Rating);
            // The company links to the stored result of this run by its ID.
            Assert.Equal(item.ResultEntity.ID, company.LastSystemStatusReport.ID);
            // Loading that stored result by its path gives back the report text, including the
            // Business Settings section.
            Assert.Contains("Moving Average", TaskMgr.Instance.GetResultByPath(company.LastSystemStatusReport).ToString());
        }
    }
}
