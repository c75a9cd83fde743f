/*
 * Holds process-wide values in static fields with no locking, so every caller shares and can
 * overwrite the same user id and database type. The user id starts at 42 and the database type
 * starts null, each with a getter and setter. The install number, B1 version and company version
 * getters return null, and SetInstallNum does nothing.
 */
using System.Data.SqlClient;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.DataAccessing;
using BELTARIA.Agent.Service.Business.Session;
using BELTARIA.Agent.Service.Properties;

namespace BELTARIA.Agent.Service.Business.Utilities
{
    internal static class BELTARIAGlobalContext
    {
        private static int iUserID = 42;
        /// <summary>
        /// Null until SetDBType is called, so GetDBType callers must handle null.
        /// </summary>
        private static string strDBType = null;
        #region user id

        public static int GetUserID()
        {
            return iUserID;
        }

        public static void SetUserID(int iID)
        {
            iUserID = iID;
        }
        #endregion

        #region db type

        public static string GetDBType()
        {
            return strDBType;
        }

        public static void SetDBType(string strType)
        {
            strDBType = strType;
        }
        #endregion

        #region install num

        public static string GetInstallNum()
        {
            return null;
        }

        public static  void SetInstallNum()
        {
        }
        #endregion

        #region SBO version

        public static string GetB1VersionFrom()
        {
            return null;
        }

        public static string GetB1VersionTo()
        {
            return null;
        }
        #endregion

        #region company version
        public static string GetCompanyVerFrom()
        {
            return null;
        }

        public static string GetCompanyVerTo()
        {
            return null;
        }
        #endregion
    }
}
