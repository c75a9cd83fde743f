/*
 * Tests for the agent console in this process. One set drives standalone forms and controls; the
 * other drives the console's handlers and healing wizard against the agent service, reached over
 * .NET remoting. Display.Ensure must run before any form is created, and MessageBoxes must wrap
 * any call that can show a FormMsgBox, because its timer answers each such box and records its
 * text for the asserts. ConsoleServiceTests share the SqlServerFixture collection: each
 * construction creates and seeds the company database if it is missing, starts the service and
 * registers the remoting client types once per process through a static flag, then logs on as
 * admin. Its tests import checksummed task definitions, act through the console classes, and check
 * the outcome through TaskMgr or a direct SQL query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Console;
using BELTARIA.Agent.Console.Controls;
using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Console.Controls.Config;
using BELTARIA.Agent.Console.Wizards;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Service.TaskManagement;
using Xunit;

namespace BELTARIA.Agent.Tests.AgentConsole
{
    /// <summary>
    /// The console's Windows Forms parts need an X display: without DISPLAY the tests start an
    /// Xvfb of their own.
    /// </summary>
    internal static class Display
    {
        /// <summary>
        /// Static, so an Xvfb started for one test class is seen by every later class in the
        /// process; a non-null value alone stops a second start.
        /// </summary>
        private static Process xvfb;

        internal static void Ensure()
        {
            // Logging is initialized before the early return, so it runs on every call whether or
            // not a display has to be started.
            LogManager.Initialize();
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")) || xvfb != null)
            {
                return;
            }
            // The X server ends with the test process.
            string script = "Xvfb :87 -nolisten tcp -screen 0 1280x800x24 & x=$!; while kill -0 "
                + Process.GetCurrentProcess().Id + " 2>/dev/null; do sleep 1; done; kill $x";
            // The shell puts Xvfb in the background on display :87, then checks the test process's
            // id with kill -0 once a second and kills Xvfb once that process is gone. The script
            // goes to sh -c inside double quotes, so it must contain none of its own.
            xvfb = Process.Start(new ProcessStartInfo("sh", "-c \"" + script + "\"") { UseShellExecute = false });
            // A fixed pause of 1.5 seconds gives Xvfb time to open the display before any form is
            // created; nothing here waits on the server itself.
            Thread.Sleep(1500);
            // Setting DISPLAY after the start makes later calls return early and points this
            // process's Windows Forms at display :87.
            Environment.SetEnvironmentVariable("DISPLAY", ":87");
        }
    }

    /// <summary>
    /// Answers the console's message boxes while it is alive (a timer on the test's thread, so it
    /// runs inside the boxes' modal loops) and keeps the messages shown.
    /// </summary>
    internal class MessageBoxes : IDisposable
    {
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private readonly DialogResult answer;
        internal readonly List<string> Shown = new List<string>();

        internal MessageBoxes(DialogResult answer)
        {
            this.answer = answer;
            // The box list is checked every 100 ms, so an answered box closes within about a tenth
            // of a second.
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // OpenForms is copied into a list first, because answering a modal box closes it
                // and would change the collection during the loop.
                foreach (Form form in new List<Form>(Application.OpenForms.Cast()))
                {
                    // Only boxes still without a result are taken, so a box answered on one tick
                    // but still visible on the next is not recorded twice.
                    if (form is FormMsgBox && form.Visible && form.DialogResult == DialogResult.None)
                    {
                        // The shown text is read from the box's lblMessage label; a box without
                        // that control would throw here, inside the tick.
                        Shown.Add(form.Controls.Find("lblMessage", true)[0].Text);
                        // Setting DialogResult on a modal form ends its ShowDialog, so the call
                        // that showed the box returns with this answer.
                        form.DialogResult = this.answer;
                    }
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            // Once the timer is disposed, boxes shown after the using block are no longer answered
            // and would wait for a user.
            timer.Dispose();
        }
    }

    internal static class FormsExtensions
    {
        /// <summary>
        /// FormCollection only enumerates as object; this yields each entry typed as Form, so a
        /// List&lt;Form&gt; can be built from it.
        /// </summary>
        internal static IEnumerable<Form> Cast(this FormCollection forms)
        {
            foreach (Form form in forms)
            {
                yield return form;
            }
        }

        /// <summary>
        /// Searches all descendants, not only direct children. A missing name throws
        /// IndexOutOfRangeException, and a control of another type throws InvalidCastException.
        /// </summary>
        internal static T Find<T>(this Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }
    }

    public class ConsoleTests
    {
        public ConsoleTests()
        {
            Display.Ensure();
        }

        [Fact]
        public void RemoteErrorShowsTheTextOfItsCodeFilledWithItsParameters()
        {
            // A known error code maps to its resource text, formatted with the exception's
            // parameters; the unknown code 9999 falls back to the general unknown-error text.
            string message = ResourceHelper.Instance.GetRemotingExceptionMessage(new RemoteException(SBOErrorCode.ERR_DBCONNECTION_BROKE, "SBODemo"));
            Assert.Equal(string.Format(GeneralResources.Service_Exception_Error_47, "SBODemo"), message);
            Assert.Contains("SBODemo", message);
            Assert.Equal(GeneralResources.General_Error_UnknownError,
                ResourceHelper.Instance.GetRemotingExceptionMessage(new RemoteException(9999)));
        }

        [Fact]
        public void NumberBoxAcceptsOnlyWholeNumbersInItsRange()
        {
            BELTARIANumberTextBox box = new BELTARIANumberTextBox();
            box.MinimumValue = 1;
            box.MaximumValue = 23;
            box.GeneralErrorMessage = "not a number";
            box.ValueOutOfRangeErrorMessage = "between {0} and {1}";

            // Validate shows its error as a message box, so it runs inside MessageBoxes. With the
            // range 1 to 23, "23" passes, "24" gives the range text formatted as "between 1 and
            // 23", and "x" gives the general text.
            using (MessageBoxes boxes = new MessageBoxes(DialogResult.OK))
            {
                box.Text = "23";
                Assert.True(box.Validate());
                box.Text = "24";
                Assert.False(box.Validate());
                box.Text = "x";
                Assert.False(box.Validate());
                Assert.Equal(new[] { "between 1 and 23", "not a number" }, boxes.Shown.ToArray());
            }
            // After the last, non-numeric text, Value reads 0.
            Assert.Equal(0, box.Value);
        }

        /// <summary>
        /// The General page: what it is given is not dirty, an edit is, BindingData gives the edit
        /// back, and a proxy port out of range fails the check with its message.
        /// </summary>
        [Fact]
        public void ConfigurationPageTracksEditsAndChecksThem()
        {
            GeneralConfig general = new GeneralConfig();
            general.Proxy.Enabled = true;
            general.Proxy.Host = "proxy.example.com";
            general.Proxy.Port = 8080;
            general.Notification.Enabled = true;
            general.Notification.Recipients = new List<string> { "admin@example.com" };
            ConsoleGeneralConfig consoleConfig = new ConsoleGeneralConfig();
            consoleConfig.Language = "en-US";

            GeneralControl page = new GeneralControl();
            // The page takes both entities it shows in one list; Reload fills the controls from
            // them and makes these values the origin, which is why the page is not dirty yet.
            page.BindingData = new List<ConfigEntity> { general, consoleConfig };
            page.Reload();
            Assert.False(page.IsDirty());

            BELTARIANumberTextBox port = page.Find<BELTARIANumberTextBox>("txtProxyPort");
            // 3128 lies inside the proxy port range of 1 to 65535, so the page turns dirty but
            // stays valid.
            port.Text = "3128";
            Assert.True(page.IsDirty());
            Assert.True(page.IsValid());
            // The BindingData getter returns the entities with the edit applied; the GeneralConfig
            // stays first, as it was given.
            List<ConfigEntity> edited = (List<ConfigEntity>)page.BindingData;
            Assert.Equal(3128, ((GeneralConfig)edited[0]).Proxy.Port);

            // 70000 is above 65535, so IsValid fails and shows exactly one box, with the range
            // message formatted with 1 and 65535.
            port.Text = "70000";
            using (MessageBoxes boxes = new MessageBoxes(DialogResult.OK))
            {
                Assert.False(page.IsValid());
                Assert.Equal(new[] { string.Format(GeneralResources.Val_Error_ProxyPortRange, 1, 65535) }, boxes.Shown.ToArray());
            }
        }

        /// <summary>
        /// After a save the saved values are the new origin; Reset approvals sets manual approval.
        /// </summary>
        [Fact]
        public void SavedConfigurationIsNoLongerDirty()
        {
            ApprovalConfig approval = new ApprovalConfig();
            approval.NewTaskApproval = ApprovalType.Auto;
            approval.Recipients = new List<string> { "admin@example.com" };

            ApprovalConfigControl page = new ApprovalConfigControl();
            page.BindingData = new List<ConfigEntity> { approval };
            // Reset sets new-task approval to Mannual (the enum name as it stands), which differs
            // from the Auto given, so the page turns dirty.
            page.Reset();
            Assert.True(page.IsDirty());
            Assert.Equal(ApprovalType.Mannual, ((ApprovalConfig)((List<ConfigEntity>)page.BindingData)[0]).NewTaskApproval);

            // OnSaved takes the current values as the new origin, so the page is no longer dirty
            // without any further edit.
            page.OnSaved();
            Assert.False(page.IsDirty());
        }
    }

    /// <summary>
    /// The console's own code against the service running in this test process: its remoting
    /// objects are reached through proxies, as the console reaches the agent service.
    /// </summary>
    [Collection("SqlServer")]
    public class ConsoleServiceTests
    {
        /// <summary>
        /// The admin password the service tests give the service they start; the constructor's
        /// logon relies on it.
        /// </summary>
        private const string AdminPassword = "Admin#1";
        private const string CompanyDb = "SBODEMO_CON";

        /// <summary>
        /// Static, because xUnit builds a new instance for each test; remoting client types are
        /// registered once per process, and this flag keeps that to the first construction.
        /// </summary>
        private static bool registered;

        private readonly SqlServerFixture fixture;

        public ConsoleServiceTests(SqlServerFixture fixture)
        {
            this.fixture = fixture;
            Display.Ensure();
            // The configuration folder is set before the service starts, so the service and the
            // imported task files share the fixture's folder.
            Utility.ConfigurationFolder = fixture.ConfigFolder;

            // The database is created and seeded only when missing, with scripts separated by GO
            // lines. CINF's version 880001 lies inside the 880000 to 889999 range that the
            // imported tasks require. The single OCRD customer name starts with two spaces, which
            // the healing test trims.
            if (!fixture.DatabaseExists(CompanyDb))
            {
                fixture.Execute("master", "CREATE DATABASE [" + CompanyDb + "]");
                fixture.Execute(CompanyDb, "CREATE TABLE CINF (Version nvarchar(20))\nGO\n"
                    + "INSERT INTO CINF (Version) VALUES ('880001')\nGO\n"
                    + "CREATE TABLE OADM (CompnyName nvarchar(100), CompnyAddr nvarchar(100))\nGO\n"
                    + "INSERT INTO OADM (CompnyName, CompnyAddr) VALUES ('Console Demo', 'Main Street 1')\nGO\n"
                    + "CREATE TABLE OCRD (CardCode nvarchar(15), CardName nvarchar(100))\nGO\n"
                    + "INSERT INTO OCRD (CardCode, CardName) VALUES ('C20000', '  Maxi-Teq')");
            }
            StartService();
            Assert.True(BELTARIAContext.Instance.Logon("admin", AdminPassword));
        }

        /// <summary>
        /// The service of this test process becomes what "new TaskMgrService()" and "new
        /// ConfigService()" reach, as the console's remoting configuration does it.
        /// </summary>
        private void StartService()
        {
            if (registered)
            {
                return;
            }
            // The service tests start the service once per test process (admin password Admin#1)
            new BELTARIA.Agent.Tests.Service.ServiceTests(fixture);
            string url = ServiceUrl();
            // After these registrations, "new TaskMgrService()" and "new ConfigService()" in this
            // process give proxies to the service's objects at these URLs, not local objects.
            RemotingConfiguration.RegisterWellKnownClientType(typeof(TaskMgrService), url + "/TaskMgrService.rem");
            RemotingConfiguration.RegisterWellKnownClientType(typeof(ConfigService), url + "/ConfigService.rem");
            registered = true;
        }

        private static string ServiceUrl()
        {
            // Takes the first TCP channel that has channel data and returns its first URI, the
            // base address of the service's objects; it returns null if no such channel is
            // registered.
            foreach (IChannel channel in ChannelServices.RegisteredChannels)
            {
                TcpChannel tcp = channel as TcpChannel;
                if (tcp != null && tcp.ChannelData != null)
                {
                    return ((ChannelDataStore)tcp.ChannelData).ChannelUris[0];
                }
            }
            return null;
        }

        /// <summary>Imports a task as the backend publishes it; it waits for approval (New).</summary>
        private void ImportTask(string guid, string category, string steps)
        {
            XmlDocument doc = new XmlDocument();
            // The task is New, may run only manually, and is valid for company database versions
            // 880000 to 889999, which covers the seeded 880001.
            doc.LoadXml(@"<Definition schema-version=""2.0""><Tasks><Task>
  <General><GUID>" + guid + @"</GUID><Name>Console " + guid + @"</Name><Category>" + category + @"</Category><Priority>Medium</Priority>
    <Exclusive>Share</Exclusive><ExecutionMode>ManualOnly</ExecutionMode><PublishDate>2024-03-04</PublishDate><Status>New</Status>
    <TechnicalType>Sql</TechnicalType><Version>1</Version><Description>Console test</Description><Document></Document></General>
  <Validity><B1Version><Version From="""" To="""" /></B1Version><CmpDbVersion><Version From=""880000"" To=""889999"" /></CmpDbVersion><EWAVersion><Version From=""200000"" To=""299999"" /></EWAVersion></Validity>
  <Steps>" + steps + @"</Steps>
</Task></Tasks></Definition>");
            // The checksum is computed over the root element's OuterXml and inserted as a
            // processing instruction before the root, so it covers the whole definition except
            // itself.
            doc.InsertBefore(doc.CreateProcessingInstruction("checksum",
                TaskValidator.Current.GenerateChecksum(doc.DocumentElement.OuterXml)), doc.DocumentElement);
            string path = Path.Combine(fixture.ConfigFolder, guid + ".xml");
            doc.Save(path);
            // The import must yield exactly one entry, for the one task in the file.
            Assert.Single(TaskMgr.Instance.ImportTasks(path, true, true));
        }

        private static List<string> Column(object displayData, string column)
        {
            List<string> values = new List<string>();
            // DisplayData is cast to BindingSource and each item to DataRowView, so a different
            // shape throws here; a null cell becomes an empty string.
            foreach (DataRowView row in (BindingSource)displayData)
            {
                values.Add(Convert.ToString(row[column]));
            }
            return values;
        }

        [Fact]
        public void TaskHandlerListsAndApprovesAnIncomingTask()
        {
            ImportTask("CONS000001", "DataCollection",
                @"<Step Type=""Sql"" TechType=""QuerySql"" Name=""Customers""><Content>SELECT CardCode, CardName FROM OCRD</Content></Step>");

            TaskHandler handler = new TaskHandler();
            handler.RefreshEnabled = true;
            // Refresh with New lists only the tasks still waiting for approval, where the newly
            // imported task appears.
            handler.Refresh(TaskStatus.New);
            Assert.Contains("Console CONS000001", Column(handler.DisplayData, "Name"));

            using (MessageBoxes boxes = new MessageBoxes(DialogResult.OK))
            {
                // Approving shows one success box, which MessageBoxes answers.
                Assert.True(handler.ApproveTask("CONS000001"));
                Assert.Equal(new[] { GeneralResources.TaskDetail_Info_ApproveSuccess }, boxes.Shown.ToArray());
            }
            Assert.Equal(TaskStatus.Active, TaskMgr.Instance.GetTaskByGUID("CONS000001").Status);
            // The list no longer holds the task even though Refresh is not called again, so the
            // test expects ApproveTask to update DisplayData itself.
            Assert.DoesNotContain("Console CONS000001", Column(handler.DisplayData, "Name"));
        }

        [Fact]
        public void ResultHandlerConfirmsAResult()
        {
            ImportTask("CONS000003", "DataCollection",
                @"<Step Type=""Sql"" TechType=""QuerySql"" Name=""Customers""><Content>SELECT CardCode FROM OCRD</Content></Step>");
            // The task is approved and run through TaskMgr directly, not through the console, so
            // only the confirmation goes through ResultHandler.
            Assert.True(TaskMgr.Instance.ApproveTask("CONS000003"));
            TaskExecutionParameters parameters = new TaskExecutionParameters();
            parameters.DatabaseName = CompanyDb;
            CompanyBasedReport report = (CompanyBasedReport)TaskMgr.Instance.ExecuteTask("CONS000003", parameters);
            // The first report item's result entity carries the ID that the console lists and
            // confirms.
            int resultId = report.Items[0].ResultEntity.ID;

            ResultHandler handler = new ResultHandler();
            handler.RefreshEnabled = true;
            // The ToBeConfirmed filter lists the unconfirmed result of the run above.
            handler.Refresh(TaskResultFilterType.ToBeConfirmed);
            Assert.Contains(resultId.ToString(), Column(handler.DisplayData, "ID"));
            using (MessageBoxes boxes = new MessageBoxes(DialogResult.OK))
            {
                handler.ConfirmResult(resultId);
                Assert.Equal(new[] { GeneralResources.Result_Message_Confirmed }, boxes.Shown.ToArray());
            }
            // Confirming marks the task's latest result Approved.
            Assert.Equal(ResultStatus.Approved, TaskMgr.Instance.GetLatestResultByTaskID(TaskMgr.Instance.GetTaskByGUID("CONS000003").ID).Status);
        }

        /// <summary>
        /// The healing wizard runs the healing task of a corruption flag through ExecuteTask; the
        /// service's step events come back to the wizard's execution page.
        /// </summary>
        [Fact]
        public void HealingWizardRunsTheHealingTaskWithItsStepEvents()
        {
            // The interactive step carries the message that the wizard's report is expected to
            // show, and its UPDATE removes the leading spaces of the seeded customer name.
            ImportTask("CONS000002", "Healing",
                @"<Step Type=""Sql"" TechType=""NonQuerySql"" Name=""Trim"" IsInteractive=""true""><Content>UPDATE OCRD SET CardName = LTRIM(CardName)</Content><InteractMessage>Trimming customer names</InteractMessage></Step>");
            Assert.True(TaskMgr.Instance.ApproveTask("CONS000002"));

            CompanyEntity company = null;
            // This call goes through the remoting proxy registered in StartService; the company is
            // matched on its database name.
            foreach (CompanyEntity c in new TaskMgrService().GetCompanies())
            {
                if (c.DbName == CompanyDb) company = c;
            }
            Assert.NotNull(company);
            // The company's flags are replaced by this one flag, so the wizard has exactly the one
            // healing task to run.
            CorruptionFlagEntity flag = new CorruptionFlagEntity();
            flag.HealingTaskGUID = "CONS000002";
            company.CorruptionFlags = new List<CorruptionFlagEntity> { flag };

            using (HealingWizard wizard = new HealingWizard(company))
            {
                wizard.Show();
                Button next = wizard.Find<Button>("btnNext");
                Assert.True(next.Enabled);
                // The click starts the healing run; the wizard sets the button text to Finish once
                // the run is over.
                next.PerformClick();

                // Waits up to 60 seconds, pumping messages with DoEvents so that the step events
                // and UI updates reaching the wizard are processed on this thread.
                DateTime until = DateTime.Now.AddSeconds(60);
                while (next.Text != "Finish" && DateTime.Now < until)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                Assert.Equal("Finish", next.Text);

                List<string> rows = new List<string>();
                foreach (DataGridViewRow row in wizard.Find<DataGridView>("gridReport").Rows)
                {
                    rows.Add(row.Cells["colPriority"].Value + ": " + row.Cells["colDescription"].Value);
                }
                // One row is for the task and one for its interactive step, each shown as priority
                // column text, then ": ", then the description.
                Assert.Equal(new[] { "Console CONS000002: Update succeeded", "Trimming customer names: Success" }, rows.ToArray());
            }
            using (SqlConnection connection = new SqlConnection(fixture.ConnectionString(CompanyDb)))
            {
                connection.Open();
                // The name seeded with leading spaces now reads without them, so the UPDATE really
                // ran against the company database.
                Assert.Equal("Maxi-Teq", new SqlCommand("SELECT CardName FROM OCRD WHERE CardCode = 'C20000'", connection).ExecuteScalar());
            }
        }
    }
}
