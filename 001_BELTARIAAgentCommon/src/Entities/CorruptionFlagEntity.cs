/*
 * Persistent record, mapped to the [CorruptionFlag] table, that ties a company by ID to a healing
 * task GUID, with issue and last-fixing times and a failure flag. Each setter passes the field
 * name and value to the DBEntity UpdateProperty helper. Equals, GetHashCode and Clone read and
 * write the private fields directly. Equality and hashing both rest on the healing task GUID, so
 * two flags that compare equal always share a hash code.
 */
using System;
using System.Data;

using BELTARIA.Agent.Common.Entities.ORMapping;

namespace BELTARIA.Agent.Common.Entities
{
    /// <summary>
    /// table column flag
    /// </summary>
    [Serializable]
    [EntityMapping("[CorruptionFlag]")]
    public class CorruptionFlagEntity : DBEntity, ICloneable
    {
        #region properties

        [PropertyMapping("[CompanyID]", DbType.Int32)]
        public int CompanyID
        {
            get { return this.companyID; }
            set
            {
                UpdateProperty("companyID", value);
            }
        }

        [PropertyMapping("[HealingTaskGUID]", DbType.String)]
        public string HealingTaskGUID
        {
            get { return this.healingTaskGUID; }
            set
            {
                UpdateProperty("healingTaskGUID", value);
            }
        }

        [PropertyMapping("[IssueDateTime]", DbType.DateTime)]
        public DateTime IssueDateTime
        {
            get { return this.issueDateTime; }
            set
            {
                UpdateProperty("issueDateTime", value);
            }
        }

        /// <summary>
        /// The property is a bool but is stored in an Int32 column. MapHelper writes true as 1 and
        /// false as 0, and reads back only 1 as true.
        /// </summary>
        [PropertyMapping("[FixingFailedFlag]", DbType.Int32)]
        public bool FixingFailedFlag
        {
            get { return this.fixingFailedFlag; }
            set
            {
                UpdateProperty("fixingFailedFlag", value);
            }
        }

        [PropertyMapping("[LastFixingDateTime]", DbType.DateTime)]
        public DateTime LastFixingDateTime
        {
            get { return this.lastFixingDateTime; }
            set
            {
                UpdateProperty("lastFixingDateTime", value);
            }
        }

        #endregion

        #region override methods
        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            if (obj == this) return true;

            CorruptionFlagEntity cf = obj as CorruptionFlagEntity;
            if (cf == null) return false;

            // CompanyID and LastFixingDateTime play no part in equality, so flags for different
            // companies with the same GUID, issue time and failure state compare equal.
            return this.healingTaskGUID == cf.healingTaskGUID
                && this.issueDateTime == cf.issueDateTime
                && this.fixingFailedFlag == cf.fixingFailedFlag;
        }

   
        public override int GetHashCode()
        {
            // A null GUID hashes to 0. The field starts as an empty string, so null appears only
            // when a caller assigns it.
            if (this.healingTaskGUID == null) return 0;

            return this.healingTaskGUID.GetHashCode();
        }

        /// <summary>
        /// Copies only the GUID, the issue time and the failure flag, by direct field assignment
        /// that bypasses UpdateProperty. The clone's CompanyID stays 0 and its LastFixingDateTime
        /// is the clone's own construction time.
        /// </summary>
        public object Clone()
        {
             CorruptionFlagEntity result = new CorruptionFlagEntity();
             result.healingTaskGUID = this.healingTaskGUID;
             result.issueDateTime = this.issueDateTime;
             result.fixingFailedFlag = this.fixingFailedFlag;
             return result;
        }

        #endregion

        #region fields
        private int companyID;
        private bool fixingFailedFlag;
        private string healingTaskGUID = string.Empty;
        /// <summary>
        /// Both timestamps default to the local time at construction, so an unset flag never
        /// carries DateTime.MinValue.
        /// </summary>
        private DateTime issueDateTime = DateTime.Now;
        private DateTime lastFixingDateTime = DateTime.Now;
        #endregion
    }
}
