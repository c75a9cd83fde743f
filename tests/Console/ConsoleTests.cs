using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Console;
using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Console.Controls.Config;
using BELTARIA.Agent.Remoting;
using Xunit;

namespace BELTARIA.Agent.Tests.Console
{
    /// <summary>
    /// The console's Windows Forms parts need an X display: without DISPLAY the tests start an
    /// Xvfb of their own.
    /// </summary>
    internal static class Display
    {
        private static Process xvfb;

        internal static void Ensure()
        {
            LogManager.Initialize();
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")) || xvfb != null)
            {
                return;
            }
            xvfb = Process.Start(new ProcessStartInfo("Xvfb", ":87 -nolisten tcp -terminate -screen 0 1280x800x24") { UseShellExecute = false });
            System.Threading.Thread.Sleep(1500);
            Environment.SetEnvironmentVariable("DISPLAY", ":87");
            AppDomain.CurrentDomain.ProcessExit += delegate { try { xvfb.Kill(); } catch (Exception) { } };
        }
    }

    /// <summary>
    /// Answers the console's message boxes while it is alive (a timer on the test's thread, so it
    /// runs inside the boxes' modal loops) and keeps the messages shown.
    /// </summary>
    internal class MessageBoxes : IDisposable
    {
        private readonly Timer timer = new Timer();
        private readonly DialogResult answer;
        internal readonly List<string> Shown = new List<string>();

        internal MessageBoxes(DialogResult answer)
        {
            this.answer = answer;
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in new List<Form>(Application.OpenForms.Cast()))
                {
                    if (form is FormMsgBox && form.Visible && form.DialogResult == DialogResult.None)
                    {
                        Shown.Add(form.Controls.Find("lblMessage", true)[0].Text);
                        form.DialogResult = this.answer;
                    }
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    internal static class FormsExtensions
    {
        internal static IEnumerable<Form> Cast(this FormCollection forms)
        {
            foreach (Form form in forms)
            {
                yield return form;
            }
        }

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
            Assert.Equal("The connection to the database SBODemo is broken.",
                ResourceHelper.Instance.GetRemotingExceptionMessage(new RemoteException(SBOErrorCode.ERR_DBCONNECTION_BROKE, "SBODemo")));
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
            page.BindingData = new List<ConfigEntity> { general, consoleConfig };
            page.Reload();
            Assert.False(page.IsDirty());

            BELTARIANumberTextBox port = page.Find<BELTARIANumberTextBox>("txtProxyPort");
            port.Text = "3128";
            Assert.True(page.IsDirty());
            Assert.True(page.IsValid());
            List<ConfigEntity> edited = (List<ConfigEntity>)page.BindingData;
            Assert.Equal(3128, ((GeneralConfig)edited[0]).Proxy.Port);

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
            page.Reset();
            Assert.True(page.IsDirty());
            Assert.Equal(ApprovalType.Mannual, ((ApprovalConfig)((List<ConfigEntity>)page.BindingData)[0]).NewTaskApproval);

            page.OnSaved();
            Assert.False(page.IsDirty());
        }
    }
}
