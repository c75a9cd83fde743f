/*
 * Checks SQL Server settings entered during setup by opening an OLE DB connection with the
 * SQLOLEDB provider and SQL authentication. Each method replaces null arguments with empty
 * strings, cuts them at their first NUL and builds the connection string by concatenation. It then
 * runs one check, closes the connection if it is still open, and returns 0 for pass or -1 for
 * fail.
 */
using System;
using System.Data.OleDb;
using System.Runtime.InteropServices;

namespace BELTARIA.Agent.Service.Setup
{
    [ComVisible(true)]
    public class DBChecker
    {
	/// <summary>
	/// Returns -1 only when the connection opens and the server version string lacks the prefix
	/// required for the tag. MSSQL needs 08.00 and MSSQL2005 needs 09.00, so MSSQL2005 against a
	/// server reporting 10.50 fails. Other tags always pass, and a null tag returns -1 before
	/// connecting.
	/// </summary>
	public int ValidateDBVersion(string strDBVer, 
	    string strDBServer, string strDBUser, string strDBPwd)
	{
	    if (strDBVer == null)
	    {
		return -1;
	    }
	    if (strDBVer.IndexOf("\0") > -1)
	    {
		strDBVer = strDBVer.Substring(0, strDBVer.IndexOf("\0"));
	    }

	    if (strDBServer == null)
	    {
		strDBServer = "";
	    }
	    if (strDBServer.IndexOf("\0") > -1)
	    {
		strDBServer = strDBServer.Substring(0, strDBServer.IndexOf("\0"));
	    }

	    if (strDBUser == null)
	    {
		strDBUser = "";
	    }
	    if (strDBUser.IndexOf("\0") > -1)
	    {
		strDBUser = strDBUser.Substring(0, strDBUser.IndexOf("\0"));
	    }

	    if (strDBPwd == null)
	    {
		strDBPwd = "";
	    }
	    if (strDBPwd.IndexOf("\0") > -1)
	    {
		strDBPwd = strDBPwd.Substring(0, strDBPwd.IndexOf("\0"));
	    }

	    int nRet = 0;
	    OleDbConnection cnn = new OleDbConnection();
	    cnn.ConnectionString = "Provider=SQLOLEDB;Data Source=" +
		strDBServer + ";Initial Catalog=master; " +
		"User ID=" + strDBUser + "; Password=" + strDBPwd +
		"; Application Name=BELTARIA;Connect Timeout=30";
	    try
	    {
		cnn.Open();

		if (strDBVer == "MSSQL" && !cnn.ServerVersion.StartsWith("08.00"))
		{
		    nRet = -1;
		}
		    
		if (strDBVer == "MSSQL2005" && !cnn.ServerVersion.StartsWith("09.00"))
		{
		    nRet = -1;
		}
	    }
	    catch (System.Exception)
	    {
		// A connection or query failure is reported as 0, so an unreachable server does not fail
		// this check.
		nRet = 0;
	    }

	    if (cnn.State == System.Data.ConnectionState.Open)
	    {
		cnn.Close();
	    }

	    return nRet;
	}

        /// <summary>
        /// Passes only if the login can open the given catalog and a trivial select returns the
        /// text A. The catalog argument is used as given, without null handling or NUL truncation.
        /// </summary>
        public int ValidateDBConnection(string strDBServer, string strDBUser, string strDBPwd, string strDBCatelog)
        {
	    
	    if (strDBServer == null)
	    {
		strDBServer = "";
	    }
	    if (strDBServer.IndexOf("\0") > -1)
	    {
		strDBServer = strDBServer.Substring(0, strDBServer.IndexOf("\0"));
	    }

	    if (strDBUser == null)
	    {
		strDBUser = "";
	    }
	    if (strDBUser.IndexOf("\0") > -1)
	    {
		strDBUser = strDBUser.Substring(0, strDBUser.IndexOf("\0"));
	    }

	    if (strDBPwd == null)
	    {
		strDBPwd = "";
	    }
	    if (strDBPwd.IndexOf("\0") > -1)
	    {
		strDBPwd = strDBPwd.Substring(0, strDBPwd.IndexOf("\0"));
	    }

	    int nRet = 0;
	    OleDbConnection cnn = new OleDbConnection();
	    cnn.ConnectionString = "Provider=SQLOLEDB;Data Source=" +
		strDBServer + ";Initial Catalog=" + strDBCatelog + "; User ID=" + strDBUser + "; Password=" + strDBPwd + 
		"; Application Name=BELTARIA;Connect Timeout=30";
                try 
                { 
                    cnn.Open();
                    
                    // Try execute sql to verify server connection.
                    strDBUser = strDBUser.Trim();
                    OleDbCommand cmd = new OleDbCommand("select 'A'", cnn);
                    
                    object objResult = cmd.ExecuteScalar();
                    // A null result would throw here and be caught, so it also yields -1.
                    if (objResult.ToString() != "A")
                    {
                        nRet = -1;
                    }
                }
                catch (System.Exception) 
		{ 
		    nRet = -1; 
		}

        

	    if (cnn.State == System.Data.ConnectionState.Open)
	    {
		cnn.Close();
	    }
	    
	    return nRet;
        }

        /// <summary>
        /// Passes only if the login's row in dbo.syslogins has a nonzero sysadmin value, queried
        /// while connected to master.
        /// </summary>
        public int ValidateDBUser(string strDBServer, string strDBUser, string strDBPwd)
        {
	    
	    if (strDBServer == null)
	    {
		strDBServer = "";
	    }
	    if (strDBServer.IndexOf("\0") > -1)
	    {
		strDBServer = strDBServer.Substring(0, strDBServer.IndexOf("\0"));
	    }

	    if (strDBUser == null)
	    {
		strDBUser = "";
	    }
	    if (strDBUser.IndexOf("\0") > -1)
	    {
		strDBUser = strDBUser.Substring(0, strDBUser.IndexOf("\0"));
	    }

	    if (strDBPwd == null)
	    {
		strDBPwd = "";
	    }
	    if (strDBPwd.IndexOf("\0") > -1)
	    {
		strDBPwd = strDBPwd.Substring(0, strDBPwd.IndexOf("\0"));
	    }

	    int nRet = 0;
	    OleDbConnection cnn = new OleDbConnection();
	    cnn.ConnectionString = "Provider=SQLOLEDB;Data Source=" +
		strDBServer + ";Initial Catalog=master; User ID=" + strDBUser + "; Password=" + strDBPwd + 
		"; Application Name=BELTARIA;Connect Timeout=30";

                try 
                { 
                    cnn.Open();

                    // Try execute sql to verify db user permission.
                    strDBUser = strDBUser.Trim();
                    OleDbCommand cmd = new OleDbCommand("select sysadmin from dbo.syslogins where name=?", cnn);
                    // OLE DB binds parameters by position to the ? marker, so the @name label only
                    // names the value. The trimmed user name is matched here, while the connection
                    // used the untrimmed one.
                    cmd.Parameters.AddWithValue("@name", strDBUser);

                    object objResult = cmd.ExecuteScalar();
                    // No matching login gives a null result and a NullReferenceException, and a
                    // non-integer value fails int.Parse; both fall into the catch and return -1.
                    int res = int.Parse(objResult.ToString());
                    if (res == 0)
                    {
                        nRet = -1;
                    }
                }
                catch (System.Exception) 
		{ 
		    nRet = -1; 
		}

	    if (cnn.State == System.Data.ConnectionState.Open)
	    {
		cnn.Close();
	    }
	    
	    return nRet;
        }
	
    }
}
