/*
 * Runs task retrieval, result upload and ping against a backend process started for each test from
 * Backend.exe, with the repository from the shared SqlServer fixture. The constructor saves the
 * text of four config files and points them at a temporary folder, a licence file, the backend URL
 * and its credentials. It then starts the backend on a free port and waits until the port accepts
 * TCP connections. Tests place task XML in the folder the backend serves or read the files it
 * writes to the upload folder, then check reports and stored state through TaskMgr. Dispose kills
 * the process, writes the saved config text back and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using BELTARIA.Agent.Common.DataAccessing;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Common.Utilities.Security;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Service.Business.BackendProxy;
using BELTARIA.Agent.Service.TaskManagement;
using Xunit;

namespace BELTARIA.Agent.Tests.Service
{
    /// <summary>
    /// Task retrieval from and result upload to the SAP backend (BackendProxy and the web-service
    /// proxies) against the backend stand-in (stubs/Backend), with the repository on the SQL Server
    /// stand-in.
    /// </summary>
    [Collection("SqlServer")]
    public class BackendTests : IDisposable
    {
        /// <summary>
        /// The same S-number and password go into the Channels config and onto the backend's
        /// command line, so the two sides agree; the ping test checks that other values are
        /// refused.
        /// </summary>
        private const string SNumber = "S0001234567";
        private const string BackendPassword = "Backend#1";
        /// <summary>
        /// Every file here has its text saved in the constructor and written back in Dispose. The
        /// code reaches them by index: 0 is Channels, 1 is B1Server and 3 is General. Record is not
        /// edited in this class but is restored as well.
        /// </summary>
        private static readonly string[] ChangedConfigs =
        {
            "BELTARIA.Agent.Service.Config.Channels.config", "BELTARIA.Agent.Service.Config.B1Server.config", "BELTARIA.Agent.Service.Record.config",
            "BELTARIA.Agent.Service.Config.General.config"
        };

        private readonly SqlServerFixture fixture;
        /// <summary>
        /// Maps file name to original text, filled before any edit so Dispose can undo all of them.
        /// </summary>
        private readonly Dictionary<string, string> savedConfigs = new Dictionary<string, string>();
        private readonly string folder;
        private readonly string taskFolder;
        private readonly string uploadFolder;
        private readonly Process backend;

        public BackendTests(SqlServerFixture fixture)
        {
            this.fixture = fixture;
            Utility.ConfigurationFolder = fixture.ConfigFolder;
            foreach (string file in ChangedConfigs)
            {
                savedConfigs[file] = File.ReadAllText(fixture.ConfigFolder + file);
            }

            // A unique folder per test instance keeps the task and upload files of different tests
            // apart, and Dispose deletes it as a whole.
            folder = Path.Combine(Path.GetTempPath(), "beltaria-backend-" + Guid.NewGuid().ToString("N"));
            taskFolder = Path.Combine(folder, "tasks");
            uploadFolder = Path.Combine(folder, "uploads");
            // CreateDirectory also creates the task folder above Invalid; the retrieval test moves
            // a task file into Invalid to have it uninstalled.
            Directory.CreateDirectory(Path.Combine(taskFolder, "Invalid"));

            // The system number the proxies send comes from the B1 licence file.
            string licence = Path.Combine(folder, "B1LicenseFile.txt");
            // The upload test expects this number back in the SYSTEMNUMBER element of the uploaded
            // file.
            File.WriteAllText(licence, "SYSTEM-NR=0020012345\r\n");
            SetProperties(ChangedConfigs[1], "LicenseFilePath", licence);

            // The backend listens on this port, and the same number goes into the URL written to
            // the Channels config.
            int port = SqlServerFixture.FreePort();

            // The password is written encrypted with the product's symmetric cryptographer, the
            // form this property holds; the host part of the URL is the machine name for the
            // reason given below.
            SetProperties(ChangedConfigs[0], "SAP.Enabled", "True", "SAP.S_Number", SNumber,
                "SAP.Password", Cryptographer.SymmetricCryptographer.Encrypt(BackendPassword),
                "SAP.URL", string.Format("http://{0}:{1}/sap/support/soap/rspws", Dns.GetHostName(), port));

            // The backend is reached by this machine's name: the proxy of the General config is bypassed for loopback addresses.
            ProcessStartInfo start = new ProcessStartInfo("mono", string.Format("\"{0}\" http://*:{1}/ \"{2}\" \"{3}\" {4} \"{5}\" {4}",
                Path.Combine(SqlServerFixture.RepositoryRoot, "stubs", "Backend", "bin", "Backend.exe"), port, taskFolder, uploadFolder, SNumber, BackendPassword));
            // The arguments are the listening prefix, the task folder, the upload folder, then the
            // S-number, the password and the S-number again, with paths quoted. The shell is off
            // because output redirection requires it.
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            backend = Process.Start(start);
            // An empty handler with BeginOutputReadLine keeps draining the redirected output, so
            // the backend cannot stall on a full pipe.
            backend.OutputDataReceived += (s, e) => { };
            backend.BeginOutputReadLine();
            // Tries every 100 ms for up to 30 seconds until the port accepts a connection. A
            // socket error is rethrown once the process has exited or the time is up, so a backend
            // that fails to start fails the constructor instead of hanging it.
            for (DateTime until = DateTime.Now.AddSeconds(30); ; Thread.Sleep(100))
            {
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        client.Connect(IPAddress.Loopback, port);
                        // A successful connect means the listener is up; the using block closes
                        // the probe connection before leaving the loop.
                        break;
                    }
                }
                catch (SocketException)
                {
                    if (backend.HasExited || DateTime.Now > until) throw;
                }
            }
        }

        /// <summary>Sets properties (name, value, ...) of a shipped config file in the test's config folder.</summary>
        private void SetProperties(string file, params string[] values)
        {
            // The values come as name, value pairs: for ("A", "1", "B", "2") i takes 0 and 2,
            // setting A to 1 and B to 2. Each name must match a property element, and the count of
            // values must be even.
            XmlDocument doc = new XmlDocument();
            doc.Load(fixture.ConfigFolder + file);
            for (int i = 0; i < values.Length; i += 2)
            {
                ((XmlElement)doc.SelectSingleNode(string.Format("//property[@name='{0}']", values[i]))).SetAttribute("value", values[i + 1]);
            }
            doc.Save(fixture.ConfigFolder + file);
        }

        public void Dispose()
        {
            // Killing is skipped when the backend has already exited; the wait is capped at five
            // seconds so Dispose cannot block for long.
            if (!backend.HasExited)
            {
                backend.Kill();
                backend.WaitForExit(5000);
            }
            backend.Dispose();
            foreach (KeyValuePair<string, string> config in savedConfigs)
            {
                File.WriteAllText(fixture.ConfigFolder + config.Key, config.Value);
            }
            // An IOException while deleting the temporary folder is ignored, so cleanup never
            // fails the test run.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// A task file as the backend publishes it: a checksum over the root, a Validity range that
        /// holds this agent's version, and the backend GUID as GUID and ReferredTaskID.
        /// </summary>
        private static string TaskXml(string guid, int version)
        {
            // Both {0} slots take the GUID and {1} takes the version. The text is parsed and
            // reserialized so that the checksum covers exactly the OuterXml written after the
            // checksum processing instruction.
            string root = string.Format(
                "<Definition schema-version=\"2.0\"><Tasks><Task><General><GUID>{0}</GUID><ReferredTaskID>{0}</ReferredTaskID>" +
                "<Name>Backend task {0}</Name><Category>DataCollection</Category><Priority>Low</Priority><Exclusive>False</Exclusive>" +
                "<ExecutionMode>ManualOnly</ExecutionMode><PublishDate>2024-01-01T00:00:00</PublishDate><Status>New</Status>" +
                "<TechnicalType>Sql</TechnicalType><Version>{1}</Version><Description>From the backend</Description><Document>none</Document></General>" +
                "<Validity><B1Version><Version From=\"0\" To=\"999999\" /></B1Version><CmpDbVersion><Version From=\"0\" To=\"999999\" /></CmpDbVersion>" +
                "<EWAVersion><Version From=\"0\" To=\"999999\" /></EWAVersion><NORVETRAVersion><Version From=\"200000\" To=\"299999\" /></NORVETRAVersion></Validity>" +
                "<Channels><Channel Type=\"SAP\" Enabled=\"true\" /></Channels></Task></Tasks></Definition>", guid, version);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(root);
            return string.Format("<?xml version=\"1.0\" encoding=\"utf-8\"?><?checksum {0}?>{1}",
                TaskValidator.Current.GenerateChecksum(doc.DocumentElement.OuterXml), doc.DocumentElement.OuterXml);
        }

        private static string NewBackendGuid()
        {
            // Five fixed characters plus a zero-padded number below 100000 always give ten
            // characters; for example, Next returning 42 yields 0007700042.
            return "00077" + new Random().Next(0, 100000).ToString("00000");
        }

        private static TaskRetrieveReport Retrieve()
        {
            // Runs the retrieval body through SubExecute on TaskMgr's shared container, with an
            // entity that carries only a GUID and a name, and casts the result to the retrieval
            // report.
            return (TaskRetrieveReport)new RetrievalTask(TaskMgr.Instance.TaskContainer, new TaskEntity { Guid = "0001290087", Name = "Task retrieval" }).SubExecute();
        }

        [Fact]
        public void RetrievalImportsNewAndUpdatedTasksAndUninstallsInvalidOnes()
        {
            string guid = NewBackendGuid();
            string file = Path.Combine(taskFolder, guid + ".xml");
            File.WriteAllText(file, TaskXml(guid, 1));

            // The first retrieval meets a referred ID the container does not know and counts it as
            // one new task.
            TaskRetrieveReport report = Retrieve();
            Assert.Equal(1, report.NewTaskCount);
            Task task = TaskMgr.Instance.TaskContainer.GetByReferredID(guid);
            Assert.Equal("Backend task " + guid, task.Name);
            Assert.Equal("1", task.Entity.Version);

            // Unchanged version: nothing to do; a higher one replaces the task.
            Assert.Equal(0, Retrieve().Count);
            // Rewriting the same file with version 2 makes the next retrieval count one update and
            // store version 2.
            File.WriteAllText(file, TaskXml(guid, 2));
            Assert.Equal(1, Retrieve().UpdateTaskCount);
            Assert.Equal("2", TaskMgr.Instance.TaskContainer.GetByReferredID(guid).Entity.Version);

            // After the move, retrieval counts one uninstall, and GetByReferredID still finds the
            // task, now with status Uninstalled.
            File.Move(file, Path.Combine(taskFolder, "Invalid", guid + ".xml"));
            Assert.Equal(1, Retrieve().UninstallTaskCount);
            Assert.Equal(TaskStatus.Uninstalled, TaskMgr.Instance.TaskContainer.GetByReferredID(guid).Status);
        }

        [Fact]
        public void UploadSendsTheResultAndMarksItUploaded()
        {
            string guid = NewBackendGuid();
            string file = Path.Combine(folder, guid + ".xml");
            File.WriteAllText(file, TaskXml(guid, 1));
            // Imports the file directly, without going through retrieval. The new name carries an
            // ampersand, which the check on NAME expects to come through the uploaded XML
            // unchanged.
            Task task = TaskMgr.Instance.ImportTasks(file, false, true)[0];
            task.Entity.Name = "R&D " + guid;

            // The result is stored as Approved; after the upload, the checks at the end expect it
            // to be Uploaded.
            ResultEntity result = new ResultEntity { TaskID = task.Entity.ID, Name = task.Name, DbName = "SBODEMOUS", Status = ResultStatus.Approved, XmlContent = "<Result>42</Result>" };
            using (DataAccesser dataAccesser = new SqlDataAccesser())
            {
                Assert.True(new ResultProvider(dataAccesser).Save(result));
            }

            // Execute gets the saved result's ID; the report must count one success.
            UploadResultReport report = (UploadResultReport)new UploadTask(TaskMgr.Instance.TaskContainer, new TaskEntity { Guid = "0001290093", Name = "Result upload" }).Execute(result.ID);

            Assert.Equal(1, report.SuccessCount);
            // The pattern takes the GUID, an underscore and anything after it, and exactly one
            // such file must exist.
            string[] uploads = Directory.GetFiles(uploadFolder, guid + "_*.xml");
            Assert.Single(uploads);
            XmlDocument uploaded = new XmlDocument();
            uploaded.Load(uploads[0]);
            Assert.Equal("0020012345", uploaded.SelectSingleNode("/TASKRESULT/SYSTEMNUMBER").InnerText);
            Assert.Equal("R&D " + guid, uploaded.SelectSingleNode("/TASKRESULT/NAME").InnerText);
            // RESULTDATA holds the result XML as Base64 of its UTF-8 bytes.
            Assert.Equal("<Result>42</Result>", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(uploaded.SelectSingleNode("/TASKRESULT/RESULTDATA").InnerText)));
            Assert.Equal(ResultStatus.Uploaded, TaskMgr.Instance.GetResultsByID(result.ID).Status);
            // Besides the result's own status, the outcome is read back from LastRecordConfig as
            // Successful.
            Assert.Equal(ResultUploadStatus.Successful, new ConfigProvider<LastRecordConfig>().GetConfig().UploadResultStatus);
        }

        [Fact]
        public void PingFailsForAWrongSNumberOrPassword()
        {
            BackendProxy proxy = BackendProxy.GetInstance();
            // Ping without arguments uses the configured credentials; with arguments, a wrong
            // S-number or a wrong password must each fail.
            Assert.True(proxy.Ping());
            Assert.True(proxy.Ping(SNumber, BackendPassword, SNumber));
            Assert.False(proxy.Ping("S0009999999", BackendPassword, "S0009999999"));
            Assert.False(proxy.Ping(SNumber, "wrong", SNumber));
        }

        [Fact]
        public void BackendCallsGoThroughTheEnabledProxy()
        {
            // A proxy set to a free local port with nothing listening makes the ping fail, and
            // disabling it makes the ping succeed again. This shows that each GetInstance call
            // follows the current General config.
            SetProperties(ChangedConfigs[3], "Proxy.Enabled", "True", "Proxy.Host", "127.0.0.1", "Proxy.Port", SqlServerFixture.FreePort().ToString());
            Assert.False(BackendProxy.GetInstance().Ping());
            SetProperties(ChangedConfigs[3], "Proxy.Enabled", "False");
            Assert.True(BackendProxy.GetInstance().Ping());
        }
    }
}
