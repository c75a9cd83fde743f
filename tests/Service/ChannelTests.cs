/*
 * Checks how a run's result is sent through the directory and e-mail channels, how the directory
 * channel's size rule deletes old files and mails a notice, and when an approval mail goes out.
 * SmtpListener acts as the mail server on a free loopback port and records each session that sends
 * a message. The constructor saves the Channels config text and points its directory and e-mail
 * properties at a fresh output folder and that listener. Dispose writes the text back and stops
 * the listener. Tasks are taken from TaskMgr's shared container, added only when their GUID is not
 * there yet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Service.Business.Channel;
using BELTARIA.Agent.Service.Business.Threshold;
using BELTARIA.Agent.Service.Infrastructure;
using BELTARIA.Agent.Service.Setup;
using BELTARIA.Agent.Service.TaskManagement;
using Xunit;

namespace BELTARIA.Agent.Tests.Service
{
    /// <summary>
    /// Result distribution after a run (directory and e-mail channels), the directory channel's
    /// size rule and the result approval mail, with a local SMTP listener as the mail server.
    /// </summary>
    [Collection("SqlServer")]
    public class ChannelTests : IDisposable
    {
        private readonly string channelsFile;
        private readonly string channelsText;
        private readonly string output;
        /// <summary>
        /// A new listener per test instance, so Messages starts empty in every test.
        /// </summary>
        private readonly SmtpListener smtp = new SmtpListener();

        public ChannelTests(SqlServerFixture fixture)
        {
            Utility.ConfigurationFolder = fixture.ConfigFolder;
            channelsFile = fixture.ConfigFolder + "BELTARIA.Agent.Service.Config.Channels.config";
            channelsText = File.ReadAllText(channelsFile);
            // A new output folder per test instance means the file checks see only this test's
            // files; the trailing separator lets later paths be built by plain concatenation.
            output = Path.Combine(fixture.ConfigFolder, "Output-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(output);

            SetChannel("Directory.OutputPath", output);
            SetChannel("Directory.MaximumSize", "1");
            SetChannel("Directory.PercentToFree", "50");
            SetChannel("Email.Enabled", "True");
            SetChannel("Email.Server", "127.0.0.1");
            SetChannel("Email.Port", smtp.Port.ToString());
            SetChannel("Email.Agent", "agent@example.com");
            SetChannel("Email.Recipients", "ops@example.com");
        }

        public void Dispose()
        {
            File.WriteAllText(channelsFile, channelsText);
            smtp.Dispose();
        }

        private void SetChannel(string name, string value)
        {
            // Writes one property by name under the channel config's property list, in the file
            // restored by Dispose.
            new ConfigFile().WriteConfig(channelsFile, "/configuration/BELTARIAConfiguration/channelConfig/propertyList/property", name, value);
        }

        private static TaskEntity AddTask(string guid)
        {
            // The container outlives a single test, so a task that already exists under this GUID
            // is reused rather than added twice.
            TaskEntity entity = TaskMgr.Instance.GetTaskEntityByGUID(guid);
            if (entity != null)
            {
                return entity;
            }
            entity = new TaskEntity();
            entity.Guid = guid;
            entity.Name = "Channel " + guid;
            entity.Version = "1";
            bool approvalStarted;
            Assert.True(TaskMgr.Instance.AddTask(new DistributingTask(TaskMgr.Instance.TaskContainer, entity), out approvalStarted));
            // Read back after adding, so the returned entity is the stored one with its ID, which
            // results need as TaskID.
            return TaskMgr.Instance.GetTaskEntityByGUID(guid);
        }

        /// <summary>
        /// Reaches Task.Distribute, which a run calls with its result.
        /// </summary>
        private class DistributingTask : DatabaseTask
        {
            public DistributingTask(TaskContainer container, TaskEntity entity) : base(container, entity)
            {
            }

            /// <summary>
            /// Hands back Distribute's status for each channel, so the test can check both channels
            /// without running the task.
            /// </summary>
            public IDictionary<ChannelType, DistributionStatus> Send(ResultEntity result)
            {
                return Distribute(result);
            }
        }

        [Fact]
        public void RunResultLandsInOutputFolderAndReachesRecipientsAttached()
        {
            TaskEntity entity = AddTask("CHANNEL001");
            ResultEntity result = new ResultEntity();
            result.TaskID = entity.ID;
            result.Name = entity.Name;
            result.DbName = "SBODEMO_CH";
            result.XmlContent = "<Task Name=\"Channel CHANNEL001\" Result=\"Succeeded\"><Step Name=\"Customers\"/></Task>";

            IDictionary<ChannelType, DistributionStatus> sent = new DistributingTask(TaskMgr.Instance.TaskContainer, entity).Send(result);

            Assert.Equal(DistributionStatus.Distributed, sent[ChannelType.Directory]);
            Assert.Equal(DistributionStatus.Distributed, sent[ChannelType.Email]);
            // The directory channel writes the XML unchanged, under the name ToFileName gives.
            Assert.Equal(result.XmlContent, File.ReadAllText(output + result.ToFileName()));
            string mail = Assert.Single(smtp.Messages);
            Assert.Contains("RCPT TO:<ops@example.com>", mail);
            Assert.Contains("Subject: [BELTARIA Agent]Channel CHANNEL001 execution successfully", mail);
            Assert.Contains("attachment; filename=\"" + result.ToFileName() + "\"", mail);
            // Line breaks are removed before searching, since the mail may wrap the Base64
            // attachment across lines.
            Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes(result.XmlContent)), mail.Replace("\r\n", ""));
        }

        [Fact]
        public void SizeRuleDeletesOldestResultsAndTellsRecipients()
        {
            // 3 x 400 KB against 1 MB, freeing down to 50 %: the two oldest files go.
            for (int i = 1; i <= 3; i++)
            {
                File.WriteAllBytes(output + "result" + i + ".xml", new byte[400 * 1024]);
                // The pause keeps the files' write times apart, so their order from oldest to
                // newest is well defined.
                Thread.Sleep(50);
            }

            // 1200 KB is over the 1024 KB limit; deleting result1 leaves 800 KB, and deleting
            // result2 leaves 400 KB, under the 512 KB target.
            new DirChannelThresholdProxy("CHANNEL002").Trigger();

            Assert.Equal(new[] { "result3.xml" }, Array.ConvertAll(new DirectoryInfo(output).GetFiles(), f => f.Name));
            Assert.Contains("BELTARIA Content Size Exceeded", Assert.Single(smtp.Messages));
        }

        [Fact]
        public void ResultToApproveIsMailedOnlyUnderManualApproval()
        {
            TaskEntity entity = AddTask("CHANNEL003");
            ResultEntity result = new ResultEntity();
            result.TaskID = entity.ID;
            result.Name = entity.Name;
            ConfigProvider<ApprovalConfig> provider = new ConfigProvider<ApprovalConfig>();
            ApprovalConfig approval = provider.GetConfig();
            ApprovalType previous = approval.OutgoingDataApproval;
            // The finally block puts the previous approval mode back, since the approval config
            // persists for later tests.
            try
            {
                approval.OutgoingDataApproval = ApprovalType.Auto;
                approval.Recipients = new List<string> { "approver@example.com" };
                provider.SetConfig(approval);
                // Under Auto no mail may be sent.
                NotificationService.Instance.NotifyNewResultToApprove(entity, result);
                Assert.Empty(smtp.Messages);

                // Under Mannual exactly one mail must reach the approver, naming the task.
                approval.OutgoingDataApproval = ApprovalType.Mannual;
                provider.SetConfig(approval);
                NotificationService.Instance.NotifyNewResultToApprove(entity, result);
                string mail = Assert.Single(smtp.Messages);
                Assert.Contains("RCPT TO:<approver@example.com>", mail);
                Assert.Contains("Subject: [BELTARIA Approval]New task result need to be approved", mail);
                Assert.Contains("The results of task Channel CHANNEL003 need to approve", mail);
            }
            finally
            {
                approval.OutgoingDataApproval = previous;
                provider.SetConfig(approval);
            }
        }
    }

    /// <summary>
    /// A mail server for the tests: takes each SMTP session on a free local port and keeps its
    /// envelope and message text.
    /// </summary>
    public class SmtpListener : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free port, which is read from LocalEndpoint once Start
        /// has run.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly List<string> messages = new List<string>();

        public int Port { get; }

        public SmtpListener()
        {
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Thread thread = new Thread(Accept);
            // A background thread does not keep the test process alive when the run ends.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>The sessions that ended with a message sent.</summary>
        public List<string> Messages
        {
            // Returns a copy taken under the lock, so callers never see the list change while the
            // accept thread adds to it.
            get { lock (messages) { return new List<string>(messages); } }
        }

        /// <summary>
        /// Serves one client at a time, in turn. Stop makes the blocked AcceptTcpClient throw, and
        /// both catches end the thread quietly.
        /// </summary>
        private void Accept()
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        Serve(client.GetStream());
                    }
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Replies 250 to every command except DATA and QUIT. The stored text includes the command
        /// lines, such as RCPT TO, which the tests search for.
        /// </summary>
        private void Serve(NetworkStream stream)
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            // AutoFlush sends each reply at once, since the client waits for it before sending its
            // next line.
            StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
            StringBuilder session = new StringBuilder();
            // The 220 greeting goes first because an SMTP client waits for it before it sends any
            // command.
            writer.WriteLine("220 localhost test SMTP");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                session.Append(line).Append("\r\n");
                string command = line.ToUpperInvariant();
                if (command.StartsWith("DATA"))
                {
                    writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                    // Message lines are taken up to the lone dot that ends DATA; the dot itself is
                    // not stored.
                    while ((line = reader.ReadLine()) != null && line != ".")
                    {
                        session.Append(line).Append("\r\n");
                    }
                    lock (messages)
                    {
                        // Only sessions that finish a DATA block are recorded, so a client that
                        // quits early adds nothing.
                        messages.Add(session.ToString());
                    }
                    writer.WriteLine("250 OK");
                }
                else if (command.StartsWith("QUIT"))
                {
                    writer.WriteLine("221 Bye");
                    return;
                }
                else
                {
                    writer.WriteLine("250 OK");
                }
            }
        }

        public void Dispose()
        {
            // Stopping the listener ends the accept thread; Dispose restores nothing else.
            listener.Stop();
        }
    }
}
