using System;
using System.Collections.Generic;
using System.Data;

using BELTARIA.Agent.Common.Entities.ORMapping;
using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Common.Entities
{
    /// <summary>
    /// Store company entity information.
    /// </summary>
    [Serializable]
    [EntityMapping("[Company]")]
    public class CompanyEntity : DBEntity, ICloneable
    {
        #region Properties

        /// <summary>
        /// TRUE - monitored
        /// FALSE - maintenance mode
        /// </summary>
        [PropertyMapping("[Enabled]", DbType.Int32)]
        public bool Enabled
        {
            // Stored in an Int32 column. The mapper writes true as 1 and false as 0, and reads
            // only 1 back as true.
            get { return this.enabled; }
            set
            {
                UpdateProperty("enabled", value);
            }
        }

        /// <summary>
        /// The display name of this company.
        /// </summary>
        [PropertyMapping("[CompanyName]", DbType.String)]
        public string Name
        {
            get { return this.name; }
            set
            {
                UpdateProperty("name", value);
            }
        }

        /// <summary>
        /// Database name of this company.
        /// </summary>
        [Unique()]
        [PropertyMapping("[DbName]", DbType.String)]
        public string DbName
        {
            // DbName carries the Unique attribute and is the only field GetHashCode uses. Changing
            // it while the entity is in a hash set or is a dictionary key loses the entry.
            get { return this.dbName; }
            set
            {
                UpdateProperty("dbName", value);
            }
        }

        /// <summary>
        /// The database version string of this company.
        /// </summary>
        [PropertyMapping("[Version]", DbType.String)]
        public string Version
        {
            get { return this.version; }
            set
            {
                UpdateProperty("version", value);
            }
        }

        /// <summary>
        /// The path to backup database file.
        /// </summary>
        [PropertyMapping("[BackupPath]", DbType.String)]
        public string BackupPath
        {
            get { return this.backupPath; }
            set
            {
                UpdateProperty("backupPath", value);
            }
        }

        /// <summary>
        /// The valve value for determine wehther or not a differential backup is triggered.
        /// This value is the count number of differential backup not a second.
        /// </summary>
        [PropertyMapping("[DifferentialBackupCount]", DbType.Int32)]
        public int DifferentialBackupCount
        {
            get { return this.differentialBackupCount; }
            set
            {
                UpdateProperty("differentialBackupCount", value);
            }
        }

        /// <summary>
        /// Repesents if this company database's status is valid, compatibility result of check database version.
        /// </summary>
        [NonPersist()]
        public Boolean IsValid
        {
            // This is not persisted and is set directly rather than through UpdateProperty.
            get { return this.isValid; }
            set
            {
                this.isValid = value;
            }
        }

        /// <summary>
        /// The company's rating value.
        /// </summary>
        [ChildEntity()]
        public RatingValue Rating
        {
            get { return this.rating; }
            set
            {
                UpdateProperty("rating", value);
            }
        }

        /// <summary>
        /// The fixing tasks of this company's database.
        /// </summary>
        [ChildEntity()]
        public List<CorruptionFlagEntity> CorruptionFlags
        {
            // A new instance never returns null here; the list starts empty.
            get { return this.corruptionFlags; }
            set
            {
                UpdateProperty<CorruptionFlagEntity>("corruptionFlags", value);
            }
        }

        /// <summary>
        /// Company system status.
        /// </summary>
        [ChildEntity()]
        public ResultEntity LastSystemStatusReport
        {
            get { return this.lastSystemStatusReport; }
            set
            {
                UpdateProperty("lastSystemStatusReport", value);
            }
        }

        #endregion

        #region member variables


        /// <summary>
        /// Defaults to true, so a company counts as valid until something sets it to false.
        /// </summary>
        private bool isValid = true;

        /// <summary>
        /// TRUE - monitored
        /// FALSE - maintenance mode
        /// </summary>
        private bool enabled;

        private string name;
        private string dbName;
        private string version;
        private string backupPath;
        private int differentialBackupCount;
        private RatingValue rating;
        private List<CorruptionFlagEntity> corruptionFlags = new List<CorruptionFlagEntity>();

        /// <summary>
        /// The system report.
        /// </summary>
        private ResultEntity lastSystemStatusReport;
        #endregion

        #region override methods
        /// <summary>
        /// Equality covers enabled, name, dbName, version and backupPath. The backup count, rating,
        /// corruption flags, report and IsValid are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) 
                return false;

            if (obj == this) 
                return true;

            CompanyEntity c = obj as CompanyEntity;
            if (c == null) return false;

            return this.enabled == c.enabled
                && this.name == c.name
                && this.dbName == c.dbName
                && this.version == c.version
                && this.backupPath == c.backupPath;
        }

        /// <summary>
        /// Equal entities share dbName, so hashing dbName alone stays consistent with Equals. A
        /// null dbName hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            if (this.dbName == null) return 0;

            return this.dbName.GetHashCode();
        }

        /// <summary>
        /// Copies only the fields Equals compares, so the clone equals the source. Rating,
        /// corruption flags, report and backup count keep their defaults, and IsValid is true.
        /// </summary>
        public object Clone()
        {
            CompanyEntity result = new CompanyEntity();
            result.enabled = this.enabled;
            result.name = this.name;
            result.dbName = this.dbName;
            result.version = this.version;
            result.backupPath = this.backupPath;
            return result;
        }

        #endregion

    }
}
