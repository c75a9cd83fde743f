using System;
using System.Globalization;
using System.Runtime.Remoting;
using System.Threading;
using System.Windows.Forms;

using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Console
{
    /// <summary>
    /// Starts the console: logging, display language, the remoting client, the channel check, the
    /// tray icon of the main console and the logon window.
    /// </summary>
    static class Program
    {
        private const string RemotingConfigFile = "BELTARIA.Agent.Console.Remoting.config";

        [STAThread]
        static void Main()
        {
            // LogManager.Logger throws until the log manager is initialized.
            LogManager.Initialize();
            Application.EnableVisualStyles();

            try
            {
                ConsoleGeneralConfig config = new ConfigProvider<ConsoleGeneralConfig>().GetConfig();
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(config.Language);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning("Get language from display configuration failed, using default language", ex);
            }

            // The well-known client types must be registered before the first "new TaskMgrService()",
            // otherwise it builds a local object instead of a proxy.
            RemotingConfiguration.Configure(Utility.ConfigurationFolder + RemotingConfigFile, false);

            try
            {
                if (!FormAuthentication.CheckAuthenticate())
                {
                    new FormAuthentication().ShowDialog();
                    // The dialog saves the credentials it was given; whether they are good is
                    // asked of the service again.
                    if (!FormAuthentication.CheckAuthenticate())
                    {
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error("The agent service is not available", ex);
                MessageHelper.ShowError(GeneralResources.App_Error_ServiceUnavailabe);
                return;
            }

            // Creates the tray icon and its menu; the console itself stays hidden until logon.
            MainConsole console = MainConsole.Instance;
            // With its window created, Exit from the tray closes the console through FormClosed
            // (which ends the program) even before the console was ever shown.
            IntPtr handle = console.Handle;
            LogManager.Logger.Info("Console started");
            Application.Run(FormLogin.Instance);
        }
    }
}
