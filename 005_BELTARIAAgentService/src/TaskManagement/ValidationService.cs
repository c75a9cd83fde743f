/*
 * Checks a task's validity block against the running system and stops the task with a
 * RemoteException carrying SystemValidationFailed and the task name, after logging a warning. The
 * agent version constant, the fixed MSSQL database type and, only when a bound is set, the version
 * reported by the B1 server are checked in that order. ValidateCompanyVersion applies the same
 * range test to a company version that the caller supplies. All bounds are inclusive.
 */
using System;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Service.Business.B1ServerProxy;

namespace BELTARIA.Agent.Service.TaskManagement
{
    /// <summary>
    /// Checks a task's validity (its version ranges and database types) against this system.
    /// An empty bound leaves that side of a range open.
    /// </summary>
    public class ValidationService
    {
        private static ILogger logger = LogManager.Logger;
        private static ValidationService instance = new ValidationService();

        public static ValidationService Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Throws RemoteException when the agent's version, the SAP Business One version or the
        /// database type is outside the task's validity.
        /// </summary>
        public void ValidateSystem(TaskEntity task)
        {
            ValidityEntity validity = task.Validity;
            // A task without a validity block passes every check.
            if (validity == null)
            {
                return;
            }
            if (!ValidateVersion(validity.EWAVersionFrom, validity.EWAVersionTo, Const.AGENT_VERSION))
            {
                logger.Warning(string.Format("Task [{0}] is not valid for agent version {1}", task.Name, Const.AGENT_VERSION));
                throw new RemoteException((int)ReturnCode.SystemValidationFailed, task.Name);
            }
            // An empty DbTypeList accepts any database; otherwise it must contain the enum name
            // "MSSQL".
            if (validity.DbTypeList.Count > 0 && !validity.DbTypeList.Contains(DbServerType.MSSQL.ToString()))
            {
                logger.Warning(string.Format("Task [{0}] is not valid for database type {1}", task.Name, DbServerType.MSSQL));
                throw new RemoteException((int)ReturnCode.SystemValidationFailed, task.Name);
            }
            // The B1 server is queried only when at least one B1 bound is set, so tasks without B1
            // bounds never make that call.
            if (!string.IsNullOrEmpty(validity.B1VersionFrom) || !string.IsNullOrEmpty(validity.B1VersionTo))
            {
                string b1Version = B1ServerProxy.GetB1Version();
                if (!ValidateVersion(validity.B1VersionFrom, validity.B1VersionTo, b1Version))
                {
                    logger.Warning(string.Format("Task [{0}] is not valid for SAP Business One version {1}", task.Name, b1Version));
                    throw new RemoteException((int)ReturnCode.SystemValidationFailed, task.Name);
                }
            }
        }

        /// <summary>
        /// from &lt;= current &lt;= to, comparing the versions as numbers when they are numbers
        /// </summary>
        public bool ValidateVersion(string from, string to, string current)
        {
            // An unknown current version passes only an unbounded range: from "9.0" with current
            // "" gives false.
            if (string.IsNullOrEmpty(current))
            {
                return string.IsNullOrEmpty(from) && string.IsNullOrEmpty(to);
            }
            return (string.IsNullOrEmpty(from) || CompareVersion(from, current) <= 0)
                && (string.IsNullOrEmpty(to) || CompareVersion(current, to) <= 0);
        }

        public bool ValidateCompanyVersion(TaskEntity task, string companyVersion)
        {
            if (task.Validity == null)
            {
                return true;
            }
            return ValidateVersion(task.Validity.CompanyVersionFrom, task.Validity.CompanyVersionTo, companyVersion);
        }

        private static int CompareVersion(string a, string b)
        {
            decimal x, y;
            // Both sides must parse as decimals (in the current culture) to compare as numbers, so
            // "9.10" equals "9.1" and sorts below "9.2". Otherwise the trimmed texts are compared
            // ordinally, ignoring case: "10.0 PL1" sorts below "9.3 PL2" because '1' precedes '9'.
            if (decimal.TryParse(a.Trim(), out x) && decimal.TryParse(b.Trim(), out y))
            {
                return x.CompareTo(y);
            }
            return string.Compare(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
