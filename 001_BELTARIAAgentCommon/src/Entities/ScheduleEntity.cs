/*
 * Describes when a task runs; the attributes on its properties map it to the Schedule table, and
 * it converts to and from an XML Schedule element. Load fills the instance from such an element
 * and ToXML writes one. ToXML includes RecurrenceUnit only for hourly schedules and Days only for
 * weekly or monthly ones, so a schedule loaded from that XML keeps its defaults for the omitted
 * fields. Equals compares schedules field by field, and Copy builds a new instance from another.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Xml;
using System.IO;

using BELTARIA.Agent.Common.Entities.ORMapping;
using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Common.Entities
{
    /// <summary>
    /// Schedule
    /// </summary>
    [Serializable]
    [EntityMapping("[Schedule]")]
    public class ScheduleEntity : DBEntity
    {
        /// <summary>
        /// The defaults give a wide active range around construction time, from ten years back to a
        /// hundred years ahead, taken from the local clock.
        /// </summary>
        private DateTime rangeStart = DateTime.Now.AddYears(-10);
        private DateTime rangeEnd = DateTime.Now.AddYears(100);
        private int recurrenceUnit = 1;
        private List<int> days = new List<int>();
        private DateTime startTime = DateTime.Now;
        // must has
        private int taskID;

        // must has
        private RecurrenceType recurrenceType;

        [Unique]
        [PropertyMapping("[TaskID]", DbType.Int32)]
        public int TaskID
        {
            get { return taskID; }
            set { UpdateProperty<int>("taskID", value); }
        }

        [PropertyMapping("[RecurrenceType]", DbType.Int32)]
        public RecurrenceType RecurrenceType
        {
            get { return recurrenceType; }
            set { UpdateProperty<RecurrenceType>("recurrenceType", value); }
        }

        [PropertyMapping("[RangeStart]", DbType.DateTime)]
        public DateTime RangeStart
        {
            get { return rangeStart; }
            set { UpdateProperty<DateTime>("rangeStart", value); }
        }

        [PropertyMapping("[RangeEnd]", DbType.DateTime)]
        public DateTime RangeEnd
        {
            get { return rangeEnd; }
            set { UpdateProperty<DateTime>("rangeEnd", value); }
        }

        [PropertyMapping("[RecurrenceUnit]", DbType.Int32)]
        public int RecurrenceUnit
        {
            get { return recurrenceUnit; }
            set { UpdateProperty<int>("recurrenceUnit", value); }
        }

        [PropertyMapping("[Days]", DbType.String)]
        public List<int> Days
        {
            get { return days; }
            set { UpdateProperty<int>("days", value); }
        }

        [PropertyMapping("[StartTime]", DbType.DateTime)]
        public DateTime StartTime
        {
            get { return startTime; }
            set { UpdateProperty<DateTime>("startTime", value); }
        }

        public string ToShortString()
        {
            string shortString = string.Format("Start time: {0}. Recurrence Type: {1}", startTime.ToString("yy-MM-dd HH:mm:ss"), recurrenceType);
            return shortString;
        }


        /// <summary>
        /// Days are compared in order, so the same days listed in a different order count as
        /// unequal; TaskID is not part of the comparison.
        /// </summary>
        public bool Equals(ScheduleEntity other)
        {
            if (other == null) return false;

            if (Days.Count != other.Days.Count) return false;

            for (int i = 0; i < Days.Count; i++)
            {
                if (Days[i] != other.Days[i]) return false;
            }

            return RangeStart == other.RangeStart && RangeEnd == other.RangeEnd
                && StartTime == other.StartTime && RecurrenceType == other.RecurrenceType
                && RecurrenceUnit == other.RecurrenceUnit;
        }

        /// <summary>
        /// Copies the schedule fields through the setters; TaskID is left at its default. Days is
        /// replaced only when the source has entries; otherwise the new instance keeps its own
        /// empty list, so the copy never shares the source's list.
        /// </summary>
        public static ScheduleEntity Copy(ScheduleEntity other)
        {
            ScheduleEntity schedule = new ScheduleEntity();
            schedule.RangeStart = other.RangeStart;
            schedule.RangeEnd = other.RangeEnd;
            schedule.StartTime = other.StartTime;
            schedule.RecurrenceType = other.RecurrenceType;
            schedule.RecurrenceUnit = other.RecurrenceUnit;

            if (other.Days.Count > 0)
            {
                schedule.Days = new List<int>();
                foreach (int day in other.Days)
                {
                    schedule.Days.Add(day);
                }
            }

            return schedule;
        }
        #region Serialization and Deserialization
        /// <summary>
        /// Each attribute and child element is optional, and a missing node leaves the current
        /// value. Days found under Days/Day are appended to the existing list, so loading into an
        /// instance that already has days adds to them.
        /// </summary>
        public override DBEntity Load(XmlNode xmlNode)
        {
            if (xmlNode == null) { return null; }

            XmlNode taskNode = null;

            taskNode = xmlNode.SelectSingleNode("./@RangeStart");
            if (taskNode != null) { RangeStart = DateUtility.ToUtcTime(taskNode.InnerText.Trim()); }

            taskNode = xmlNode.SelectSingleNode("./@RangeEnd");
            if (taskNode != null) { RangeEnd = DateUtility.ToUtcTime(taskNode.InnerText.Trim()); }

            // The attribute name RccurType must match the one ToXML writes; the enum name is
            // parsed ignoring case, and an unknown name throws.
            taskNode = xmlNode.SelectSingleNode("./@RccurType");
            if (taskNode != null) { RecurrenceType = (RecurrenceType)Enum.Parse(typeof(RecurrenceType), taskNode.InnerText.Trim(), true); }

            taskNode = xmlNode.SelectSingleNode("StartTime");
            if (taskNode != null) { StartTime = DateUtility.ToUtcTime(taskNode.InnerText.Trim()); }

            taskNode = xmlNode.SelectSingleNode("RecurrenceUnit");
            if (taskNode != null) { RecurrenceUnit = int.Parse(taskNode.InnerText.Trim()); }

            XmlNodeList dayNodes = xmlNode.SelectNodes("Days/Day");
            foreach (XmlNode dayNode in dayNodes)
            {
                Days.Add(int.Parse(dayNode.InnerText));
            }

            return this;
        }

        /// <summary>
        /// Builds the element in memory with XmlTextWriter and returns the StringWriter's buffer;
        /// closing the writer flushes it before the buffer is read.
        /// </summary>
        public override StringBuilder ToXML()
        {
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(stringWriter);

            writer.WriteStartElement("Schedule");
            writer.WriteAttributeString("RangeStart", DateUtility.ToUniversalString(RangeStart));
            writer.WriteAttributeString("RangeEnd", DateUtility.ToUniversalString(RangeEnd));
            writer.WriteAttributeString("RccurType", RecurrenceType.ToString());

            writer.WriteElementString("StartTime", DateUtility.ToUniversalString(StartTime));
            // RecurrenceUnit is written only for hourly schedules; for other types, Load leaves
            // the default of 1 in place.
            if (RecurrenceType == RecurrenceType.Hourly)
            {
                writer.WriteElementString("RecurrenceUnit", RecurrenceUnit.ToString());
            }

            if (RecurrenceType == RecurrenceType.Weekly || RecurrenceType == RecurrenceType.Monthly)
            {
                writer.WriteStartElement("Days");
                foreach (int day in Days)
                {
                    writer.WriteElementString("Day", day.ToString());
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.Close();
            stringWriter.Close();

            return stringWriter.GetStringBuilder();
        }
        #endregion
    }
}
