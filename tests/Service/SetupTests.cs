/*
 * Exercises the installer helpers without a running database. ConfigFile writes an encrypted
 * password into a system config, and DbConnectionHelper must then produce the decrypted password
 * in its connection string. StringChecker must accept exactly one whole mail address, and
 * LicenseFile requires all three key lines. Each file-based test uses its own temporary folder and
 * deletes it afterwards. The password test changes the shared static Utility.ConfigurationFolder
 * and restores it in finally.
 */
using System;
using System.IO;
using BELTARIA.Agent.Common.DataAccessing;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Common.Utilities.Security;
using BELTARIA.Agent.Service.Setup;
using Xunit;

namespace BELTARIA.Agent.Tests
{
    /// <summary>
    /// The installer helpers (005 Setup): what the setup example does with them.
    /// </summary>
    public class SetupTests
    {
        /// <summary>
        /// A minimal system config whose Password property starts empty, so the only password in it
        /// is the one ConfigFile writes.
        /// </summary>
        private const string SystemConfig =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n  <configSections>\n" +
            "    <sectionGroup name=\"BELTARIAConfiguration\">\n" +
            "      <section name=\"dbConnection\" type=\"BELTARIA.Agent.Common.Configuration.BELTARIAConfigSection, BELTARIA.Agent.Common\" />\n" +
            "    </sectionGroup>\n  </configSections>\n  <BELTARIAConfiguration>\n    <dbConnection name=\"dbConnection\">\n      <propertyList>\n" +
            "        <property name=\"Server\" value=\"127.0.0.1\" />\n        <property name=\"Database\" value=\"BELTARIA\" />\n" +
            "        <property name=\"User ID\" value=\"sa\" />\n        <property name=\"Password\" value=\"\" />\n" +
            "        <property name=\"Others\" value=\"\" />\n      </propertyList>\n    </dbConnection>\n  </BELTARIAConfiguration>\n</configuration>\n";

        /// <summary>
        /// The GUID in the name keeps repeated or concurrent runs apart. The trailing separator
        /// lets callers append a file name with plain concatenation.
        /// </summary>
        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "beltaria-setup-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void ConfigFileWritesPasswordTheConfigLoaderReads()
        {
            string folder = NewFolder();
            string file = folder + "BELTARIA.Agent.Common.System.config";
            File.WriteAllText(file, SystemConfig);

            // The value written is the ciphertext, so the plain text must not appear in the file,
            // as the next assertion checks.
            new ConfigFile().WriteConfig(file, "/configuration/BELTARIAConfiguration/dbConnection/propertyList/property",
                "Password", Cryptographer.SymmetricCryptographer.Encrypt("Rep0-secret"));

            Assert.DoesNotContain("Rep0-secret", File.ReadAllText(file));
            string previous = Utility.ConfigurationFolder;
            // DbConnectionHelper is pointed at the temporary folder through this shared static,
            // and the previous value is restored in finally so later tests see their own folder.
            Utility.ConfigurationFolder = folder;
            try
            {
                // A match shows that the connection string carries the decrypted password, not the
                // ciphertext stored in the file.
                Assert.Contains("Password=Rep0-secret;", DbConnectionHelper.Instance.GetConnectionString());
            }
            finally
            {
                Utility.ConfigurationFolder = previous;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void StringCheckerAcceptsOnlyOneWholeMailAddress()
        {
            StringChecker checker = new StringChecker();
            // 0 means accepted and -1 refused. A semicolon-separated list, a string without @, and
            // an empty string are all refused.
            Assert.Equal(0, checker.ValidateOneMailAddress("admin@example.com"));
            Assert.Equal(-1, checker.ValidateOneMailAddress("admin@example.com; sales@example.com"));
            Assert.Equal(-1, checker.ValidateOneMailAddress("admin.example.com"));
            Assert.Equal(-1, checker.ValidateOneMailAddress(""));
        }

        [Fact]
        public void LicenseFileNeedsHardwareKeyInstallationAndSystemNumber()
        {
            string folder = NewFolder();
            try
            {
                // ValidateFile leaves its reader open, so each case gets its own file.
                string licence = folder + "B1LicenseFile.txt";
                File.WriteAllText(licence, "HARDWARE-KEY=D0123456789\r\nINSTNO=0020123456\r\nSYSTEM-NR=000000000312345678\r\n");
                // With HARDWARE-KEY, INSTNO and SYSTEM-NR all present the result is 0; the second
                // file lacks SYSTEM-NR and gets -1.
                Assert.Equal(0, new LicenseFile().ValidateFile(licence));

                string incomplete = folder + "Incomplete.txt";
                File.WriteAllText(incomplete, "HARDWARE-KEY=D0123456789\r\nINSTNO=0020123456\r\n");
                Assert.Equal(-1, new LicenseFile().ValidateFile(incomplete));
            }
            finally
            {
                // The recursive delete also removes both licence files written above.
                Directory.Delete(folder, true);
            }
        }
    }
}
