/*
 * Maps one audit log record onto the AuditLog table through the ORM attributes: each property
 * names its column and database type, and enum-valued properties are stored as Int32. Setters hand
 * the backing field's name and the new value to UpdateProperty from DBEntity instead of assigning
 * the field themselves, so the field names passed there must match the declarations below.
 */
using System;
using BELTARIA.Agent.Common.Entities.ORMapping;
using System.Data;


namespace BELTARIA.Agent.Common.Entities
{
    /// <summary>
    /// The audit log history entity.
    /// </summary>
    [Serializable]
    [EntityMapping("[AuditLog]")]
    public class AuditLogEntity : DBEntity
    {

        private AuditType auditType;
        private string userID;
        private string memo;
        /// <summary>
        /// Start and end times default to the moment the entity is constructed, so an unset EndTime
        /// is close to StartTime rather than DateTime.MinValue.
        /// </summary>
        private DateTime startTime = DateTime.Now;
        private DateTime endTime = DateTime.Now;
        private string action;
        private string source;
        /// <summary>
        /// A new entry counts as coming from a task unless SourceType is set.
        /// </summary>
        private SourceType sourceType = SourceType.Task;
        /// <summary>
        /// Held as an object although its column, ResultID, is typed Int32; the property also
        /// carries a ChildEntity attribute with ChildEntityOperation.SaveKey.
        /// </summary>
        private ResultEntity result;

        #region Properties

        /// <summary>
        /// the audit type.
        /// </summary>
        [PropertyMapping("[AuditType]", DbType.Int32)]
        public AuditType Type
        {
            get { return auditType; }
            // The enum is written to an Int32 column, so renumbering AuditType members changes the
            // meaning of rows already stored.
            set { UpdateProperty<AuditType>("auditType", value); }
        }

        /// <summary>
        /// the user name.
        /// </summary>
        [PropertyMapping("[UserID]", DbType.String)]
        public string UserID
        {
            get { return userID; }
            set { UpdateProperty<string>("userID", value); }
        }

        /// <summary>
        /// the detail info.
        /// </summary>
        [PropertyMapping("[Memo]", DbType.String)]
        public string Memo
        {
            get { return memo; }
            set { UpdateProperty<string>("memo", value); }
        }

        /// <summary>
        /// the start time.
        /// </summary>
        [PropertyMapping("[StartTime]", DbType.DateTime)]
        public DateTime StartTime
        {
            get { return startTime; }
            set { UpdateProperty<DateTime>("startTime", value); }
        }

        /// <summary>
        /// the end time.
        /// </summary>
        [PropertyMapping("[EndTime]", DbType.DateTime)]
        public DateTime EndTime
        {
            get { return endTime; }
            set { UpdateProperty<DateTime>("endTime", value); }
        }

        /// <summary>
        /// the action desc.
        /// </summary>
        [PropertyMapping("[Action]", DbType.String)]
        public string Action
        {
            get { return action; }
            set { UpdateProperty<string>("action", value); }
        }

        /// <summary>
        /// the log source.
        /// </summary>
        [PropertyMapping("[Source]", DbType.String)]
        public string Source
        {
            get { return source; }
            set { UpdateProperty<string>("source", value); }
        }

        /// <summary>
        /// the source type.
        /// </summary>
        [PropertyMapping("[SourceType]", DbType.Int32)]
        public SourceType SourceType
        {
            get { return sourceType; }
            set { UpdateProperty<SourceType>("sourceType", value); }
        }

        /// <summary>
        /// the result data.
        /// </summary>
        [ChildEntity(ChildEntityOperation.SaveKey)]
        [PropertyMapping("[ResultID]", DbType.Int32)]
        public ResultEntity Result
        {
            get { return result; }
            set
            {
                // Unlike the other setters, this one assigns the field itself before also passing
                // the value to UpdateProperty.
                result = value;
                UpdateProperty<ResultEntity>("result", value);
            }
        }

        #endregion

    }
}
