/*
 * Runs the agent service in-process and calls it the way a remote client would. The first
 * construction sets the admin password and rewrites the remoting config to listen on port 0. It
 * then starts TaskMgr, reads the URI of the TCP channel that got registered, and builds
 * TaskMgrService and ConfigService proxies from it. The proxies live in static fields, so every
 * test shares one started service, and later constructions return at once. Tests log on, ping the
 * repository database, count tasks, and save settings through ConfigService, which they read back
 * through ConfigProvider.
 */
using System;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Service.TaskManagement;
using Xunit;

namespace BELTARIA.Agent.Tests.Service
{
    /// <summary>
    /// The service as the console reaches it: TaskMgr started, its remoting objects called
    /// through proxies.
    /// </summary>
    [Collection("SqlServer")]
    public class ServiceTests
    {
        private const string AdminPassword = "Admin#1";

        /// <summary>
        /// Static rather than per instance, because xUnit builds a new instance for each test while
        /// TaskMgr must start only once; a non-null proxy means setup is already done.
        /// </summary>
        private static TaskMgrService taskService;
        private static ConfigService configService;

        public ServiceTests(SqlServerFixture fixture)
        {
            if (taskService != null)
            {
                return;
            }
            // The shipped admin has no password: set it as the setup does
            new UserProvider().SaveUser(new User { Name = "admin", Password = AdminPassword, Email = "admin@example.com" });
            // Listen on a free port instead of the shipped one
            string remoting = Path.Combine(fixture.ConfigFolder, "BELTARIA.Agent.Service.Remoting.config");
            // Port 0 lets the OS pick a free port, so the real URL has to be read back from the
            // registered channel afterwards instead of being built from a known number.
            File.WriteAllText(remoting, File.ReadAllText(remoting).Replace("port=\"8686\"", "port=\"0\""));

            // The remoting file already says port 0 when the service starts, so whatever it reads
            // from that file sees the rewritten port.
            TaskMgr.Instance.Start(true);

            string url = null;
            // If several TCP channels are registered, the last one found wins; if none is found,
            // url stays null and the proxy URLs are just the object names.
            foreach (IChannel channel in ChannelServices.RegisteredChannels)
            {
                TcpChannel tcp = channel as TcpChannel;
                if (tcp != null)
                {
                    // The first channel URI has the tcp scheme and carries the port the OS chose;
                    // the object URIs below are appended to it.
                    url = ((ChannelDataStore)tcp.ChannelData).ChannelUris[0];
                }
            }
            // GetObject only creates a transparent proxy without contacting the server, so a wrong
            // URL surfaces at the first method call inside a test.
            taskService = (TaskMgrService)Activator.GetObject(typeof(TaskMgrService), url + "/TaskMgrService.rem");
            configService = (ConfigService)Activator.GetObject(typeof(ConfigService), url + "/ConfigService.rem");
        }

        [Fact]
        public void StartedServiceAnswersItsClients()
        {
            Assert.True(taskService.LogOn("admin", AdminPassword));
            Assert.True(taskService.PingDbServer());
            Assert.Equal(0, taskService.GetTasksCountByStatus(TaskStatus.Rejected));
            // Relies on the LogOn call at the top of this test having recorded the logged-on user
            // name.
            Assert.Equal("admin", configService.LastRecordConfig.CurrentLogonUserName);
        }

        [Fact]
        public void LogOnRefusesAWrongPassword()
        {
            Assert.False(taskService.LogOn("admin", "wrong"));
            // Neither an unknown user nor a wrong password throws; both just return false.
            Assert.False(taskService.LogOn("nobody", AdminPassword));
        }

        [Fact]
        public void SettingSavedThroughConfigServiceIsReadBack()
        {
            Assert.True(taskService.LogOn("admin", AdminPassword));
            ApprovalConfig approval = configService.ApprovalConfig;
            approval.OutgoingDataApproval = ApprovalType.Auto;
            configService.ApprovalConfig = approval;

            // ConfigProvider reads the stored file directly, so this proves the remote setter
            // persisted the value rather than only changing the service's copy in memory.
            Assert.Equal(ApprovalType.Auto, new ConfigProvider<ApprovalConfig>().GetConfig().OutgoingDataApproval);

            // Saving writes the changed keys; the others stay in the file
            ChannelConfig channels = configService.ChannelConfig;
            channels.DirectoryChannel.MaximumSize = 300;
            configService.ChannelConfig = channels;
            ChannelConfig saved = new ConfigProvider<ChannelConfig>().GetConfig();
            Assert.Equal(300, saved.DirectoryChannel.MaximumSize);
            Assert.Equal(channels.EmailChannel.SmtpServer, saved.EmailChannel.SmtpServer);

            // The console saves a copy of the General settings; those it shows no box for stay
            configService.GenConfig = (GeneralConfig)configService.GenConfig.Clone();
            GeneralConfig general = new ConfigProvider<GeneralConfig>().GetConfig();
            // These values must come through unchanged after a cloned General config is written
            // back.
            Assert.Equal(7, general.FullBackupInterval);
            Assert.Equal(100, general.RejectedResultMaxSize);
        }
    }
}
