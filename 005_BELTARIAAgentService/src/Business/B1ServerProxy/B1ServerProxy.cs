/*
 * Collects facts about the SQL Server that hosts the B1 databases and about the machine the
 * service runs on, and returns them as entity objects or plain values for remote callers. Most
 * methods open their own SqlDataAccesser in a using block, run one or a few queries or extended
 * procedures against SBO-COMMON, master, msdb or a company database, and map rows onto result
 * objects. Composite methods such as GetB1SoftwareInfo, GetDbRealeaseInfo and GetDbBasicInfo call
 * the single-value methods, and each of those opens a separate connection. A broken connection is
 * reported as RemoteException with ERR_DBCONNECTION_BROKE and the database name, while other
 * failures either become method-specific RemoteException codes or are logged and turned into null,
 * false, 0 or a fallback value. The static logger and the cached B1 version are the only state
 * shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Management;
using System.Windows.Forms;
using BELTARIA.Agent.Common.Configuration;
using BELTARIA.Agent.Common.DataAccessing;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Service.TaskManagement;
using BELTARIA.Agent.Service.Business.Utilities;

namespace BELTARIA.Agent.Service.Business.B1ServerProxy
{
    /// <summary>
    /// B1 server proxy component
    /// </summary>
    public static class B1ServerProxy
    {
        /// <summary>
        /// The logger
        /// </summary>
        private static ILogger logger = LogManager.Logger;

        /// <summary>
        /// Cached SAP Business One version
        /// </summary>
        private static string b1Version = null;

        /// <summary>
        /// Escape a value used inside a quoted SQL string literal
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>escaped value</returns>
        private static string EscapeSqlLiteral(string value)
        {
            // Doubles every single quote so the value stays inside a '...' SQL literal, for
            // example O'Neil becomes O''Neil. Null passes through unchanged, and string.Format
            // then inserts nothing in its place.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Escape a value used inside a bracketed SQL identifier
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>escaped value</returns>
        private static string EscapeSqlIdentifier(string value)
        {
            // Doubles every closing bracket so the value stays inside a [...] SQL identifier, for
            // example a]b becomes a]]b. Callers wrap the result in brackets themselves, and null
            // passes through unchanged.
            return value == null ? null : value.Replace("]", "]]");
        }

        /// <summary>
        /// Get SAP Business One version
        /// </summary>
        /// <returns>SAP Business One version</returns>
        /// <exception cref="RemoteException">General SAP Business One Service Exception</exception>
        public static string GetB1Version()
        {
            // Reads the B1 version from the SINF table in SBO-COMMON and keeps it in the static
            // cache for later calls in the same process.
            logger.Debug("Get SAP Business One Service verison, cached B1 version = " + b1Version);

            // The cache counts only when it holds a non-empty value. An empty version read earlier
            // is stored, but it fails this test, so the database is queried again on the next
            // call.
            if (!string.IsNullOrEmpty(b1Version))
            {
                return b1Version;
            }

            try
            {
                logger.Debug("Query COMMON DB to get B1 version");
                // Connects straight to the SBO-COMMON database, so the query can use the
                // unqualified table name SINF.
                using (DataAccesser dataAccesser = new SqlDataAccesser("SBO-COMMON"))
                {
                    QueryDataResult queryResult = dataAccesser.ExecuteQueryScript("SELECT Version FROM SINF");

                    string version = string.Empty;
                    using (IDataReader reader = queryResult.Reader)
                    {
                        // Only the first row is used. With no rows the version stays the empty
                        // string, and that is what is cached and returned.
                        if (reader.Read())
                        {
                            version = reader["Version"].ToString();
                        }
                    }
                    // The static field is written without locking, so two concurrent first calls
                    // may both run the query. Both store the same value read from SINF.
                    b1Version = version;
                    logger.Debug("B1 Version = [" + version + "]");
                    return version;
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                // A lost connection is reported with the name of the database that failed, so the
                // caller can tell SBO-COMMON apart from a company database. Every other failure in
                // this method is reduced to ERR_GET_B1VERSION.
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                logger.Error("Get B1 version failed", ex);
                // The original exception is only logged; the RemoteException carries just the
                // error code.
                throw new RemoteException((int)SBOErrorCode.ERR_GET_B1VERSION);
            }
        }

        /// <summary>
        /// Get SAP Business One Patch level of SINF in Master Common DB
        /// </summary>
        /// <param name="companyDB">Company Database Name</param>
        /// <returns>SAP Business One service patch level</returns>
        /// <exception cref="RemoteException">General SAP Business One Service Exception</exception>
        public static string GetB1PatchLevel(string companyDB)
        {
            // The patch level starts empty. It stays empty if the query succeeds but returns no
            // row.
            string patchLevel = string.Empty;
            logger.Debug("Get SAP Business One Service Patch Level");

            try
            {
                using (DataAccesser dataAccesser = new SqlDataAccesser())
                {
                    DataResult queryResult = null;

                    // The first attempt reads PatchLevel from SBO-COMMON through a fully qualified
                    // name, so the accesser is created without a database name and companyDB is
                    // not used in this step.
                    queryResult = dataAccesser.ExecuteQueryScript("SELECT PatchLevel FROM [SBO-COMMON].dbo.SINF");
                    // The cast with as yields null if the result is not a QueryDataResult. The
                    // following Reader access then throws, and the general catch below moves on to
                    // the history fallback.
                    IDataReader reader = (queryResult as QueryDataResult).Reader;

                    if (reader.Read())
                    {
                        patchLevel = reader["PatchLevel"].ToString();
                    }

                    reader.Close();

                    logger.Debug("B1 PatchLevel = [" + patchLevel + "]");

                    return patchLevel;
                }
            }
            catch (InvalidConnectionException icex)
            {
                // A broken connection on the first attempt ends the method here and skips the
                // history fallback. Only the other exceptions reach the fallback path below.
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                // Any other failure reading SINF is logged as a warning only, because the method
                // then tries to derive the level from the company database.
                logger.Warning("Get B1 PatchLevel failed from sinf", ex);

                //try to get the latest PatchLevel from upgrade history
                try
                {
                    using (DataAccesser da = new SqlDataAccesser())
                    {
                    	DataResult queryResult = null;
                    	// The fallback builds a union of distinct VersionNum and CreateDate pairs
                    	// from many document tables of the company database named by companyDB,
                    	// escaped as a bracketed identifier. It then groups by VersionNum, keeps
                    	// the latest CreateDate of each as StartDate, and sorts newest first. For
                    	// example, if version A last appears on an earlier day than version B, B
                    	// comes first and is returned.
                    	queryResult = da.ExecuteQueryScript(string.Format(@"
SELECT DISTINCT T0.VersionNum AS Version,
MAX(T0.CreateDate) AS StartDate
FROM (SELECT DISTINCT VersionNum,
CreateDate
FROM [{0}].[dbo].OCIN
UNION
SELECT DISTINCT VersionNum,
CreateDate
FROM [{0}].[dbo].OCPI
UNION
SELECT DISTINCT VersionNum,
CreateDate
FROM [{0}].[dbo].OCPV
UNION
SELECT DISTINCT VersionNum,
CreateDate
FROM [{0}].[dbo].OCSI
UNION
SELECT DISTINCT VersionNum,
CreateDate
FROM [{0}].[dbo].OCSV
UNION
SELECT DISTINCT VersionNum,
CreateDate
FROM [{0}].[dbo].ODLN
UNION
SELECT DISTINCT VersionNum,
CreateDate
FROM [{0}].[dbo].ODPI
UNION
SELECT DISTINCT VersionNum,
CreateDate
FROM [{0}].[dbo].ODPO
UNION
SELECT DISTINCT VersionNum,
CreateDate
FROM [{0}].[dbo].ODRF
UNION
SELECT DISTINCT VersionNum,
CreateDate
FROM [{0}].[dbo].OIGE
UNION
SELECT DISTINCT VersionNum,
CreateDate
FROM [{0}].[dbo].OIGN
UNION
SELECT DISTINCT VersionNum,
CreateDate
FROM [{0}].[dbo].OINV
UNION
SELECT DISTINCT VersionNum,
CreateDate
FROM [{0}].[dbo].OPCH
UNION
SELECT DISTINCT VersionNum,
CreateDate
FROM [{0}].[dbo].OPDN
UNION
SELECT DISTINCT VersionNum,
CreateDate
FROM [{0}].[dbo].OPOR
UNION
SELECT DISTINCT VersionNum,
CreateDate
FROM [{0}].[dbo].OQUT
UNION
SELECT DISTINCT VersionNum,
CreateDate
FROM [{0}].[dbo].ORDN
UNION
SELECT DISTINCT VersionNum,
CreateDate
FROM [{0}].[dbo].ORDR
UNION
SELECT DISTINCT VersionNum,
CreateDate
FROM [{0}].[dbo].ORIN
UNION
SELECT DISTINCT VersionNum,
CreateDate
FROM [{0}].[dbo].ORPC
UNION
SELECT DISTINCT VersionNum,
CreateDate
FROM [{0}].[dbo].ORPD
UNION
SELECT DISTINCT VersionNum,
CreateDate
FROM [{0}].[dbo].OWTR
GROUP BY VersionNum,CreateDate) AS T0
GROUP BY T0.VersionNum order by StartDate DESC
            ", EscapeSqlIdentifier(companyDB)));


                        // The same as cast and null handling apply as on the first attempt; a
                        // failure here lands in the inner catch.
                        IDataReader reader = (queryResult as QueryDataResult).Reader;

                    // Only the first row, the version with the most recent CreateDate, is read. An
                    // empty union leaves the patch level as the empty string.
                    if (reader.Read())
                        {
                            patchLevel = reader["Version"].ToString();
                        }

                        reader.Close();

                        logger.Debug("B1 PatchLevel = [" + patchLevel + "]");

                        return patchLevel;
                    }
                }
                catch (Exception e2)
                {
                    logger.Warning("Get B1 PatchLevel failed from upgrade history", e2);
                    // Any failure of the fallback, including a broken connection, is reported as
                    // ERR_GET_B1VERSION rather than ERR_DBCONNECTION_BROKE.
                    throw new RemoteException((int)SBOErrorCode.ERR_GET_B1VERSION);
                }
            }
        }

        /// <summary>
        /// Get the Database Type
        /// </summary>
        /// <returns>SAP Business One supported database server type</returns>
        /// <exception cref="RemoteException">General SAP Business One Service Exception</exception>
        public static string GetDatabaseType()
        {
            // Asks the server for its product version string and maps known major versions to
            // fixed type names.
            logger.Debug("Get the database server version");

            // Starts empty so that a general failure below still reaches the mapping steps. The
            // empty string matches no prefix, so the method returns it unchanged.
            string version = "";

            try
            {
                using (DataAccesser da = new SqlDataAccesser("master"))
                {
                    // SERVERPROPERTY('productversion') returns a dotted version string whose first
                    // part is the major version, for example 9.00.3042.00.
                    QueryDataResult queryResult = da.ExecuteQueryScript("SELECT  SERVERPROPERTY('productversion') AS Version");
                    IDataReader reader = queryResult.Reader;

                    using (reader)
                    {
                        // A null reader or an empty result is only logged, and version stays
                        // empty.
                        if (reader == null || !reader.Read())
                        {
                            logger.Warning("Cannot get the database server version");
                        }
                        else
                        {
                            // The as cast gives null when the column is not a string. The null is
                            // turned into an empty string below.
                            version = reader["Version"] as string;
                        }
                    }
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                // Failures other than a broken connection are logged and not rethrown, so the
                // caller gets an empty string or a mapped name instead of an exception.
                logger.Error("Failed to get the connection number", ex);
            }

            // A null here comes only from the as cast above; Trim would throw on it, so it returns
            // early.
            if (version == null)
            {
                return string.Empty;
            }

            version = version.Trim();

            // Matching is by prefix of the trimmed string, in this order: 8. gives MSSQL_2000, 9.
            // gives MSSQL_2005 and 10. gives MSSQL_2008. For example 10.0.1600.22 gives
            // MSSQL_2008.
            if (version.StartsWith("8."))
            {
                return "MSSQL_2000";
            }

            if (version.StartsWith("9."))
            {
                return "MSSQL_2005";
            }

            if (version.StartsWith("10."))
            {
                return "MSSQL_2008";
            }

            logger.Warning("Database server version is not supported: " + version);

            // Any other version, for example one starting with 11., is logged as unsupported and
            // returned as the raw trimmed version string instead of a type name.
            return version;
        }

        /// <summary>
        /// Check whether company database exists or not
        /// </summary>
        /// <param name="dbName">Database Name</param>
        /// <returns>true for exists; false for not</returns>
        /// <exception cref="RemoteException">General SAP Business One Service Exception</exception>
        public static bool CheckDatabaseExistence(string dbName)
        {
            logger.Debug("Check whether company database [" + dbName + "] exists");

            bool exists = false;

            try
            {
                using (DataAccesser da = new SqlDataAccesser("master"))
                {
                    // Counts rows in master.dbo.sysdatabases whose name equals dbName. The name is
                    // escaped as a quoted literal, so a name containing a quote still matches as
                    // text.
                    string sql = string.Format("select count(*) as DBCOUNT from master.dbo.sysdatabases where name='{0}'", EscapeSqlLiteral(dbName));

                    QueryDataResult queryResult = da.ExecuteQueryScript(sql);

                    using (IDataReader reader = queryResult.Reader)
                    {
                        // A null reader is treated as not found; returning here still disposes the
                        // reader and the accesser through the using blocks.
                        if (reader == null)
                        {
                            return false;
                        }

                        // The return value of Read is ignored because count(*) always yields
                        // exactly one row.
                        reader.Read();

                        object obj = reader["DBCOUNT"];
                        if (obj == null)
                        {
                            return false;
                        }

                        // Any count above zero means the database exists; a count of 0 gives
                        // false.
                        exists = Convert.ToInt32(obj) > 0;
                    }
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                logger.Error("Failed to get the connection number", ex);
                // Unlike several other methods, a general failure here is not turned into false
                // but into ERR_GET_DB_FAIL, so callers cannot mistake a failed lookup for a
                // missing database.
                throw new RemoteException((int)SBOErrorCode.ERR_GET_DB_FAIL);
            }

            logger.Debug("Company database [" + dbName + "] exists: " + exists);

            return exists;
        }

        /// <summary>
        /// Get SAP Business One installation number
        /// </summary>
        /// <returns>SAP Business One installation number</returns>
        /// <exception cref="RemoteException">General SAP Business One Service Exception</exception>
        public static string GetInstNumber()
        {
            logger.Debug("Get B1 installation number");

            string instNumber = string.Empty;

            try
            {
                // The INSTNO value comes from the license file whose path is in B1ServerConfig.
                // Any read or parse failure is reported as ERR_INST_NOTFOUND.
                instNumber = GetLicenseConfig("INSTNO");
            }
            catch (Exception ex)
            {
                logger.Error("Fail to get the installation number from licencefile", ex);
                throw new RemoteException((int)SBOErrorCode.ERR_INST_NOTFOUND);
            }

            // GetLicenseConfig returns an empty string when the path is not configured or the key
            // is missing, and both cases are reported with the same error code as a read failure.
            if (instNumber == string.Empty)
            {
                logger.Error("B1 Installation number not found");
                throw new RemoteException((int)SBOErrorCode.ERR_INST_NOTFOUND);
            }

            return instNumber;
        }

        /// <summary>
        /// Get SAP Business One language
        /// </summary>
        /// <returns>SAP Business One language</returns>
        public static string GetLanguage()
        {
            // The language is fixed and does not depend on the server or on any database.
            return "en-US";
        }

        /// <summary>
        /// Get SAP Business One system number
        /// </summary>
        /// <returns>system number</returns>
        /// <exception cref="RemoteException">General SAP Business One Service Exception</exception>
        public static string GetSysNumber()
        {
            logger.Debug("Get system number");

            string sysNumber = string.Empty;

            try
            {
                // Reads the SYSTEM-NR value with the same license-file lookup and error mapping as
                // GetInstNumber.
                sysNumber = GetLicenseConfig("SYSTEM-NR");
            }
            catch (Exception ex)
            {
                logger.Error("Fail to get the installation number from licence file", ex);
                throw new RemoteException((int)SBOErrorCode.ERR_INST_NOTFOUND);
            }

            // A missing or empty SYSTEM-NR is reported as ERR_INST_NOTFOUND, the same code used
            // for the installation number.
            if (sysNumber == string.Empty)
            {
                logger.Error("Installation number not found");
                throw new RemoteException((int)SBOErrorCode.ERR_INST_NOTFOUND);
            }

            return sysNumber;
        }

        /// <summary>
        /// Get License config from Licence File
        /// </summary>
        /// <param name="key">Key Name</param>
        /// <returns>key value</returns>
        private static string GetLicenseConfig(string key)
        {
            // The configuration is loaded anew on every call, so a changed license path is picked
            // up without restarting the service.
            ConfigProvider<B1ServerConfig> provider = new ConfigProvider<B1ServerConfig>();
            B1ServerConfig config = provider.GetConfig();

            string file = config.LicenseFilePath;

            // A missing path is not an error here. The empty result is turned into
            // ERR_INST_NOTFOUND by the public callers.
            if (string.IsNullOrEmpty(file))
            {
                logger.Warning("Empty or null license file path.");
                return string.Empty;
            }

            // Exceptions from opening or reading the file, such as a missing file, are not caught
            // here and reach the caller's catch block.
            using (StreamReader reader = new StreamReader(file))
            {
                string line = string.Empty;

                // The loop ends when ReadLine returns null at end of file. Blank lines are
                // skipped, and the first line that starts with the key wins.
                while (line != null)
                {
                    line = reader.ReadLine();

                    if (string.IsNullOrEmpty(line))
                    {
                        continue;
                    }

                    if (line != null && line.StartsWith(key))
                    {
                        // The value is what is left after every occurrence of the key and every
                        // equals sign is removed and the rest is trimmed. For example, with key
                        // INSTNO, the line INSTNO = 12345 gives 12345.
                        line = line.Replace(key, string.Empty);
                        line = line.Replace("=", string.Empty);
                        line = line.Trim();
                        return line;
                    }
                }
            }

            // Reached when no line starts with the key, so callers get an empty string rather than
            // null.
            return string.Empty;
        }

        /// <summary>
        /// Get SAP Business One Company version
        /// </summary>
        /// <param name="companyDbName">Company Name</param>
        /// <returns>SAP Business One Company version</returns>
        /// <exception cref="RemoteException">General SAP Business One Service Exception</exception>
        public static string GetB1CompanyVersion(string companyDbName)
        {
            logger.Debug("Get B1 company version, company: [" + companyDbName + "]");

            try
            {
                // Opens the connection on the company database itself, so the unqualified CINF
                // table refers to that company.
                using (DataAccesser dataAccesser = new SqlDataAccesser(companyDbName))
                {
                    // The format string has no placeholder, so the query text is the same for
                    // every company and the database is chosen only by the connection.
                    QueryDataResult queryResult = dataAccesser.ExecuteQueryScript(string.Format("SELECT Version FROM CINF", companyDbName));

                    using (IDataReader reader = queryResult.Reader)
                    {
                        string version = string.Empty;
                        // Only the first CINF row is read. With no row the version is returned as
                        // an empty string.
                        if (reader.Read())
                        {
                            version = reader["Version"].ToString();
                        }
                        logger.Debug("B1 company version is: " + version + ", company: " + companyDbName);
                        return version;
                    }
                }
            }
            catch(InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                logger.Error("Failed to get the company version", ex);
                // Any failure other than a broken connection is reported as
                // ERR_GET_CMP_VERSION_FAIL.
                throw new RemoteException((int)SBOErrorCode.ERR_GET_CMP_VERSION_FAIL);
            }
        }

        /// <summary>
        /// Get SAP Business One Software Info: BELTARIA Release, Company Version, SDK versio, etc.
        /// </summary>
        /// <param name="currentCompanyDB">currentCompanyDB</param>
        /// <returns>B1 Software Information</returns>
        /// <exception cref="RemoteException">General SAP Business One Service Exception</exception>
        public static B1SoftwareInfo GetB1SoftwareInfo(string currentCompanyDB)
        {
            logger.Debug("Get B1 software infomation");

            B1SoftwareInfo sfInfo = new B1SoftwareInfo();

            try
            {
                // The accesser is opened without a database name, so the query qualifies CINF with
                // the escaped company database name.
                using (DataAccesser dataAccesser = new SqlDataAccesser())
                {
                    // The query returns the same CINF Version column under three aliases, so the
                    // release, company and SDK versions in the result are always equal.
                    DataResult queryResult = null;

                    //Read from COMPO db CINF
                    queryResult = dataAccesser.ExecuteQueryScript(string.Format(@"SELECT Version AS 'B1 Release Version', Version AS 'Company Version', Version AS 'SDK Version'" +
                      "FROM [{0}].[dbo].CINF",
                      EscapeSqlIdentifier(currentCompanyDB)));

                    IDataReader reader = (queryResult as QueryDataResult).Reader;

                    // With no CINF row the three version fields keep their defaults, but the patch
                    // level is still looked up.
                    if (reader.Read())
                    {
                        sfInfo.B1ReleaseVer = reader["B1 Release Version"].ToString();
                        sfInfo.CompanyVer = reader["Company Version"].ToString();
                        sfInfo.SDKVer = reader["SDK Version"].ToString();
                    }

                    reader.Close();

                    // GetB1PatchLevel opens its own connections, first to SINF and then, on
                    // failure, to the company history tables. Any exception it throws other than
                    // InvalidConnectionException is caught below and reported as
                    // ERR_GET_CMP_VERSION_FAIL.
                    sfInfo.PatchVer = GetB1PatchLevel(currentCompanyDB);

                    return sfInfo;
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                logger.Error("Failed to get b1 software information", ex);
                throw new RemoteException((int)SBOErrorCode.ERR_GET_CMP_VERSION_FAIL);
            }
        }

        /// <summary>
        /// Get SAP Business One company entity list
        /// </summary>
        /// <returns>company list</returns>
        /// <exception cref="RemoteException">General SAP Business One Service Exception</exception>
        public static List<CompanyEntity> GetB1CompanyList()
        {
            logger.Debug("Get B1 company list");

            List<CompanyEntity> cmpys = new List<CompanyEntity>();

            try
            {
                // The procedure runs first on the SBO-COMMON connection, so the SRGC rows read
                // next reflect the refreshed company list.
                using (DataAccesser dataAccesser = new SqlDataAccesser("SBO-COMMON"))
                {
                    dataAccesser.ExecuteProcedure("TmSp_RefreshCompList");

                    QueryDataResult queryResult = dataAccesser.ExecuteQueryScript("SELECT dbName,cmpName,versStr FROM SRGC");
                    using (IDataReader reader = queryResult.Reader)
                    {
                        // The three columns are cast straight to string. A NULL value makes the
                        // cast throw, which abandons the whole list and raises
                        // ERR_GET_CMP_LIST_FAIL.
                        while (reader.Read())
                        {
                            CompanyEntity cmpEnity = new CompanyEntity();
                            cmpEnity.DbName   = (string)reader["dbName"];
                            cmpEnity.Name     = (string)reader["cmpName"];
                            cmpEnity.Version  = (string)reader["versStr"];
                            // The default backup path is looked up again for every company row,
                            // and each lookup opens its own connections and runs xp_fileexist. For
                            // ten companies that means ten extra round trips, all giving the same
                            // path.
                            cmpEnity.BackupPath = GetDbDefaultBackupPath();
                            cmpys.Add(cmpEnity);
                        }
                        return cmpys;
                    }
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                logger.Error("Failed to get the company list from SBO-COMMON.", ex);
                throw new RemoteException((int)SBOErrorCode.ERR_GET_CMP_LIST_FAIL);
            }
        }

        /// <summary>
        /// To get business information from current database
        /// </summary>
        /// <param name="dbName">Database Name</param>
        /// <returns>BusinessInfo</returns>
        public static CompanyEntity GetB1CompanyInfo(string dbName)
        {
            // Reads companies from the task manager's company manager, not from the database, so
            // the result depends on what that manager currently holds.
            IList<CompanyEntity> cmpCollection = TaskMgr.Instance.CompanyManager.FindAll();
            if (cmpCollection == null)
            {
                return null;
            }

            foreach (CompanyEntity c in cmpCollection)
            {
                // The comparison is ordinal and case-sensitive, and the first match wins. A
                // company whose DbName is null makes Equals throw here.
                if (c.DbName.Equals(dbName))
                {
                    return c;
                }
            }

            return null;
        }

        /// <summary>
        /// Get B1 Releases Information by dbName
        /// </summary>
        /// <param name="dbName">DbName</param>
        /// <returns>B1Release</returns>
        public static CompanyEntity GetB1RealeaseInfo(string dbName)
        {
            // Returns the same object as GetB1CompanyInfo for the given database name, or null.
            return GetB1CompanyInfo(dbName);
        }

        /// <summary>
        /// Get BELTARIA Agent Version number
        /// </summary>
        /// <returns>BELTARIA Agent Service Version</returns>
        public static string GetBELTARIAVersion()
        {
            System.Version v = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

            return (string.Format("{0}.{1}", v.Major, v.Minor));
        }

        /// <summary>
        /// Get BELTARIA Agent Build number
        /// </summary>
        /// <returns>BELTARIA Agent Service Version</returns>
        public static string GetBELTARIABuildVersion()
        {
            System.Version v = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

            return (string.Format("{0}.{1}", v.Build, v.Revision));
        }

        /// <summary>
        /// Get SQL Server name
        /// </summary>
        /// <returns>server name</returns>
        public static string GetServerName()
        {
            logger.Debug("Get B1 server name");

            try
            {
                using (DataAccesser dataAccesser = new SqlDataAccesser("master"))
                {
                    // xp_getnetname runs on the master connection and returns the server's network
                    // name in a single-row result.
                    DataSetResult queryResult = dataAccesser.ExecuteProcedure("xp_getnetname");
                    string serverName = string.Empty;
                    // No result or no table falls back to the local machine name. That is the
                    // machine running this service, which may not be the database server.
                    if (queryResult != null && queryResult.Dataset.Tables.Count > 0)
                    {
                        // Only the first row is read. An empty table makes Rows[0] throw, and the
                        // general catch below also returns the machine name.
                        serverName = (string)queryResult.Dataset.Tables[0].Rows[0]["Server Net Name"];
                    }
                    else
                    {
                        logger.Error("Failed to get the server name through SP. return the machine name of BELTARIA Agent Service");
                        serverName = System.Environment.MachineName.ToString();
                    }
                    logger.Debug("B1 server name=" + serverName);
                    return serverName;
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                logger.Error("Failed to get the server name through DB stored procedure", ex);
                // Any failure other than a broken connection is logged and answered with the local
                // machine name, so this method throws only for InvalidConnectionException.
                return System.Environment.MachineName.ToString();
            }
        }

        /// <summary>
        /// Get Local Disk Space information via SP through SQL Server 
        /// </summary>
        /// <param name="serverName">Server Name</param>
        /// <returns>space information list</returns>
        /// <exception cref="RemoteException">General SAP Business One Service Exception</exception>
        public static DiskSpaceInfoList GetDiskSpaceViaDB(string serverName)
        {
            logger.Debug("Get hard disk space information via database");

            try
            {
                using (DataAccesser dataAccesser = new SqlDataAccesser("master"))
                {
                    DiskSpaceInfoList diskInfoList = new DiskSpaceInfoList();

                    // An empty or null name is replaced by GetServerName, which opens a second
                    // connection. The name is used only as a label on each row.
                    if(serverName == null || serverName.Length == 0)
                    {
                        serverName = GetServerName();
                    }

                    // xp_fixeddrives reports one row per fixed drive, with the drive letter and
                    // free space in megabytes. Total and used sizes are left unset.
                    DataSetResult result = dataAccesser.ExecuteProcedure("xp_fixeddrives");
                    foreach (DataRow row in result.Dataset.Tables[0].Rows)
                    {
                        DiskSpaceInfo diskInfo = new DiskSpaceInfo();
                        diskInfo.MachineName = serverName;
                        diskInfo.Drive = (string)row["drive"];
                        // Free megabytes are divided by 1024 and rounded to two decimals. For
                        // example, 20480 MB free gives 20.00.
                        decimal size = Convert.ToDecimal(row["MB free"].ToString()) / (decimal)1024;
                        diskInfo.FreeSpace = decimal.Round(size, 2);
                        diskInfoList.Add(diskInfo);
                    }

                    return diskInfoList;
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                logger.Error("Failed to get hard disk space information via database", ex);
            }

            // Reached only after a general failure, which is logged, so callers must handle a null
            // list.
            return null;
        }


        /// <summary>
        /// Get Local Disk Space information
        /// </summary>
        /// <param name="serverName">Server Name</param>
        /// <returns>space information list</returns>
        /// <exception cref="RemoteException">General SAP Business One Service Exception</exception>
        public static DiskSpaceInfoList GetDiskSpace(string serverName)
        {
            logger.Debug("Get the disk information of server");

            DiskSpaceInfoList diskInfoList = new DiskSpaceInfoList();

            // An empty or null name is first replaced by GetServerName. If that still gives an
            // empty name, the local machine name is used so the WMI path below is never built from
            // an empty host.
            if (string.IsNullOrEmpty(serverName))
            {
                serverName = GetServerName();
            }

            if(serverName == null || serverName.Length == 0)
            {
                serverName = serverName = System.Environment.MachineName.ToString();
            }

            try
            { 
                //Construct Connection 
                ConnectionOptions options = new ConnectionOptions();
                // Selects only logical disks with DriveType 3, which WMI reports for local hard
                // disks, so removable, network and CD drives are not listed.
                ObjectQuery query = new ObjectQuery("SELECT Size, FreeSpace, Name FROM Win32_LogicalDisk WHERE DriveType = 3");
                // The scope is the cimv2 namespace on the named host with default connection
                // options, so the query runs under the service account's credentials.
                ManagementScope scope = new ManagementScope("\\\\" + serverName + "\\root\\cimv2", options);
                
                //Construct ManagementObject and search all logical disk info
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
                ManagementObjectCollection coll = searcher.Get();

                //convert managemnet object info to Disk Space Information Object
                foreach (ManagementObject file in coll)
                {
                    DiskSpaceInfo diskInfo = new DiskSpaceInfo();
                    diskInfo.MachineName = serverName;

                    // WMI reports sizes in bytes, and dividing by 1024 three times gives gigabytes
                    // rounded to two decimals. For example, 107374182400 bytes gives 100.00.
                    decimal size = Convert.ToDecimal(file["Size"]) / (decimal)1024 / (decimal)1024 / (decimal)1024;
                    diskInfo.TotalSize = decimal.Round(size, 2);

                    size = Convert.ToDecimal(file["FreeSpace"]) / (decimal)1024 / (decimal)1024 / (decimal)1024;
                    diskInfo.FreeSpace = decimal.Round(size, 2);

                    // Used space is derived from the already rounded total and free values, not
                    // read from WMI.
                    diskInfo.UsedSpace = diskInfo.TotalSize - diskInfo.FreeSpace;

                    // The percentage is computed only for a positive total to avoid dividing by
                    // zero. For example, 100.00 total and 25.00 free gives 25.0, and a zero total
                    // leaves the field at its default.
                    if(new Decimal(0.00) < diskInfo.TotalSize)
                    {
                        diskInfo.FreeSpacePerc = decimal.Round(diskInfo.FreeSpace * 100 / diskInfo.TotalSize, 1);
                    }
                    // Name holds the drive identifier as WMI reports it, such as C:.
                    diskInfo.Drive = file["Name"].ToString();
                    diskInfoList.Add(diskInfo);
                }
            }
            catch(Exception ex)
            {
                // Any WMI failure ends the method here with the database-based list. That list has
                // free space only and does not include the SEWHW rows added below.
                logger.Error("Failed to get the disk information of server", ex);

                //try to get data via B1 DB if the server cannot be access by BELTARIA Agent
                return GetDiskSpaceViaDB(serverName);
            }

            //add B1 virtual hard disk space information
            try
            {
                using (DataAccesser dataAccesser = new SqlDataAccesser("SBO-COMMON"))
                {
                    // Each SEWHW row in SBO-COMMON becomes an extra list entry on top of the WMI
                    // disks already collected.
                    QueryDataResult queryResult = dataAccesser.ExecuteQueryScript(@"select MachineNam,TotDskSpac,UseDskSpac,FreDskSpac from [SBO-COMMON].[dbo].SEWHW");
                    using (IDataReader reader = queryResult.Reader)
                    {
                        while (reader.Read())
                        {
                            DiskSpaceInfo diskInfo = new DiskSpaceInfo();
                            // The machine name comes from the table, not from serverName, so these
                            // rows may describe other machines.
                            diskInfo.MachineName = (string)reader["MachineNam"];

                            //TotDskSpac, UseDskSpac, FreDskSpac like '13509MB'
                            string tempSpace = (string)reader["TotDskSpac"];
                            if (tempSpace != null && tempSpace.Length > 0)
                            {
                                // SEWHW stores sizes as text with a two-letter unit suffix, such
                                // as "13509MB". The last two characters are cut here. On a
                                // conversion failure the catch below logs the error and keeps the
                                // WMI rows already collected.
                                tempSpace = tempSpace.Substring(0, tempSpace.Length - 2).Trim();
                                Decimal size = Convert.ToDecimal(tempSpace) / (decimal)1024;
                                diskInfo.TotalSize = decimal.Round(size, 2);
                            }

                            // Free space is parsed the same way as the total: the two-letter unit
                            // suffix is cut off and the number is divided by 1024 and rounded to
                            // two decimals. For example, 13509MB gives 13.19.
                            tempSpace = (string)reader["FreDskSpac"];
                            if (tempSpace != null && tempSpace.Length > 0)
                            {
                                tempSpace = tempSpace.Substring(0, tempSpace.Length - 2).Trim();
                                Decimal size = Convert.ToDecimal(tempSpace) / (decimal)1024;
                                diskInfo.FreeSpace = decimal.Round(size, 2);
                            }

                            // Used space is read from the table here rather than computed as total
                            // minus free, unlike the WMI rows above.
                            tempSpace = (string)reader["UseDskSpac"];
                            if (tempSpace != null && tempSpace.Length > 0)
                            {
                                tempSpace = tempSpace.Substring(0, tempSpace.Length - 2).Trim();
                                Decimal size = Convert.ToDecimal(tempSpace) / (decimal)1024;
                                diskInfo.UsedSpace = decimal.Round(size, 2);
                            }

                            // Same zero guard and rounding as for the WMI rows: 100.00 total and
                            // 40.00 free gives 40.0.
                            if (new Decimal(0.00) < diskInfo.TotalSize)
                            {
                                diskInfo.FreeSpacePerc = decimal.Round(diskInfo.FreeSpace * 100 / diskInfo.TotalSize, 1);
                            }
                            // A fixed label separates these table rows from the real drive letters
                            // returned by WMI.
                            diskInfo.Drive = "B1 Drive";

                            diskInfoList.Add(diskInfo);
                        }
                    }
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                // A lost connection while reading SEWHW discards the WMI results already collected
                // and raises the RemoteException instead.
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                // Other failures keep every row added so far, so a bad value in one SEWHW row
                // drops only that row and the rows after it.
                logger.Error("Failed to get hardware information list from SBO-COMMON.", ex);
            }


            return diskInfoList;
        }

        /// <summary>
        /// Get device or hardware information entities from DB SEWHW table in Common Database.
        /// </summary>
        /// <returns>The hardware information entities.</returns>
        /// <exception cref="RemoteException">General SAP Business One Service Exception</exception>
        public static HardwareInfoList GetHardwareInfoList()
        {
            logger.Debug("Get Hardware Information List");

            // The first entry is always the database server's own data from GetServerHardwareInfo.
            // That call returns null on a general failure, and the null is added to the list as it
            // is.
            HardwareInfoList hInfoList = new HardwareInfoList();

            //add localhost hardware information
            hInfoList.Add(GetServerHardwareInfo());

            try
            {
                using (DataAccesser dataAccesser = new SqlDataAccesser("SBO-COMMON"))
                {
                    // Reads one row per machine from SEWHW in SBO-COMMON.
                    QueryDataResult queryResult = dataAccesser.ExecuteQueryScript(@"select MachineNam,OsType,OsVersion,VendorIden,CpuType,NumOfCPUs,PhysMemory from [SBO-COMMON].[dbo].SEWHW");
                    using (IDataReader reader = queryResult.Reader)
                    {
                        while (reader.Read())
                        {
                            HardwareInfo hInfo = new HardwareInfo();
                            hInfo.ComputerName        = (string)reader["MachineNam"];
                            hInfo.OperationSystem     = (string)reader["OsType"];
                            hInfo.OsVersion           = (string)reader["OsVersion"];
                            hInfo.HardwareType        = (string)reader["VendorIden"];
                            hInfo.CpuType             = (string)reader["CpuType"];
                            // NumOfCPUs and PhysMemory are unboxed as int, so a NULL or a non-int
                            // column type throws. That stops the loop, and the rows read so far
                            // are kept.
                            hInfo.CpuNumber           = (int)reader["NumOfCPUs"];
                            hInfo.Memory              = Convert.ToDecimal((int)reader["PhysMemory"]);

                            // Rows from the table are marked as non-server, which separates them
                            // from the first entry.
                            hInfo.IsServer       = false;

                            hInfoList.Add(hInfo);
                        }
                    }
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch(Exception ex)
            {
                // Failures other than a broken connection are logged, and the partly filled list
                // is still returned.
                logger.Error("Failed to get hardware information list from SBO-COMMON.", ex);
            }

            return hInfoList;
        }

        /// <summary>
        /// Get device or hardware information entity from DB master table.
        /// </summary>
        /// <returns>The hardware information entity.</returns>
        /// <exception cref="RemoteException">General SAP Business One Service Exception</exception>
        public static HardwareInfo GetServerHardwareInfo()
        {
            logger.Debug("Get hardware information");

            HardwareInfo hInfo = new HardwareInfo();

            try
            {
                using (DataAccesser dataAccesser = new SqlDataAccesser())
                {
                    // GetServerName opens its own connection, and its fallback to the local
                    // machine name applies here too.
                    string serverName = GetServerName();
                    hInfo.ComputerName        = serverName;
                    hInfo.IsServer       = true;

                    //operation system information
                    QueryDataResult queryResult = dataAccesser.ExecuteQueryScript(@"exec [master].[dbo].xp_msver WindowsVersion");
                    using (IDataReader reader = queryResult.Reader)
                    {
                        if (reader.Read())
                        {
                            // Each xp_msver call returns one row for the named property. Column 3
                            // holds its text value, which is read for the OS version.
                            hInfo.OsVersion           = (string)reader[3];
                        }
                        else
                        {
                            logger.Warning("Cannot find hardware and operation system information");
                        }
                    }

                    //CPU type and hardware type
                    queryResult = dataAccesser.ExecuteQueryScript(@"exec [master].[dbo].xp_msver ProcessorType");
                    using (IDataReader reader = queryResult.Reader)
                    {
                        if (reader.Read())
                        {
                            // For ProcessorType, column 2 is read as the CPU type and column 3 as
                            // the hardware type.
                            hInfo.CpuType = reader[2].ToString();
                            hInfo.HardwareType = reader[3].ToString();
                        }
                        else
                        {
                            logger.Warning("Cannot find hardware and CPU type information");
                        }
                    }

                    //CPU number
                    queryResult = dataAccesser.ExecuteQueryScript(@"exec [master].[dbo].xp_msver ProcessorCount");
                    using (IDataReader reader = queryResult.Reader)
                    {
                        if (reader.Read())
                        {
                            // For ProcessorCount, the CPU number comes from column 2, the numeric
                            // value.
                            hInfo.CpuNumber = Convert.ToInt32(reader[2]);
                        }
                        else
                        {
                            logger.Warning("Cannot find hardware and operation system information");
                        }
                    }

                    //memory
                    queryResult = dataAccesser.ExecuteQueryScript(@"exec [master].[dbo].xp_msver PhysicalMemory");
                    using (IDataReader reader = queryResult.Reader)
                    {
                        if (reader.Read())
                        {
                            // For PhysicalMemory, column 2 is converted through int before
                            // becoming a decimal. It is stored as xp_msver reports it, without any
                            // unit conversion.
                            hInfo.Memory = (decimal) Convert.ToInt32(reader[2]);
                        }
                        else
                        {
                            logger.Warning("Cannot find hardware and operation system information");
                        }
                    }

                    // Fields whose query returned no row keep their defaults; each missing part is
                    // only logged.
                    return hInfo;
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch(Exception ex)
            {
                logger.Error("Failed to get hardware and operation system information", ex);
            }

            // Reached only after a general failure; GetHardwareInfoList adds this null to its
            // list.
            return null;
        }

        /// <summary>
        /// Get Database version.
        /// </summary>
        /// <returns>database version, like 9.00.3042.00.</returns>
        /// <exception cref="RemoteException">General SAP Business One Service Exception</exception>
        public static string GetDbVersion()
        {
            logger.Debug("Get database version");

            try
            {
                using (DataAccesser dataAccesser = new SqlDataAccesser())
                {
                    // xp_msver ProductVersion is read from column 3, its text value, for example
                    // 9.00.3042.00.
                    QueryDataResult queryResult = dataAccesser.ExecuteQueryScript(@"exec [master].[dbo].xp_msver ProductVersion");
                    using (IDataReader reader = queryResult.Reader)
                    {
                        string dbVersion = string.Empty;
                        if (reader.Read())
                        {
                            dbVersion = (string)reader[3];
                        }
                        else
                        {
                            logger.Warning("Cannot find database version.");
                            dbVersion = System.Environment.MachineName.ToString();
                        }

                        logger.Debug("Database version=" + dbVersion);

                        return dbVersion;
                    }
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                logger.Error("Failed to get database version", ex);
            }

            // Null means a general failure, which GetDbShortVersion treats as an unknown version.
            return null;
        }

        /// <summary>
        /// Get Database short version, like 2005, 2008.
        /// </summary>
        /// <returns>database short version.</returns>
        public static string GetDbShortVersion()
        {
            // Maps the major part of GetDbVersion by prefix: 9. gives 2005 and 10. gives 2008.
            string longVersion = GetDbVersion();
            if (longVersion != null)
            {
                if (longVersion.StartsWith("9."))
                {
                    return "2005";
                }

                if (longVersion.StartsWith("10."))
                {
                    return "2008";
                }
            }

            // Null, failed or other versions all give an empty string.
            return "";
        }

        /// <summary>
        /// Get the edition of database
        /// If it is not DB Express, returns false.
        /// </summary>
        /// <returns>is Express</returns>
        /// <exception cref="RemoteException">General SAP Business One Service Exception</exception>
        public static bool IsExpressEdition()
        {
            logger.Debug("Get database server edition");

            try
            {
                using (DataAccesser da = new SqlDataAccesser())
                {
                    DataResult queryResult = null;

                    // SERVERPROPERTY('EngineEdition') returns a single integer code for the engine
                    // edition.
                    queryResult = da.ExecuteQueryScript("SELECT  SERVERPROPERTY ('EngineEdition')");
                    IDataReader reader = (queryResult as QueryDataResult).Reader;

                    bool isExpress = false;

                    if (reader.Read())
                    {
                        // Only the code 4 is treated as the Express edition. A value that is not
                        // an integer makes int.Parse throw, and the general catch returns false.
                        if (int.Parse(reader[0].ToString()) == 4)
                        {
                            isExpress = true;
                        }
                    }
                    else
                    {
                        logger.Error("No DB Edition available through SP.");
                    }

                    reader.Close();

                    return isExpress;
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                logger.Error("Failed to get database edition", ex);
            }

            // A general failure reads as not Express, so callers cannot tell a failed query from a
            // non-Express server.
            return false;
        }

        /// <summary>
        /// Get database release information: DB type, DB version and DB edition.
        /// </summary>
        /// <returns>database release information</returns>
        /// <exception cref="RemoteException">General SAP Business One Service Exception</exception>
        public static DbReleaseInfo GetDbRealeaseInfo()
        {
            logger.Debug("Get database release information");

            DbReleaseInfo dbInfo = new DbReleaseInfo();

            try
            {
                using (DataAccesser dataAccesser = new SqlDataAccesser())
                {
                    // The three helpers each open their own connections. DbVersion may be null if
                    // its query fails, while the other two fall back to an empty string and false.
                    dbInfo.DbType = GetDatabaseType();
                    dbInfo.DbVersion = GetDbVersion();
                    dbInfo.IsExpress = IsExpressEdition();

                    QueryDataResult queryResult = dataAccesser.ExecuteQueryScript(string.Format(@"select name, filename, size from  master.dbo.sysaltfiles where fileid = '2' and name = '{0}'",
                        "SBO-COMMON_log"));
                    using (IDataReader reader = queryResult.Reader)
                    {
                        if (!reader.Read())
                        {
                            logger.Warning("Cannot find hardware and operation system information");
                        }

                        return dbInfo;
                    }
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                logger.Error("failed to get database release information", ex);
            }

            // Null is returned only after a general failure. A broken connection in any of the
            // helpers is rethrown as RemoteException.
            return null;
        }

        /// <summary>
        /// Get recovery model of DB.
        /// </summary>
        /// <param name="dbName">DB name</param>
        /// <returns>recovery model</returns>
        /// <exception cref="RemoteException">General SAP Business One Service Exception</exception>
        public static string GetDbRecoveryModel(string dbName)
        {
            logger.Debug("Get the recovery model, DB=" + dbName);

            // SIMPLE is the result only when sp_helpdb succeeds but returns no row; a failure
            // returns null instead.
            string recoveryMode = "SIMPLE";

            try
            {
                using (DataAccesser dataAccesser = new SqlDataAccesser())
                {
                    // sp_helpdb is called with the escaped name as a quoted literal. Its first
                    // result set holds one summary row for that database.
                    QueryDataResult queryResult = dataAccesser.ExecuteQueryScript(string.Format(@"exec [master].[dbo].sp_helpdb '{0}'",
                        EscapeSqlLiteral(dbName)));
                    using (IDataReader reader = queryResult.Reader)
                    {
                        if (reader.Read())
                        {
                            // Column 5 of that row holds a comma-separated status text that
                            // includes a Recovery= entry.
                            recoveryMode = reader[5].ToString();

                            // The text after Recovery= is cut out and then everything from ,
                            // Version onward is removed. For example, Status=ONLINE,
                            // Recovery=FULL, Version=611 gives FULL.
                            int index = recoveryMode.IndexOf("Recovery=");
                            index += "Recovery=".Length;

                            if (index >= 0)
                            {
                                recoveryMode = recoveryMode.Substring(index);
                            }

                            index = recoveryMode.IndexOf(", Version");
                            if (index >= 0)
                            {
                                recoveryMode = recoveryMode.Remove(index);
                            }
                        }
                        else
                        {
                            logger.Warning("Cannot find recovery model");
                        }

                        // The value returned is whatever text lies between Recovery= and ,
                        // Version, with no check against known recovery model names.
                        return recoveryMode;
                    }
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                logger.Error("Failed to get the recovery model, DB=" + dbName, ex);
            }

            // Null is returned only after a general failure, which is logged.
            return null;
        }

        /// <summary>
        /// Get basic DB information list for Common DB and Company DB
        /// </summary>
        /// <param name="DbName">current running company db</param>
        /// <returns>database basic information list</returns>
        public static DbBasicInfoList GetDbBasicInfo4CommonAndRunningCmp(string DbName)
        {
            logger.Debug("Get basic information for Common DB and company DBs");

            DbBasicInfoList dbInfoList = new DbBasicInfoList();

            // A general failure in GetDbBasicInfo arrives as RemoteException and ends this call.
            DbBasicInfo dbInfo = GetDbBasicInfo("SBO-COMMON");
            dbInfo.Version = GetB1Version();
            dbInfoList.Add(dbInfo);

            // The company entry is added second, so callers can rely on index 0 for SBO-COMMON and
            // index 1 for the running company. Its version comes from CINF in that company, while
            // the first entry's comes from SINF.
            dbInfo = GetDbBasicInfo(DbName);
            dbInfo.Version = GetB1CompanyVersion(DbName);
            dbInfoList.Add(dbInfo);

            return dbInfoList;
        }

        /// <summary>
        /// Get basic DB information of a Common DB or Company DB.
        /// </summary>
        /// <param name="dbName">DB name</param>
        /// <returns>database basic information</returns>
        /// <exception cref="RemoteException">General SAP Business One Service Exception</exception>
        public static DbBasicInfo GetDbBasicInfo(string dbName)
        {
            logger.Debug("Get basic information of DB:" + dbName);

            DbBasicInfo dbInfo = new DbBasicInfo();

            try
            {
                using (DataAccesser dataAccesser = new SqlDataAccesser())
                {
                    QueryDataResult queryResult = null;

                    dbInfo.DbName = dbName;

                    // The name comparison is exact and case-sensitive, so only SBO-COMMON written
                    // exactly this way gets the common-database label and the log file details.
                    if (dbName.Equals("SBO-COMMON"))
                    {
                        dbInfo.CommonOrCompany = "COMMON Company";
                    }

                    // GetDbRecoveryModel opens its own connection; a null from its failure path
                    // ends up as the recovery model.
                    dbInfo.ReoveryModel = GetDbRecoveryModel(dbName);

                    // The log file is the sysfiles row with groupid 0. Its size is in 8 KB pages,
                    // so size*8/1024 gives megabytes: 1280 pages gives 10.
                    if (dbName.Equals("SBO-COMMON"))
                    {
                        //common db, size and path of log file
                        queryResult = dataAccesser.ExecuteQueryScript(@"select size*8/1024, filename from [SBO-COMMON].dbo.sysfiles where groupid = 0");
                        using (IDataReader reader = queryResult.Reader)
                        {
                            if (reader.Read())
                            {
                                // Only the first log file row is used; more log files are not
                                // summed.
                                dbInfo.LogSize = int.Parse(reader[0].ToString());
                                dbInfo.LogPath = reader[1].ToString();
                            }
                            else
                            {
                                logger.Warning("Cannot find DB log information");
                            }
                        }
                    }

                    // The same sp_helpdb call as in GetDbRecoveryModel, but here the second result
                    // set, which lists the database files, is read.
                    queryResult = dataAccesser.ExecuteQueryScript(string.Format(@"exec [master].[dbo].sp_helpdb '{0}'",
                        EscapeSqlLiteral(dbName)));
                    using (IDataReader reader = queryResult.Reader)
                    {
                        // NextResult moves past the summary result set. Only the first file row is
                        // read, and its columns 2, 4 and 6 give the path, size and growth.
                        if (reader.NextResult() && reader.Read())
                        {
                            dbInfo.DbPath = reader[2].ToString();

                            // The size text is upper-cased, its KB suffix is removed, and the
                            // value is divided by 1024 to give megabytes. For example, 10240 KB
                            // gives 10.00.
                            string dbSizeLiteral = reader[4].ToString();
                            dbSizeLiteral = dbSizeLiteral.ToUpper();
                            dbSizeLiteral = dbSizeLiteral.Replace("KB", string.Empty);
                            dbSizeLiteral = dbSizeLiteral.Trim();
                            dbInfo.DbSize = decimal.Round((Convert.ToDecimal(dbSizeLiteral)/(decimal)1024), 2);

                            // Growth is read from column 6 and handled in three forms: a KB
                            // amount, a percent, or a bare number.
                            dbSizeLiteral = reader[6].ToString();
                            dbSizeLiteral = dbSizeLiteral.ToUpper();
                            if (dbSizeLiteral.EndsWith("KB"))
                            {
                                dbSizeLiteral = dbSizeLiteral.Replace("KB", string.Empty);
                                dbSizeLiteral = dbSizeLiteral.Trim();
                                // A KB growth is turned into a percentage of the current size. For
                                // example, 1024 KB growth on a 10 MB database gives 1024 * 100 /
                                // 1024 / 10 = 10.00. A DbSize of zero makes this division throw,
                                // which the general catch turns into a RemoteException.
                                dbInfo.DbGrowthPerc = decimal.Round(((Convert.ToDecimal(dbSizeLiteral) * 100)/(decimal)1024/dbInfo.DbSize), 2);
                            }
                            else if (dbSizeLiteral.IndexOf("%") > 0)
                            {
                                // A percent form such as 10% gives 10.00. It is matched only when
                                // % appears after the first character.
                                dbSizeLiteral = dbSizeLiteral.Replace("%", "");
                                dbInfo.DbGrowthPerc = decimal.Round(Convert.ToDecimal(dbSizeLiteral), 2);
                            }
                            else
                            {
                                // Any other text is taken as a fraction and multiplied by 100. For
                                // example, 0.1 gives 10.00, and text that is not a number throws
                                // and is reported as ERR_GET_DB_FAIL.
                                dbInfo.DbGrowthPerc = decimal.Round(Convert.ToDecimal(dbSizeLiteral) * 100, 2);
                            }
                        }
                        else
                        {
                            logger.Error("Cannot find path, size and growth information in database " + dbName);
                        }
                    }

                    // If the file result set has no row, the path, size and growth keep their
                    // defaults and only an error is logged.
                    return dbInfo;
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                logger.Error("Failed to get database basic information in" + dbName, ex);
                // Any failure other than a broken connection, including a null dbName failing the
                // Equals call, is reported as ERR_GET_DB_FAIL.
                throw new RemoteException((int)SBOErrorCode.ERR_GET_DB_FAIL);
            }
        }

        /// <summary>
        /// Get database type.
        /// </summary>
        /// <returns>database type</returns>
        internal static DbServerType GetDBType()
        {
            // Reads the server type from the connection configuration instead of querying the
            // server, so it reflects what is configured.
            ConfigProvider<DbConnectionConfig> provider = new ConfigProvider<DbConnectionConfig>();
            DbConnectionConfig config = provider.GetConfig();

            return config.Type;
        }

        /// <summary>
        /// Get the create days of a DB
        /// </summary>
        /// <param name="dbName">DB name</param>
        /// <returns>create days of DB</returns>
        /// <exception cref="RemoteException">General SAP Business One Service Exception</exception>
        public static int GetDbCreateDays(string dbName)
        {
            logger.Debug("Get create days of DB:" + dbName);

            try
            {
                using (DataAccesser dataAccesser = new SqlDataAccesser())
                {
                    // DATEDIFF with day counts calendar-day boundaries from the creation date in
                    // sysdatabases to now.
                    QueryDataResult queryResult = dataAccesser.ExecuteQueryScript(string.Format(@"select DATEDIFF(day,crdate, GETDATE()) from master.dbo.sysdatabases where name = N'{0}'",
                        EscapeSqlLiteral(dbName)));
                    using (IDataReader reader = queryResult.Reader)
                    {
                        // The return value of Read is ignored. If no database matches, reading
                        // column 0 throws and the general catch returns 0.
                        reader.Read();

                        string dbCreateDays = reader[0].ToString();

                        return int.Parse(dbCreateDays);
                    }
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                logger.Error("Failed to get create days of DB:" + dbName, ex);
            }

            // Zero stands both for a database created today and for any failed lookup.
            return 0;
        }

        /// <summary>
        /// Get backup count Info of DB during the latest one month.
        /// </summary>
        /// <param name="dbName">DB Name</param>
        /// <returns>Backup count during latest month</returns>
        /// <exception cref="RemoteException">General SAP Business One Service Exception</exception>
        public static int GetDbBackupCountLatestMonth(string dbName)
        {
            logger.Debug("Get backup count for latest month of DB:" + dbName);

            try
            {
                using (DataAccesser dataAccesser = new SqlDataAccesser())
                {
                    // getdate()-30 subtracts 30 days, so the count covers backups in
                    // msdb.dbo.backupset that finished within the last 30 days up to now.
                    QueryDataResult queryResult = dataAccesser.ExecuteQueryScript(string.Format(@"select count(*) from
msdb.dbo.backupset where database_name = N'{0}' and backup_finish_date > (getdate()-30)",
                            EscapeSqlLiteral(dbName)));
                    using (IDataReader reader = queryResult.Reader)
                    {
                        reader.Read();

                        string dbBackupCountLatestMonth = reader[0].ToString();

                        // The count query always yields one row, so Read is expected to succeed. A
                        // parse failure is logged and 0 is returned.
                        return int.Parse(dbBackupCountLatestMonth);
                    }
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                logger.Error("Failed to get backup count information of DB:" + dbName, ex);
            }

            // As with GetDbCreateDays, 0 covers both no backups and a failed query.
            return 0;
        }

        /// <summary>
        /// Get backup statistic information of DB during one month.
        /// </summary>
        /// <param name="dbName">DB name</param>
        /// <returns>list of backup statistic information</returns>
        /// <exception cref="RemoteException">General SAP Business One Service Exception</exception>
        public static DbBackupInfoList GetDbBackupStatistic(string dbName)
        {
            logger.Debug("Get backup statistic information of DB:" + dbName);

            DbBackupInfoList dbBackupList = new DbBackupInfoList();

            try
            {
                using (DataAccesser dataAccesser = new SqlDataAccesser())
                {
                    // Lists backups of the named database that finished within the last 30 days,
                    // newest first.
                    QueryDataResult queryResult = dataAccesser.ExecuteQueryScript(string.Format(@"select backup_start_date, backup_finish_date, backup_size  
from  msdb.dbo.backupset 
where database_name = N'{0}'and backup_finish_date > (getdate()-30) 
order by backup_finish_date desc", EscapeSqlLiteral(dbName)));
                    using (IDataReader reader = queryResult.Reader)
                    {
                        while (reader.Read())
                        {
                            DbBackupInfo dbBackup = new DbBackupInfo();
                            dbBackup.DbName = dbName;

                            // A start or finish date that is not a DateTime, such as a NULL,
                            // leaves that field at its default instead of throwing.
                            if (reader[0] is DateTime)
                            {
                                dbBackup.StartDate = BELTARIABizUtilities.Date2String((DateTime)reader[0]);
                            }

                            if (reader[1] is DateTime)
                            {
                                dbBackup.FinishDate = BELTARIABizUtilities.Date2String((DateTime)reader[1]);
                            }

                            // backupset stores sizes in bytes, and dividing by 1024 twice gives
                            // megabytes rounded to two decimals. For example, 52428800 gives
                            // 50.00.
                            dbBackup.BackupSize = decimal.Round(Convert.ToDecimal(reader[2].ToString()) / (decimal)1024/ (decimal) 1024, 2);

                            dbBackupList.Add(dbBackup);
                        }

                        return dbBackupList;
                    }
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                logger.Error("Failed to get backup statistic information of DB:" + dbName, ex);
            }

            // Null comes only from a general failure; an empty list means no backups in the
            // period.
            return null;
        }

        /// <summary>
        /// Get default backup path.
        /// </summary>
        /// <returns>default backup path</returns>
        /// <exception cref="RemoteException">General SAP Business One Service Exception</exception>
        public static string GetDbDefaultBackupPath()
        {
            logger.Debug("Get the default backup path of DB");

            try
            {
                using (DataAccesser dataAccesser = new SqlDataAccesser())
                {
                    // The first row of master's sysfiles is taken as the master data file. Its
                    // path is used to derive the backup folder.
                    QueryDataResult queryResult = dataAccesser.ExecuteQueryScript("select filename from master.dbo.sysfiles");
                    using (IDataReader reader = queryResult.Reader)
                    {
                        // This path is used only when sysfiles returns no row.
                        string backupPath = @"C:\Program Files\Microsoft SQL Server\MSSQL\BACKUP\";

                        if (reader.Read())
                        {
                            backupPath = reader[0].ToString();
                        }

                        // The replacement is exact and case-sensitive. For example,
                        // D:\SQL\MSSQL\DATA\master.mdf becomes D:\SQL\MSSQL\BACKUP\, while a path
                        // in another form is passed on unchanged.
                        backupPath = backupPath.Replace(@"\DATA\master.mdf", @"\BACKUP\");

                        // The derived path is checked on the database server itself through
                        // xp_fileexist, not on the machine running this service.
                        if (IsPathVaildOnDBServer(backupPath))
                        {
                            logger.Debug("The default back up path: " + backupPath);
                            return backupPath;
                        }

                        // C:\ is returned when the derived folder does not pass that check.
                        return @"C:\";
                    }
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                logger.Error("Failed to get the default backup path of DB:" + ex.Message);
                // A general failure, including a RemoteException from the path check, also gives
                // C:\, so this method throws only for a broken connection.
                return @"C:\";
            }
        }

        /// <summary>
        /// Get the business setting information by company DB name.
        /// </summary>
        /// <param name="dbName">company DB name</param>
        /// <returns>company business setting information.</returns>
        public static BusiSettingInfo GetBusinessSettings(string dbName)
        {
            // The three lookups run in this order, each on its own connection. The CINF part can
            // come back null, but an error in OACP or OADM propagates and no partial result is
            // returned.
            BusiSettingInfo settingInfo = new BusiSettingInfo();
            settingInfo.BsCINF = GetBusiSettingFromCINF(dbName);
            settingInfo.BsOACP = GetBusiSettingFromOACP(dbName);
            settingInfo.BsOADM = GetBusiSettingFromOADM(dbName);
            return settingInfo;
        }

        /// <summary>
        /// Get the business setting information from table CINF.
        /// </summary>
        /// <param name="dbName">company DB name</param>
        /// <returns>company business setting information from CINF.</returns>
        public static BusiSettingFromCINF GetBusiSettingFromCINF(string dbName)
        {
            logger.Debug("Get the business setting from CINF, DB=" + dbName);

            BusiSettingFromCINF settingInfo = new BusiSettingFromCINF();

            try
            {
                using (DataAccesser dataAccesser = new SqlDataAccesser(dbName))
                {
                    QueryDataResult queryResult = dataAccesser.ExecuteQueryScript(string.Format(@"SELECT 
CompnyName,
EnbSgmnAct,
RelStkNoPr,
BlockZeroQ,
EnblExpns,
RateBase
FROM CINF"));
                    using (IDataReader reader = queryResult.Reader)
                    {
                        if (reader.Read())
                        {
                            // DbName is set only when a row was found, so an empty CINF gives an
                            // object whose DbName is unset.
                            settingInfo.DbName = dbName;
                            settingInfo.CompnayName = reader[0].ToString();
                            // Each flag column counts as true only for Y in either case; any other
                            // value, including an empty one, is false.
                            settingInfo.UseSegAcct = reader[1].ToString().ToUpper().Equals("Y");
                            settingInfo.RelStkNoPr = reader[2].ToString().ToUpper().Equals("Y");
                            settingInfo.BlockZeroQ = reader[3].ToString().ToUpper().Equals("Y");
                            settingInfo.EnblExpns = reader[4].ToString().ToUpper().Equals("Y");
                            // The rate base defaults to Document Date, and only the code P changes
                            // it to Posting Date.
                            settingInfo.RateBase = "Document Date";
                            string rateBase = reader[5].ToString().ToUpper();
                            if (rateBase.Equals("P"))
                            {
                                settingInfo.RateBase = "Posting Date";
                            }
                        }
                        else
                        {
                            logger.Error("No business setting retrieved from DB " + dbName);
                        }

                        return settingInfo;
                    }
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                logger.Error("Failed to get the business setting from CINF, DB=" + dbName, ex);
            }

            // Null comes only from a general failure, unlike the OADM and OACP readers, which
            // rethrow.
            return null;
        }

        /// <summary>
        /// Get the business setting information from table OADM.
        /// </summary>
        /// <param name="dbName">company DB name</param>
        /// <returns>company business setting information from OADM.</returns>
        public static BusiSettingFromOADM GetBusiSettingFromOADM(string dbName)
        {
            logger.Debug("Get the business setting from OADM, DB=" + dbName);

            BusiSettingFromOADM settingInfo = new BusiSettingFromOADM();

            try
            {
                using (DataAccesser dataAccesser = new SqlDataAccesser(dbName))
                {
                    QueryDataResult queryResult = dataAccesser.ExecuteQueryScript(string.Format(@"SELECT CompType, MainCurncy, SysCurrncy, Country, InvntSystm, PriceSys, CostPrcLst,
GrossBySal, RoundMthd, SumDec, PriceDec, RateDec, QtyDec, PercentDec, MeasureDec,
DecSep, SHandleWT, SDfltWT, NINum, ExpireDate, CrtfcateNO, PHandleWT, PDfltWT
FROM OADM"));
                    using (IDataReader reader = queryResult.Reader)
                    {
                        if (reader.Read())
                        {
                            settingInfo.CompType = reader[0].ToString();
                            settingInfo.MainCurncy = reader[1].ToString();
                            settingInfo.SysCurrncy = reader[2].ToString();
                            settingInfo.Country = reader[3].ToString();
                            // The inventory system defaults to Standard. M gives Moving Average
                            // and F gives FIFO, in either case.
                            settingInfo.InvntSystm = "Standard";
                            string inventSystem = reader[4].ToString().ToUpper();
                            if (inventSystem.Equals("M"))
                            {
                                settingInfo.InvntSystm = "Moving Average";
                            }
                            else if (inventSystem.Equals("F"))
                            {
                                settingInfo.InvntSystm = "FIFO";
                            }
                            settingInfo.PriceSys = reader[5].ToString().ToUpper().Equals("Y");
                            settingInfo.CostPrcLst = reader[6].ToString();
                            settingInfo.GrossBySal = reader[7].ToString().ToUpper().Equals("Y");

                            // Only Y gives By Currency; every other value, including an empty one,
                            // gives By Document.
                            settingInfo.RoundMthd = "By Currency";
                            string roundMethod = reader[8].ToString().ToUpper();
                            if (!roundMethod.Equals("Y"))
                            {
                                settingInfo.RoundMthd = "By Document";
                            }

                            // Decimal-place settings and the remaining columns are copied as text
                            // by position. Positions 9 to 22 must stay in the order of the SELECT
                            // list.
                            settingInfo.SumDec = reader[9].ToString();
                            settingInfo.PriceDec = reader[10].ToString();
                            settingInfo.RateDec = reader[11].ToString();
                            settingInfo.QtyDec = reader[12].ToString();
                            settingInfo.PercentDec = reader[13].ToString();
                            settingInfo.MeasureDec = reader[14].ToString();
                            settingInfo.DecSep = reader[15].ToString();
                            settingInfo.SHandleWT = reader[16].ToString().ToUpper().Equals("Y");
                            settingInfo.SDfltWT = reader[17].ToString();
                            settingInfo.NiNum = reader[18].ToString();
                            settingInfo.ExpireDate = reader[19].ToString();
                            settingInfo.CrtfcateNO = reader[20].ToString();
                            settingInfo.PHandleWT = reader[21].ToString().ToUpper().Equals("Y");
                            settingInfo.PDfltWT = reader[22].ToString();
                        }
                        else
                        {
                            logger.Warning("Cannot find business setting from OADM. DB = " + dbName);
                        }

                        return settingInfo;
                    }
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                logger.Error("Failed to business setting from OADM, DB=" + dbName, ex);
                // The bare throw rethrows the original exception with its stack trace, so callers
                // see the real cause instead of a RemoteException.
                throw;
            }
        }

        /// <summary>
        /// Get the business setting information from table OACP.
        /// </summary>
        /// <param name="dbName">company DB name</param>
        /// <returns>company business setting information from OACP.</returns>
        public static BusiSettingFromOACP GetBusiSettingFromOACP(string dbName)
        {
            logger.Debug("Get the business setting from OACP, DB=" + dbName);

            BusiSettingFromOACP settingInfo = new BusiSettingFromOACP();

            try
            {
                using (DataAccesser dataAccesser = new SqlDataAccesser(dbName))
                {
                    // Sorting by F_RefDate descending makes the single row read below the one with
                    // the latest reference date.
                    QueryDataResult queryResult = dataAccesser.ExecuteQueryScript(string.Format(@"SELECT DpmSalAct, DfltIncom, forgnIncm, eCIncome, SaleVatOff, DfltExpn, 
ForgnExpn,ECExepnses, DpmPurAct, ExpVarAct, PurcVatOff, ComissAct 
FROM OACP
ORDER BY F_RefDate DESC"));
                    using (IDataReader reader = queryResult.Reader)
                    {
                        if (reader.Read())
                        {
                            settingInfo.DpmSalAct = reader[0].ToString();
                            settingInfo.DfltIncom = reader[1].ToString();
                            settingInfo.ForgnIncm = reader[2].ToString();
                            settingInfo.ECIncome = reader[3].ToString();
                            settingInfo.SaleVatOff = reader[4].ToString();
                            settingInfo.DfltExpn = reader[5].ToString();
                            settingInfo.ForgnExpn = reader[6].ToString();
                            settingInfo.ECExepnses = reader[7].ToString();
                            settingInfo.DpmPurAct = reader[8].ToString();
                            settingInfo.ExpVarAct = reader[9].ToString();
                            settingInfo.PurcVatOff = reader[10].ToString();
                            settingInfo.ComissAct = reader[11].ToString();
                        }
                        else
                        {
                            logger.Warning("Cannot find business setting from OACP. DB = " + dbName);
                        }

                        return settingInfo;
                    }
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                logger.Error("Failed to get the business setting from OACP, DB=" + dbName, ex);
                // Like the OADM reader, a general failure is logged and the original exception is
                // rethrown unchanged.
                throw;
            }
        }

        /// <summary>
        /// Get the sub folder list on SQL Server of the given folder.
        /// </summary>
        /// <param name="currentFolder">current folder</param>
        /// <returns>The sub folder list</returns>
        public static string[] GetSubFolderList(string currentFolder)
        {
            logger.Debug("Get the sub folder list from folder: " + currentFolder);

            // An empty folder lists the server's fixed drives; otherwise xp_subdirs lists the
            // folder's subdirectories. A null folder makes Length throw before the try block, so
            // that exception reaches the caller as it is.
            string sql = "exec xp_fixeddrives";
            if (currentFolder.Length > 0)
            {
                // The folder is escaped as a quoted literal, so a path with a quote still reaches
                // the procedure as one argument.
                sql = "exec xp_subdirs '" + EscapeSqlLiteral(currentFolder) + "'";
            }

            logger.Debug("Get the folder structure on SQL Server.");
            try
            {
                using (DataAccesser dataAccesser = new SqlDataAccesser("master"))
                {
                    QueryDataResult queryResult = dataAccesser.ExecuteQueryScript(sql);
                    using (IDataReader reader = queryResult.Reader)
                    {
                        System.Collections.ArrayList folderList = new System.Collections.ArrayList();
                        while (reader.Read())
                        {
                            // Which procedure ran is recognised by column count: xp_subdirs rows
                            // have a single subdirectory column, and xp_fixeddrives rows have more
                            // columns, among them drive.
                            if(reader.FieldCount == 1)
                            {
                                folderList.Add(reader["subdirectory"].ToString());
                            }
                            else
                            {
                                folderList.Add(reader["drive"].ToString());
                            }
                        }
                        string[] folderArray = (string[])folderList.ToArray(typeof(string));
                        return folderArray;
                    }
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (SqlException sex)
            {
                // SQL and data-access errors, for example a folder the server cannot read, are
                // logged at debug level only and end in a null result.
                logger.Debug("Get folder structure failed ", sex);
            }
            catch (DataAccessException dbe)
            {
                logger.Debug("Get folder structure failed ", dbe);
            }
            catch (Exception ex)
            {
                logger.Error("Get folder structure failed", ex);
                throw new RemoteException((int)SBOErrorCode.ERR_GET_FOLDER_STRUCTURE);
            }

            // Null means the listing failed with a SQL or data-access error; an empty array means
            // the folder has no entries.
            return null;
        }

        /// <summary>
        /// Validate whether the folder path is valid on the SQL Server or not
        /// </summary>
        /// <param name="path">folder path</param>
        /// <returns>true - exists, false - not exists</returns>
        public static bool IsPathVaildOnDBServer(string path)
        {
            logger.Debug("Check whether path is valid on DB server,path: " + path);

            // xp_fileexist is run on the database server with the path escaped as a quoted
            // literal.
            string sql = "exec xp_fileexist '" + EscapeSqlLiteral(path) + "'";

            logger.Debug("Validate the folder's existence on SQL Server.");
            try
            {
                using (DataAccesser dataAccesser = new SqlDataAccesser("master"))
                {
                    QueryDataResult queryResult = dataAccesser.ExecuteQueryScript(sql);
                    using (IDataReader reader = queryResult.Reader)
                    {
                        if (reader.Read())
                        {
                            // For a folder, the second column of the xp_fileexist row is checked
                            // for 1. The file check below reads the first column instead.
                            if (reader[1].ToString() == "1")
                            {
                                return true;
                            }

                            return false;
                        }
                    }
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                logger.Error("Validate folder existence failed", ex);
                throw new RemoteException((int)SBOErrorCode.ERR_VALIDATE_FOLDER_EXIST);
            }

            // Reached only when xp_fileexist returns no row.
            return false;
        }

        /// <summary>
        /// Validate whether the filename is valid on the SQL Server or not
        /// </summary>
        /// <param name="fileName">file name</param>
        /// <returns>true - exists, false - not exists</returns>
        public static bool FileExistsOnDBServer(string fileName)
        {
            logger.Debug("Check whether path is valid on DB server,path: " + fileName);

            string sql = string.Format("exec xp_fileexist '{0}' ", EscapeSqlLiteral(fileName));

            logger.Debug("Validate the file's existence on SQL Server.");
            try
            {
                using (DataAccesser dataAccesser = new SqlDataAccesser("master"))
                {
                    QueryDataResult queryResult = dataAccesser.ExecuteQueryScript(sql);
                    using (IDataReader reader = queryResult.Reader)
                    {
                        if (reader.Read())
                        {
                            // The first column of the xp_fileexist row decides, so a folder path
                            // does not count as an existing file here.
                            if (reader[0].ToString() == "1")
                            {
                                return true;
                            }

                            return false;
                        }
                    }
                }
            }
            catch (InvalidConnectionException icex)
            {
                logger.Error("DB connection for [" + icex.DbName + "] is broken", icex);
                throw new RemoteException((int)SBOErrorCode.ERR_DBCONNECTION_BROKE, icex.DbName);
            }
            catch (Exception ex)
            {
                logger.Error("Validate file existence failed", ex);
                throw new RemoteException((int)SBOErrorCode.ERR_VALIDATE_FOLDER_EXIST);
            }

            // Reached only when xp_fileexist returns no row.
            return false;
        }

        /// <summary>
        /// Get the sub folder list of the given folder on the service server.
        /// </summary>
        /// <param name="currentFolder">current folder</param>
        /// <returns>The sub folder list</returns>
        public static string[] GetSubFoldersOnServer(string currentFolder)
        {
            logger.Debug("Get the sub folder list from folder: " + currentFolder);

            // An empty folder lists the logical drives of the machine running this service, not
            // those of the database server.
            if(currentFolder.Length == 0)
            {
                string[] drives = null;
                try
                {
                    drives = Directory.GetLogicalDrives();
                }
                catch (Exception ex)
                {
                    logger.Error("Get folder structure on Service server failed", ex);
                    throw new RemoteException((int)SBOErrorCode.ERR_GET_FOLDER_STRUCTURE);
                }

                // the format is "c:\";
                for(int i=0; i<drives.Length; i++)
                {
                    // The last two characters of each drive string are removed. For example, C:\
                    // becomes C, so callers get bare drive letters.
                    drives[i] = drives[i].Remove(drives[i].Length - 2);
                }

                return drives;
            }

            string[] subFolders = null;
            try
            {
                // GetDirectories returns full paths, and each is cut down to its last segment
                // below.
                subFolders = Directory.GetDirectories(currentFolder);

                for(int i=0; i < subFolders.Length; i++)
                {
                    string subFolder = subFolders[i];
                    if(subFolder.EndsWith(@"\"))
                    {
                        subFolder = subFolder.Remove(subFolder.Length-1);
                    }
                    // For C:\Data\Logs the text after the last backslash is kept, giving Logs. A
                    // trailing backslash is dropped first so the name is not cut to an empty
                    // string.
                    int ix = subFolder.LastIndexOf(@"\");
                    if (ix > -1)
                    {
                        subFolder = subFolder.Remove(0, ix + 1);
                    }

                    subFolders[i] = subFolder;
                }
            }
            catch (UnauthorizedAccessException)
            {
                logger.Debug("Access sub folders denied.");
                // Access-denied and not-ready drives return null instead of throwing, so callers
                // can keep browsing other folders.
                return null;
            }
            catch (IOException)
            {
                logger.Debug("Some drive is not ready. IOException is caught.");
                return null;
            }
            catch (Exception ex)
            {
                logger.Error("Get folder structure on Service server failed", ex);
                throw new RemoteException((int)SBOErrorCode.ERR_GET_FOLDER_STRUCTURE);
            }

            return subFolders;
        }

        /// <summary>
        /// Validate whether the folder path is valid or not.
        /// </summary>
        /// <param name="folder">folder path</param>
        /// <returns>true - exists, false - not exists</returns>
        public static bool ValidateFolder(string folder)
        {
            try
            {
                // A folder counts as valid only if it exists and a new file can be created in it
                // and then removed.
                DirectoryInfo di = new DirectoryInfo(folder);
                if (!di.Exists)
                {
                    return false;
                }

                // The test file name is combined with FullName, so for "C:\Temp" the file is
                // created inside Temp. A write probe proves write access only where the file is
                // actually created.
                string testFile = Path.Combine(di.FullName, Guid.NewGuid().ToString() + DateTime.Now.ToString("yyyyMMddHHmmss.txt"));

                // FileMode.CreateNew throws if a file with that name already exists. The GUID and
                // timestamp in the name make that unlikely, and any exception makes the method
                // return false.
                FileStream fs = new FileStream(testFile, FileMode.CreateNew);
                fs.Close();
                FileInfo fileInfo = new FileInfo(testFile);
                if(fileInfo.Exists)
                {
                    // The probe file is deleted again so the check leaves nothing behind. A
                    // failure to delete it also makes the method return false.
                    fileInfo.Delete();
                }

                return true;
            }
            catch (Exception ex)
            {
                logger.Error("Validate folder permission failed", ex);
            }

            return false;
        }

        /// <summary>
        /// Get the files under the given folder on the service server.
        /// </summary>
        /// <param name="currentFolder">current folder</param>
        /// <returns>The files list</returns>
        public static string[] GetFolderFilesOnServer(string currentFolder)
        {
            logger.Debug("Get file list from folder: " + currentFolder);

            // Null or empty input returns null straight away, the same result as a denied or
            // unreadable folder below.
            if (currentFolder == null || currentFolder.Length == 0)
            {
                return null;
            }

            string[] folderFiles = null;
            try
            {
                folderFiles = Directory.GetFiles(currentFolder);

                for (int i = 0; i < folderFiles.Length; i++)
                {
                    string fileName = folderFiles[i];

                    // Only the file name after the last backslash is kept. For example,
                    // C:\Backups\db.bak gives db.bak.
                    int ix = fileName.LastIndexOf(@"\");
                    if (ix > -1)
                    {
                        fileName = fileName.Remove(0, ix + 1);
                    }

                    folderFiles[i] = fileName;
                }
            }
            catch (UnauthorizedAccessException)
            {
                logger.Debug("Access sub folders denied.");
                return null;
            }
            catch (IOException)
            {
                logger.Debug("Some drive is not ready. IOException is caught.");
                return null;
            }
            catch (Exception ex)
            {
                logger.Error("Get folder files on Service server failed", ex);
                throw new RemoteException((int)SBOErrorCode.ERR_GET_FOLDER_FILES);
            }

            return folderFiles;
        }

        /// <summary>
        /// Validate whether the folder path is valid on the service server or not
        /// </summary>
        /// <param name="strPath">folder path</param>
        /// <returns>true - exists, false - not exists</returns>
        public static bool IsPathVaildOnServer(string strPath)
        {
            try
            {
                // The check runs on the machine hosting this service. Any exception is reported as
                // ERR_VALIDATE_FOLDER_EXIST instead of being returned as false.
                return Directory.Exists(strPath);
            }
            catch (Exception ex)
            {
                logger.Error("validate folder's existence on Service server failed", ex);
                throw new RemoteException((int)SBOErrorCode.ERR_VALIDATE_FOLDER_EXIST);
            }
        }

        /// <summary>
        /// Get Report Adjustment information
        /// </summary>
        /// <returns>report Adjustment info</returns>
        internal static ReportAdjustmentInfo GetReportAdjustmentInfo()
        {
            // Returns a new object with default values on every call; no database or file is read.
            return new ReportAdjustmentInfo();
        }
    }
}
