/*
 * Tests the TaskMgr operations that read server-level SQL Server data: sessions, the company list,
 * and the backup history. The constructor points the product's configuration at the fixture's
 * folder. Once per server, it also creates a company database with CINF and OADM tables and a
 * plain database that must not count as a company. The backup test imports a checksummed task
 * definition only if the task is not already stored, approves it and executes it. It then checks
 * the task report, the server's backup history count and the .bak file on disk.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Service.Business.B1ServerProxy;
using BELTARIA.Agent.Service.TaskManagement;
using Xunit;

namespace BELTARIA.Agent.Tests.Service
{
    /// <summary>
    /// The SAP Business One jobs that read SQL Server's own objects (sessions, databases, files, backups)
    /// and SBO-COMMON's company list, on the SQL Server stand-in.
    /// </summary>
    [Collection("SqlServer")]
    public class SqlServerSystemTests
    {
        private const string CompanyDb = "SBODEMO_SYS";
        private const string OtherDb = "NOT_A_COMPANY";
        /// <summary>
        /// A fixed GUID lets a task imported by an earlier test in the same collection be found
        /// again instead of being imported twice.
        /// </summary>
        private const string BackupGuid = "SQLSYS0001";

        private readonly SqlServerFixture fixture;

        public SqlServerSystemTests(SqlServerFixture fixture)
        {
            this.fixture = fixture;
            // Set on every construction because this is a shared static that other test classes
            // also assign.
            Utility.ConfigurationFolder = fixture.ConfigFolder;

            // Only the company database is probed: both databases are created together, so its
            // presence means setup already ran on this server.
            if (!fixture.DatabaseExists(CompanyDb))
            {
                fixture.Execute("master", "CREATE DATABASE [" + CompanyDb + "]");
                // Execute splits this on GO lines, so each CREATE TABLE runs before its INSERT.
                // The version 880100 lies inside the 880000–889999 CmpDbVersion range the task
                // definition declares.
                fixture.Execute(CompanyDb, "CREATE TABLE CINF (Version nvarchar(20))\nGO\nINSERT INTO CINF (Version) VALUES ('880100')\nGO\n"
                    + "CREATE TABLE OADM (CompnyName nvarchar(100))\nGO\nINSERT INTO OADM (CompnyName) VALUES ('System Demo')");
                fixture.Execute("master", "CREATE DATABASE [" + OtherDb + "]");
            }
        }

        [Fact]
        public void DbConnectionsListOtherClientsButNotTheAgent()
        {
            // The fixture's product config uses Application Name=BELTARIA, so the test expects the
            // second connection to be left out of the session list, while the first is reported.
            using (SqlConnection other = new SqlConnection(fixture.ConnectionString(CompanyDb) + ";Application Name=SAP Business One"))
            using (SqlConnection agent = new SqlConnection(fixture.ConnectionString(CompanyDb) + ";Application Name=BELTARIA"))
            {
                other.Open();
                agent.Open();

                // The fixture's connection strings turn pooling off, so both sessions exist on the
                // server exactly while these connections are open.
                DbSession session = Assert.Single(TaskMgr.Instance.GetDbConnections(CompanyDb));
                Assert.Equal("SAP Business One", session.ProgramName);
                Assert.Equal(SqlServerFixture.Login, session.LoginUserName);
                Assert.Equal(Environment.MachineName, session.HostName);
            }
            // Once both connections are disposed, no pool keeps their sessions alive, so none are
            // listed.
            Assert.Empty(TaskMgr.Instance.GetDbConnections(CompanyDb));
        }

        [Fact]
        public void CompaniesAreTheCompanyDatabasesSboCommonLists()
        {
            IList<CompanyEntity> companies = TaskMgr.Instance.GetCompanies();

            CompanyEntity company = Assert.Single(companies, c => c.DbName == CompanyDb);
            Assert.Equal("System Demo", company.Name);
            Assert.Equal("880100", company.Version);
            Assert.DoesNotContain(companies, c => c.DbName == OtherDb);
            // The default backup folder is the server's BACKUP folder beside its DATA folder.
            Assert.EndsWith(@"\BACKUP\", company.BackupPath);
            // Beyond ending in BACKUP, the path must also pass the server-side path check.
            Assert.True(B1ServerProxy.IsPathVaildOnDBServer(company.BackupPath));
        }

        [Fact]
        public void BackupTaskWritesTheBackupFileAndTheServerRecordsIt()
        {
            Assert.Contains(TaskMgr.Instance.GetCompanies(), c => c.DbName == CompanyDb);
            // Import and approval run only when the task is missing; the repository outlives each
            // test, so a later run reuses the stored task.
            if (TaskMgr.Instance.GetTaskByGUID(BackupGuid) == null)
            {
                Assert.Single(TaskMgr.Instance.ImportTasks(WriteTaskFile(), true, true));
                TaskMgr.Instance.ApproveTask(BackupGuid);
            }
            // Counting history entries before and after keeps the check independent of backups
            // made by earlier tests.
            int before = B1ServerProxy.GetDbBackupStatistic(CompanyDb).Count;

            TaskExecutionParameters parameters = new TaskExecutionParameters();
            // A full backup matches the _Full_ part of the file name searched for below.
            parameters.FullBackup = true;
            CompanyBasedReport report = (CompanyBasedReport)TaskMgr.Instance.ExecuteTask(BackupGuid, parameters);

            TaskReportItem item = Assert.Single(report.Items);
            Assert.Equal(TaskExecutionResult.Success, item.Result);
            Assert.Contains("Succeed to backup", item.ResultEntity.XmlContent);
            Assert.Equal(before + 1, B1ServerProxy.GetDbBackupStatistic(CompanyDb).Count);
            // DataFolder is the DATA folder in the fixture's temporary tree, so this is the BACKUP
            // folder beside it.
            string backupFolder = Path.Combine(Path.GetDirectoryName(fixture.DataFolder), "BACKUP");
            // Descending name order followed by Take(1) leaves at most one file, so Assert.Single
            // passes whenever at least one backup exists, even after repeated backups.
            string file = Assert.Single(Directory.GetFiles(backupFolder, CompanyDb + "_Full_*_by_beltaria.bak").OrderByDescending(f => f).Take(1));
            Assert.True(new FileInfo(file).Length > 0);
        }

        /// <summary>A database maintenance task with one backup step for one company, as the backend sends it.</summary>
        private string WriteTaskFile()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(@"<Definition schema-version=""2.0""><Tasks><Task>
  <General>
    <GUID>" + BackupGuid + @"</GUID>
    <Name>Company Database Backup</Name>
    <Category>DBMaintenance</Category>
    <Priority>Medium</Priority>
    <Exclusive>Share</Exclusive>
    <ExecutionMode>ManualOnly</ExecutionMode>
    <PublishDate>2024-03-04</PublishDate>
    <Status>Inactive</Status>
    <TechnicalType>Mixed</TechnicalType>
    <Version>1</Version>
    <Description>Backs up the company database</Description>
    <Document></Document>
  </General>
  <Validity>
    <B1Version><Version From="""" To="""" /></B1Version>
    <CmpDbVersion><Version From=""880000"" To=""889999"" /></CmpDbVersion>
    <EWAVersion><Version From=""200000"" To=""299999"" /></EWAVersion>
  </Validity>
  <Parameters>
    <Parameter><Name>database_name</Name><Type>String</Type><Value>" + CompanyDb + @"</Value></Parameter>
  </Parameters>
  <Steps><Step Type=""Other"" TechType=""DBBackUpStep"" Name=""Backup""><Content></Content></Step></Steps>
</Task></Tasks></Definition>");
            // The checksum covers the root element's final XML and sits in a processing
            // instruction before it, so it must be generated last; any later change to the element
            // would no longer match.
            doc.InsertBefore(doc.CreateProcessingInstruction("checksum",
                TaskValidator.Current.GenerateChecksum(doc.DocumentElement.OuterXml)), doc.DocumentElement);
            // Written to the config folder, which lasts for the whole collection.
            string path = Path.Combine(fixture.ConfigFolder, BackupGuid + ".xml");
            doc.Save(path);
            return path;
        }
    }
}
