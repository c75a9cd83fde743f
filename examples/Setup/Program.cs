using System;
using System.IO;
using BELTARIA.Agent.Common.Utilities.Security;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Service.Setup;
using BELTARIA.Agent.Service.TaskManagement;

namespace BELTARIA.Agent.Setup.Example
{
    /// <summary>
    /// Does the installer's part of the agent's setup with the Setup helpers:
    ///   Setup.Example.exe &lt;service Config folder&gt; &lt;licence file&gt; [&lt;system tasks file&gt;]
    ///   (stdin: the repository password, then the password of the user admin)
    /// 1. checks the SAP Business One licence file (LicenseFile) and writes its path into the
    ///    B1Server config;
    /// 2. writes the repository password, encrypted for this machine as the config loader expects
    ///    it, into the dbConnection section of BELTARIA.Agent.Common.System.config;
    /// 3. sets the password of the first user (admin) and installs the system tasks
    ///    (004_BELTARIAAgentService/Database/SystemTasks.xml) into the repository.
    /// DBChecker (OLE DB) and BELTARIAService (cmd.exe, sc, net) are left out: Mono has neither.
    /// </summary>
    class Program
    {
        private const string PropertyPath = "/configuration/BELTARIAConfiguration/{0}/propertyList/property";

        static int Main(string[] args)
        {
            if (args.Length != 2 && args.Length != 3)
            {
                Console.WriteLine("Usage: Setup.Example.exe <service Config folder> <licence file> [<system tasks file>]  (repository password, then admin password, on stdin)");
                return 2;
            }
            string systemTasks = args.Length == 3 ? args[2] : null;

            string configFolder = args[0];
            string systemConfig = Path.Combine(configFolder, "BELTARIA.Agent.Common.System.config");
            string b1ServerConfig = Path.Combine(configFolder, "BELTARIA.Agent.Service.Config.B1Server.config");
            ConfigFile configFile = new ConfigFile();

            LicenseFile licenseFile = new LicenseFile();
            string licence = args[1];
            if (licenseFile.ValidateFile(licence) != 0)
            {
                Console.WriteLine("Invalid SAP Business One licence file: " + licence);
                return 1;
            }
            configFile.WriteConfig(b1ServerConfig, string.Format(PropertyPath, "b1ServerConfig"), "LicenseFilePath", Path.GetFullPath(licence));
            Console.WriteLine("Licence file checked: " + licence);

            string password = Console.In.ReadLine() ?? string.Empty;
            string dbPath = string.Format(PropertyPath, "dbConnection");
            configFile.WriteConfig(systemConfig, dbPath, "Password", Cryptographer.SymmetricCryptographer.Encrypt(password));
            Console.WriteLine("Repository password written to " + systemConfig);

            // The first user and the system tasks, through the service's own code
            Utility.ConfigurationFolder = Path.GetFullPath(configFolder) + Path.DirectorySeparatorChar;
            LogManager.Initialize();
            string adminPassword = Console.In.ReadLine();
            if (!string.IsNullOrEmpty(adminPassword))
            {
                new UserProvider().SaveUser(new User { Name = "admin", Password = adminPassword, Email = "admin@example.com" });
                Console.WriteLine("Password of the user admin written");
            }
            if (systemTasks != null)
            {
                foreach (Task task in TaskMgr.Instance.ImportTasks(Path.GetFullPath(systemTasks), false, true))
                {
                    Console.WriteLine("System task installed: " + task.Name);
                }
            }
            return 0;
        }
    }
}
