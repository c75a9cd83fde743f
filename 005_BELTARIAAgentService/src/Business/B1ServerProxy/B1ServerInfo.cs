/*
 * Builds the XML fragments of a system status report from plain data holders for hardware, disk
 * space, the database release, database settings, backups, business settings and a fixed table of
 * report adjustments. Each item class turns its properties into a run of Column elements through
 * ToXml, with no wrapper of its own. Each list or container class wraps those columns in Row
 * elements numbered from 0 and then in one Result element. That Result's Status is always
 * Successful, and its Rating attribute is RatingString.Convert of the container's own Rating.
 * Callers fill the objects through their setters and call ToXml on the container, which builds the
 * whole text on each call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using BELTARIA.Agent.Common;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Service.Business.B1ServerProxy
{
    #region HardwareInfo element


    #region Hardware information
    /// <summary>
    /// Hardware facts for one machine. The constructor defaults to one CPU, zero memory and
    /// "Windows", so an object that is never filled still produces a complete set of columns.
    /// </summary>
    public class HardwareInfo
    {
        /// <summary>
        /// isServer is not assigned here, so it keeps the bool default false and an unfilled object
        /// writes the word Client in its Server/Client column.
        /// </summary>
        public HardwareInfo()
        {
            computerName = String.Empty;
            cpuNumber = 1;
            cpuType = String.Empty;
            hardwareType = String.Empty;
            memory = 0;
            operationSystem = "Windows";
            osVersion = String.Empty;
        }
        /// <summary>
        /// HardwareInfo.ToXml never reads this Rating. Only the Rating of the HardwareInfoList that
        /// holds the entry reaches the Result element.
        /// </summary>
        private RatingValue rating = RatingValue.Excellent;
        public RatingValue Rating
        {
            get
            {
                return rating;
            }
            set
            {
                rating = value;
            }
        }

        private String computerName;

        public String ComputerName
        {
            get { return computerName; }
            set { computerName = value; }
        }

        private bool isServer;

        public bool IsServer
        {
            get { return isServer; }
            set { isServer = value; }
        }

        private String operationSystem;

        public String OperationSystem
        {
            get { return operationSystem; }
            set { operationSystem = value; }
        }

        private String osVersion;

        public String OsVersion
        {
            get { return osVersion; }
            set { osVersion = value; }
        }

        private String hardwareType;

        public String HardwareType
        {
            get { return hardwareType; }
            set { hardwareType = value; }
        }

        private String cpuType;

        public String CpuType
        {
            get { return cpuType; }
            set { cpuType = value; }
        }

        private int cpuNumber;

        public int CpuNumber
        {
            get { return cpuNumber; }
            set { cpuNumber = value; }
        }

        /// <summary>
        /// Memory is written with decimal's own text form, which keeps the scale it was given. For
        /// example, 2048.00m is written as 2048.00, while 2048m is written as 2048.
        /// </summary>
        private decimal memory;

        public decimal Memory
        {
            get { return memory; }
            set { memory = value; }
        }
        #region Const
        /// <summary>
        /// {0} is the column name and {1} the value. Every column is typed nvarchar, even those
        /// that hold numbers or flags. The verbatim string starts with a line break, so each column
        /// begins on a new line.
        /// </summary>
        const string xmlItemTemplateString = @"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";
        #endregion
        /// <summary>
        /// Builds one Column element per property, always in this fixed order: Machine Name,
        /// Server/Client, Operation System, OS Version, Hardware Type, CPU Type, Number of CPUs,
        /// Memory [MB]. Each step appends a fresh template and then formats it, so the {0} and {1}
        /// placeholders filled are those of the template just appended.
        /// </summary>
        public string ToXml()
        {
            string xmlBody = xmlItemTemplateString;
            // Text properties such as the machine name pass through Utility.ConvertXmlEntity
            // before insertion. The numeric and flag columns further down are inserted directly.
            xmlBody = string.Format(xmlBody, "Machine Name", Utility.ConvertXmlEntity(ComputerName));
            xmlBody += xmlItemTemplateString;
            // IsServer is written as the word "Server" or "Client", never as True or False.
            xmlBody = string.Format(xmlBody, "Server/Client", IsServer == true ? "Server" : "Client");
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Operation System", Utility.ConvertXmlEntity(OperationSystem));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "OS Version", Utility.ConvertXmlEntity(OsVersion));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Hardware Type", Utility.ConvertXmlEntity(HardwareType));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "CPU Type", Utility.ConvertXmlEntity(CpuType));
            xmlBody += xmlItemTemplateString;
            // Numeric values are formatted with the current culture, so Memory 2048.5 may be
            // written as "2048,5" on a machine that uses a comma decimal separator.
            xmlBody = string.Format(xmlBody, "Number of CPUs", CpuNumber);
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Memory [MB]", Memory);
            // The result is eight Column elements with no enclosing element.
            // HardwareInfoList.ToXml places it inside a Row.
            return xmlBody;
        }
    }
    #endregion
    #region Hardware list
    /// <summary>
    /// Collects HardwareInfo entries and writes them as one Result whose rows follow insertion
    /// order.
    /// </summary>
    public class HardwareInfoList
    {
        /// <summary>
        /// The entries are kept in insertion order, and ToXml reads them by index to number the
        /// rows.
        /// </summary>
        public List<HardwareInfo> hardwareInfoList;

        public HardwareInfoList()
        {
            hardwareInfoList = new List<HardwareInfo>();
        }
        /// <summary>
        /// This list-level Rating is the one written to the Result element. It is set on its own,
        /// apart from the Ratings of the entries.
        /// </summary>
        private RatingValue rating = RatingValue.Excellent;
        public RatingValue Rating
        {
            get
            {
                return rating;
            }
            set
            {
                rating = value;
            }
        }
        /// <summary>
        /// A null entry is logged as a warning and dropped, so the list never holds null and ToXml
        /// never calls ToXml on null.
        /// </summary>
        public void Add(HardwareInfo hardwareInfo)
        {
            if (hardwareInfo == null)
            {
                LogManager.Logger.Warning("Null object passed in HardwareInfoList.Add(). Ignore the HardwareInfo.");
                return;
            }
            this.hardwareInfoList.Add(hardwareInfo);
        }
        const string stepXmlTemplate = @"
<Step Name=""{0}"" Group=""{1}"" Type=""{2}"" Url=""{3}"" BeginTime=""{4}"" EndTime=""{5}"">    
	{6}
</Step>";
        /// <summary>
        /// Result wrapper: {0} is the status text, {1} the rating text and {2} the concatenated
        /// rows.
        /// </summary>
        const string xmlTemplate = @"
<Result Status=""{0}"" Rating=""{1}"" Type=""Data"">    
	{2}
</Result>";
        /// <summary>
        /// {0} is the zero-based row index and {1} the columns of that row.
        /// </summary>
        const string rowTemplateInt = @"
<Row Id=""{0}"">    
	{1}
</Row>";

        /// <summary>
        /// Row Id is the zero-based position in the list, so three machines give rows 0, 1 and 2.
        /// An empty list still yields a Result element, with an empty body.
        /// </summary>
        public string ToXml()
        {
            string xmlStep = stepXmlTemplate;
            string xmlResult = xmlTemplate;
            string xmlRow = "";
            for (int i = 0; i < this.hardwareInfoList.Count; i++)
            {
                // Each pass appends a fresh row template and formats the whole accumulated string.
                // The earlier rows are already filled, so only the new row's {0} and {1} take the
                // index and the columns.
                xmlRow += rowTemplateInt;
                HardwareInfo hw = this.hardwareInfoList[i];
                // Each entry's ToXml is called without a null check. Add keeps null entries out of
                // the list.
                xmlRow = string.Format(xmlRow, i, hw.ToXml());
            }
            // Status is always "Successful". Only Rating, mapped through RatingString.Convert,
            // carries the health outcome.
            xmlResult = string.Format(xmlResult, "Successful", RatingString.Convert(this.Rating), xmlRow);
            xmlStep = string.Format(xmlStep, "Hardware Information", "Hardware Information", "", "", "", "", xmlResult);
            // Only the Result fragment is returned to the caller.
            return xmlResult;
        }
    }
    #endregion
    #region Harddisk list
    /// <summary>
    /// Disk figures for one drive. Every size starts at -1, which means "not measured" and is
    /// written out as N/A rather than as a number.
    /// </summary>
    public class DiskSpaceInfo
    {
        /// <summary>
        /// MachineName and Drive are not assigned here and stay null until a caller sets them. Only
        /// the four figures get the -1 marker for not measured.
        /// </summary>
        public DiskSpaceInfo()
        {
            totalSize = -1;
            usedSpace = -1;
            freeSpace = -1;
            freeSpacePerc = -1;
        }
        /// <summary>
        /// DiskSpaceInfo.ToXml does not read this Rating. The DiskSpaceInfoList Rating is the one
        /// that appears in the Result.
        /// </summary>
        private RatingValue rating = RatingValue.Excellent;
        public RatingValue Rating
        {
            get
            {
                return rating;
            }
            set
            {
                rating = value;
            }
        }


        private String machineName;

        public String MachineName
        {
            get { return machineName; }
            set { machineName = value; }
        }

        private String drive;

        public String Drive
        {
            get { return drive; }
            set { drive = value; }
        }

        private decimal totalSize;

        public decimal TotalSize
        {
            get { return totalSize; }
            set { totalSize = value; }
        }

        private decimal usedSpace;

        public decimal UsedSpace
        {
            get { return usedSpace; }
            set { usedSpace = value; }
        }

        private decimal freeSpace;

        public decimal FreeSpace
        {
            get { return freeSpace; }
            set { freeSpace = value; }
        }

        /// <summary>
        /// This is a percentage figure. ToXml writes it under the [%] label as given, with no
        /// scaling from a fraction.
        /// </summary>
        private decimal freeSpacePerc;

        public decimal FreeSpacePerc
        {
            get { return freeSpacePerc; }
            set { freeSpacePerc = value; }
        }
        /// <summary>
        /// -1 is the only value treated as unknown. For example, -1 becomes "N/A", 0 stays "0" and
        /// 12.5 becomes "12.5". Any other negative value is printed as a number.
        /// </summary>
        public string ConvertDecimal(decimal size)
        {
            // Decimal equality ignores scale, so a computed -1.0m or -1.00m also equals -1 here
            // and is written as N/A.
            if (size != -1)
                return size.ToString();
            return "N/A";
        }
        #region Const
        const string xmlItemTemplateString = @"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";
        #endregion
        /// <summary>
        /// Six columns are written in this order: machine name, drive, total, used, free and free
        /// percentage. The two text values go through ConvertXmlEntity. The four figures go through
        /// ConvertDecimal, so a figure left at its -1 default appears as N/A.
        /// </summary>
        public string ToXml()
        {
            string xmlBody = xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Machine Name", Utility.ConvertXmlEntity(MachineName));
            xmlBody += xmlItemTemplateString;

            xmlBody = string.Format(xmlBody, "Drive", Utility.ConvertXmlEntity(Drive));
            xmlBody += xmlItemTemplateString;

            // Sizes are labelled in GB and the percentage as a plain number. This method does no
            // unit conversion, so callers must supply values already in those units.
            xmlBody = string.Format(xmlBody, "Total size [GB]", ConvertDecimal(TotalSize));
            xmlBody += xmlItemTemplateString;

            xmlBody = string.Format(xmlBody, "Used space [GB]", ConvertDecimal(UsedSpace));
            xmlBody += xmlItemTemplateString;

            xmlBody = string.Format(xmlBody, "Free space [GB]", ConvertDecimal(FreeSpace));
            xmlBody += xmlItemTemplateString;

            xmlBody = string.Format(xmlBody, "Free space [%]", ConvertDecimal(FreeSpacePerc));
            return xmlBody;
        }
    }
    #endregion
    /// <summary>
    /// Collects DiskSpaceInfo entries. It follows the same row and Result layout as
    /// HardwareInfoList.
    /// </summary>
    public class DiskSpaceInfoList
    {
        /// <summary>
        /// The drives are kept in insertion order. ToXml reads them by index to set each Row Id.
        /// </summary>
        public List<DiskSpaceInfo> diskSpaceInfoList;
        public DiskSpaceInfoList()
        {
            diskSpaceInfoList = new List<DiskSpaceInfo>();
        }
        /// <summary>
        /// This list-level Rating is written to the Result, apart from the Rating held by each
        /// drive entry.
        /// </summary>
        private RatingValue rating = RatingValue.Excellent;
        public RatingValue Rating
        {
            get
            {
                return rating;
            }
            set
            {
                rating = value;
            }
        }
        /// <summary>
        /// A null entry is logged and ignored.
        /// </summary>
        public void Add(DiskSpaceInfo diskSpaceInfo)
        {
            if (diskSpaceInfo == null)
            {
                LogManager.Logger.Warning("Null object passed in DiskSpaceInfoList.Add(). Ignore the DiskSpaceInfo.");
                return;
            }
            this.diskSpaceInfoList.Add(diskSpaceInfo);
        }
        const string stepXmlTemplate = @"
<Step Name=""{0}"" Group=""{1}"" Type=""{2}"" Url=""{3}"" BeginTime=""{4}"" EndTime=""{5}"">    
	{6}
</Step>";
        const string xmlTemplate = @"
<Result Status=""{0}"" Rating=""{1}"" Type=""Data"">    
	{2}
</Result>";
        const string rowTemplateInt = @"
<Row Id=""{0}"">    
	{1}
</Row>";

        /// <summary>
        /// If drive C is added before drive D, the Result holds Row 0 for C and Row 1 for D. An
        /// empty list still gives a Result with no rows.
        /// </summary>
        public string ToXml()
        {
            string xmlStep = stepXmlTemplate;
            string xmlResult = xmlTemplate;
            string xmlRow = "";
            // Rows are numbered from 0 in insertion order.
            for (int i = 0; i < this.diskSpaceInfoList.Count; i++)
            {
                xmlRow += rowTemplateInt;
                DiskSpaceInfo hw = this.diskSpaceInfoList[i];
                // This uses the same append-then-format step as HardwareInfoList. Each drive's
                // columns come from DiskSpaceInfo.ToXml, so any figure still at -1 shows as N/A
                // inside the row.
                xmlRow = string.Format(xmlRow, i, hw.ToXml());
            }
            xmlResult = string.Format(xmlResult, "Successful", RatingString.Convert(this.Rating), xmlRow);
            xmlStep = string.Format(xmlStep, "Disk Space", "Hardware Information", "", "", "", "", xmlResult);
            return xmlResult;
        }
    }
    #endregion
    /// <summary>
    /// Describes the database server release. Unlike the list classes, it always produces exactly
    /// one row, with Id "0".
    /// </summary>
    public class DbReleaseInfo
    {
        /// <summary>
        /// isExpress is not assigned and stays false, so the version is written without the Express
        /// marker until IsExpress is set to true.
        /// </summary>
        public DbReleaseInfo()
        {
            // DBRating is a free text value kept apart from Rating. Only Rating is written to the
            // XML.
            dbRating = "OK";
            dbType = "MSSQL";
            dbVersion = String.Empty;
            isSupported = true;
        }
        private RatingValue rating = RatingValue.Excellent;

        public RatingValue Rating
        {
            get
            {
                return rating;
            }
            set
            {
                rating = value;
            }
        }

        private string dbRating;

        public string DBRating
        {
            get { return dbRating; }
            set { dbRating = value; }
        }
        private bool isExpress;

        public bool IsExpress
        {
            get { return isExpress; }
            set { isExpress = value; }
        }

        private string dbType;

        public string DbType
        {
            get { return dbType; }
            set { dbType = value; }
        }

        private string dbVersion;

        public string DbVersion
        {
            get { return dbVersion; }
            set { dbVersion = value; }
        }

        /// <summary>
        /// IsSupported starts as true and is not read by ToXml, so it never appears in the XML
        /// written here.
        /// </summary>
        private bool isSupported;

        public bool IsSupported
        {
            get { return isSupported; }
            set { isSupported = value; }
        }

        const string stepXmlTemplate = @"
<Step Name=""{0}"" Group=""{1}"" Type=""{2}"" Url=""{3}"" BeginTime=""{4}"" EndTime=""{5}"">    
	{6}
</Step>";
        const string xmlTemplate = @"
<Result Status=""{0}"" Rating=""{1}"" Type=""Data"">    
	{2}
</Result>";
        const string rowTemplateInt = @"
<Row Id=""{0}"">    
	{1}
</Row>";
        const string xmlItemTemplateString = @"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";
        /// <summary>
        /// Unlike the item classes, this class returns a complete Result. It builds the type
        /// column, then the version column, then wraps them in one row and finally in the Result.
        /// </summary>
        public string ToXml()
        {
            string xmlStep = stepXmlTemplate;
            string xmlResult = xmlTemplate;
            string xmlRow = rowTemplateInt;
            string xmlItem = xmlItemTemplateString;
            // dbType and dbVersion are inserted as given, without passing through ConvertXmlEntity
            // as the other classes' text values do.
            xmlItem = string.Format(xmlItem, "System Database Type", this.dbType);
            // The second template is appended only after the first column is filled, so the
            // version formatting that follows fills just the new placeholders.
            xmlItem += xmlItemTemplateString;
            // The Express marker is added directly to the version with no space between them. For
            // example, "10.50" becomes "10.50[Express Edition]".
            if (IsExpress)
                xmlItem = string.Format(xmlItem, "System Database Version", this.dbVersion+"[Express Edition]");
            else
                xmlItem = string.Format(xmlItem, "System Database Version", this.dbVersion);
            // The Id is passed as the string "0", which gives the same text the list classes write
            // for their first integer index.
            xmlRow = string.Format(xmlRow, "0", xmlItem);
            // This object's own Rating is written here. This is the only place in the class where
            // Rating is read.
            xmlResult = string.Format(xmlResult, "Successful", RatingString.Convert(this.Rating), xmlRow);
            xmlStep = string.Format(xmlStep, "Database Release", "Database Information", "", "", "", "", xmlResult);
            return xmlResult;
        }
    }
    #region internal business class
    #region DbBasicInfo 
    /// <summary>
    /// Settings for one database file. The constructor defaults to "SIMPLE" recovery and zero log
    /// size, so unset values still produce every column.
    /// </summary>
    public class DbBasicInfo
    {
        /// <summary>
        /// dbPath and version are not assigned here. DbPath stays null until set, and Version is
        /// not written by ToXml at all.
        /// </summary>
        public DbBasicInfo()
        {
            commonOrCompany = "Compnay DB";
            dbName = String.Empty;
            logPath = String.Empty;
            logSize = 0;
            reoveryModel = "SIMPLE";
        }
        /// <summary>
        /// DbBasicInfo.ToXml does not write this Rating. The DbBasicInfoList Rating goes into the
        /// Result.
        /// </summary>
        private RatingValue rating = RatingValue.Excellent;
        public RatingValue Rating
        {
            get
            {
                return rating;
            }
            set
            {
                rating = value;
            }
        }

        /// <summary>
        /// Controls whether DbBasicInfoList adds an extra Message element after this database's
        /// row. Acceptable and Poor each select a different message text, and any other value adds
        /// nothing.
        /// </summary>
        private RatingValue expressMessageType = RatingValue.Excellent;
        public RatingValue ExpressMessageType
        {
            get
            {
                return expressMessageType;
            }
            set
            {
                expressMessageType = value;
            }
        }

        private String dbName;

        public String DbName
        {
            get { return dbName; }
            set { dbName = value; }
        }

        private string commonOrCompany;

        public string CommonOrCompany
        {
            get { return commonOrCompany; }
            set { commonOrCompany = value; }
        }

        private String dbPath;

        public String DbPath
        {
            get { return dbPath; }
            set { dbPath = value; }
        }

        private decimal dbSize;

        public decimal DbSize
        {
            get { return dbSize; }
            set { dbSize = value; }
        }
        /// <summary>
        /// The growth percentage is written as given under the Delta Growth [%] label, with
        /// decimal's default text form.
        /// </summary>
        private decimal dbGrowthPerc;

        public decimal DbGrowthPerc
        {
            get { return dbGrowthPerc; }
            set { dbGrowthPerc = value; }
        }

        private string reoveryModel;

        public string ReoveryModel
        {
            get { return reoveryModel; }
            set { reoveryModel = value; }
        }

        /// <summary>
        /// The stored version is only available through the getter. ToXml does not include it among
        /// the columns.
        /// </summary>
        private string version;

        public string Version
        {
            get { return version; }
            // Null or empty input is stored as "0". Any other input is trimmed, so " 9.0 " is
            // stored as "9.0". A value made only of whitespace is trimmed to an empty string, not
            // to "0".
            set
            {
                if (value != null && value.Length > 0)
                {
                    version = value.Trim();
                }
                else
                {
                    this.version = "0";
                }
            }
        }

        private String logPath;

        public String LogPath
        {
            get { return logPath; }
            set { logPath = value; }
        }

        private decimal logSize;

        public decimal LogSize
        {
            get { return logSize; }
            set { logSize = value; }
        }

        #region Const
        const string xmlItemTemplateString = @"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";
        #endregion
        /// <summary>
        /// Unlike HardwareInfo, each column here is formatted on its own fresh template and then
        /// appended. Text already inserted is therefore never passed through string.Format a second
        /// time. Eight columns are produced.
        /// </summary>
        public string ToXml()
        {
            string xmlBody = string.Format(xmlItemTemplateString, "Database Name", Utility.ConvertXmlEntity(DbName));
            xmlBody += string.Format(xmlItemTemplateString, "Common or Compnay DB", Utility.ConvertXmlEntity(CommonOrCompany));
            xmlBody += string.Format(xmlItemTemplateString, "Database Full Path", Utility.ConvertXmlEntity(DbPath));
            // Sizes are labelled in MB. DbBasicInfoList divides DbSize by 1024 for the Poor
            // message, so DbSize must be given in MB.
            xmlBody += string.Format(xmlItemTemplateString, "Database Size [MB]", DbSize);
            // Numbers are inserted directly as decimals, without ConvertXmlEntity. Only the path
            // and name text values are converted.
            xmlBody += string.Format(xmlItemTemplateString, "Delta Growth [%]", DbGrowthPerc);
            // The recovery model is written as given, without ConvertXmlEntity.
            xmlBody += string.Format(xmlItemTemplateString, "Recovery Model", ReoveryModel);
            xmlBody += string.Format(xmlItemTemplateString, "Transaction Log Path", Utility.ConvertXmlEntity(LogPath));
            xmlBody += string.Format(xmlItemTemplateString, "Transaction Log Size [MB]", LogSize);
            return xmlBody;
        }
    }
    #endregion
    #region DbBasicInfoList 
    /// <summary>
    /// Enumerable collection of DbBasicInfo. Enumeration and the indexer expose the underlying list
    /// directly, in insertion order.
    /// </summary>
    public class DbBasicInfoList : IEnumerable
    {
        /// <summary>
        /// The databases are kept in insertion order. The indexer, enumeration and ToXml all read
        /// this same list.
        /// </summary>
        public List<DbBasicInfo> dbBasicInfoList;
        public DbBasicInfoList()
        {
            dbBasicInfoList = new List<DbBasicInfo>();
        }
        /// <summary>
        /// This list-level Rating is written to the Result element, whatever Rating each database
        /// entry holds.
        /// </summary>
        private RatingValue rating = RatingValue.Excellent;
        public RatingValue Rating
        {
            get
            {
                return rating;
            }
            set
            {
                rating = value;
            }
        }
        /// <summary>
        /// An index outside 0 to Count-1 throws ArgumentOutOfRangeException from the List.
        /// </summary>
        public DbBasicInfo this[int index]
        {
            get { return dbBasicInfoList[index]; }
        }
        /// <summary>
        /// A null entry is logged and ignored.
        /// </summary>
        public void Add(DbBasicInfo dbBasicInfo)
        {
            if (dbBasicInfo == null)
            {
                LogManager.Logger.Warning("Null object passed in DbBasicInfoList.Add(). Ignore the dbBasicInfo .");
                return;
            }
            this.dbBasicInfoList.Add(dbBasicInfo);
        }

        const string stepXmlTemplate = @"
<Step Name=""{0}"" Group=""{1}"" Type=""{2}"" Url=""{3}"" BeginTime=""{4}"" EndTime=""{5}"">    
	{6}
</Step>";
        const string xmlTemplate = @"
<Result Status=""{0}"" Rating=""{1}"" Type=""Data"">    
	{2}
</Result>";
        const string rowTemplateInt = @"
<Row Id=""{0}"">    
	{1}
</Row>";
        /// <summary>
        /// Each database adds its Row and, when its ExpressMessageType asks for one, a Message
        /// right after it. For two databases where only the first is Poor, the body is Row 0, then
        /// a Message, then Row 1.
        /// </summary>
        public string ToXml()
        {
            string xmlStep = stepXmlTemplate;
            string xmlResult = xmlTemplate;
            string xmlRow = "";
            for (int i = 0; i < this.dbBasicInfoList.Count; i++)
            {
                DbBasicInfo db = this.dbBasicInfoList[i];
                // Each row is formatted on a fresh template before it is appended, so the index i
                // goes only into this row's Id.
                xmlRow += string.Format(rowTemplateInt, i, db.ToXml());
                // The Message element is appended after the closing Row tag, so it sits between
                // rows inside Result rather than inside its own row. An Acceptable message takes the
                // database name and the short server version.
                if (db.ExpressMessageType == RatingValue.Acceptable)
                {
                    xmlRow += string.Format("<Message>{0}</Message>",
                                            Utility.ConvertXmlEntity(
                                                string.Format(
                                                    BELTARIA.Agent.Service.Properties.BELTARIAAgentService.Task_EWA_Express_Acceptable_Message,
                                                    db.DbName,
                                                    B1ServerProxy.GetDbShortVersion()
                                                    )
                                                )
                                            ); ;
                }
                // A Poor message also takes the size converted from MB to GB and rounded to two
                // decimals. For example, 3584 MB gives 3.5 and 1000 MB gives 0.98. Both message
                // texts are entity-escaped because they contain the database name.
                if (db.ExpressMessageType == RatingValue.Poor)
                {
                    // decimal.Round with two places rounds a midpoint to the even digit. For
                    // example, 1029.12 MB divided by 1024 is exactly 1.005 and is written as 1.00,
                    // not 1.01.
                    xmlRow += string.Format("<Message>{0}</Message>",
                                            Utility.ConvertXmlEntity(
                                                string.Format(BELTARIA.Agent.Service.Properties.BELTARIAAgentService.Task_EWA_Express_Poor_Message,
                                                            db.DbName,
                                                            (decimal.Round((db.DbSize / 1024), 2)),
                                                            B1ServerProxy.GetDbShortVersion()
                                                    )
                                                )
                                             );
                }
            }
            // Status is always "Successful". The list Rating is written independently of the
            // per-database ExpressMessageType values.
            xmlResult = string.Format(xmlResult, "Successful", RatingString.Convert(this.Rating), xmlRow);
            xmlStep = string.Format(xmlStep, "Database Settings", "Database Information", "", "", "", "", xmlResult);
            return xmlResult;
        }

        #region IEnumerable Members

        /// <summary>
        /// The List's own enumerator is returned. If the list is changed during a foreach, the next
        /// MoveNext throws InvalidOperationException.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return dbBasicInfoList.GetEnumerator();
        }

        #endregion
    }
    #endregion
    #region DbBackupInfo ##################################
    /// <summary>
    /// One backup record. Dates are kept as strings and written out unchanged after entity
    /// conversion, so their format is whatever the caller supplied.
    /// </summary>
    public class DbBackupInfo
    {
        /// <summary>
        /// dbName is not assigned and stays null. The two dates start empty and the size starts at
        /// zero, so an unfilled record still yields all four columns.
        /// </summary>
        public DbBackupInfo()
        {
            backupSize = 0;
            startDate = String.Empty;
            finishDate = String.Empty;
        }
        private RatingValue rating = RatingValue.Excellent;
        public RatingValue Rating
        {
            get
            {
                return rating;
            }
            set
            {
                rating = value;
            }
        }
        private string dbName;

        public string DbName
        {
            get { return dbName; }
            set { dbName = value; }
        }

        private string startDate;

        public string StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }

        private string finishDate;

        public string FinishDate
        {
            get { return finishDate; }
            set { finishDate = value; }
        }

        /// <summary>
        /// The backup size is written under the MB label exactly as given. This class does no unit
        /// conversion.
        /// </summary>
        private decimal backupSize;

        public decimal BackupSize
        {
            get { return backupSize; }
            set { backupSize = value; }
        }
        #region Const
        const string xmlItemTemplateString = @"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";
        #endregion
        /// <summary>
        /// Four columns are written: the name and the two date strings after entity conversion,
        /// then the size as a plain decimal.
        /// </summary>
        public string ToXml()
        {
            string xmlBody = string.Format(xmlItemTemplateString, "Database Name", Utility.ConvertXmlEntity(DbName));
            xmlBody += string.Format(xmlItemTemplateString, "Backup Start Date", Utility.ConvertXmlEntity(StartDate));
            xmlBody += string.Format(xmlItemTemplateString, "Backup Finish Date", Utility.ConvertXmlEntity(FinishDate));
            xmlBody += string.Format(xmlItemTemplateString, "Backup Size [MB]", BackupSize);
            return xmlBody;
        }
    }
    /// <summary>
    /// Backup history for one or more databases. MergeList can combine several lists.
    /// </summary>
    public class DbBackupInfoList
    {
        /// <summary>
        /// The records are kept in insertion order. MergeList appends to this same list, so merged
        /// records follow the list's own.
        /// </summary>
        public List<DbBackupInfo> dbBackupInfoList;
        public DbBackupInfoList()
        {
            dbBackupInfoList = new List<DbBackupInfo>();
        }
        private RatingValue rating = RatingValue.Excellent;
        public RatingValue Rating
        {
            get
            {
                return rating;
            }
            set
            {
                rating = value;
            }
        }
        /// <summary>
        /// A null entry is logged and ignored.
        /// </summary>
        public void Add(DbBackupInfo dbBackupInfo)
        {
            // A null record is not stored, so ToXml can call ToXml on every entry without a check.
            if (dbBackupInfo == null)
            {
                LogManager.Logger.Warning("Null object passed in DbBackupInfoList.Add(). Ignore the dbBackupInfo.");
                return;
            }
            this.dbBackupInfoList.Add(dbBackupInfo);
        }
        /// <summary>
        /// Appends the other list's entries to this list and returns this list, so calls can be
        /// chained. The other list is left unchanged but shares the same DbBackupInfo objects.
        /// Passing null throws a NullReferenceException.
        /// </summary>
        public DbBackupInfoList MergeList(DbBackupInfoList other)
        {
            // AddRange adds the other list's entries after the existing ones. For example, a list
            // of 2 merged with a list of 3 holds 5, with the other list's entries at positions 2
            // to 4.
            this.dbBackupInfoList.AddRange(other.dbBackupInfoList);
            return this;
        }
        const string stepXmlTemplate = @"
<Step Name=""{0}"" Group=""{1}"" Type=""{2}"" Url=""{3}"" BeginTime=""{4}"" EndTime=""{5}"">    
	{6}
</Step>";
        const string xmlTemplate = @"
<Result Status=""{0}"" Rating=""{1}"" Type=""Data"">    
	{2}
</Result>";
        const string rowTemplateInt = @"
<Row Id=""{0}"">    
	{1}
</Row>";

        /// <summary>
        /// Each record becomes one row, formatted on a fresh template and appended. The Row Id is
        /// its position in the list after any merges.
        /// </summary>
        public string ToXml()
        {
            string xmlStep = DbBackupInfoList.stepXmlTemplate;
            string xmlResult = DbBackupInfoList.xmlTemplate;
            string xmlRow = "";
            // Row Ids are renumbered from 0 over the whole list, so after a merge they no longer
            // match each source list's own positions.
            for (int i = 0; i < this.dbBackupInfoList.Count; i++)
            {
                DbBackupInfo hw = this.dbBackupInfoList[i];
                xmlRow += string.Format(DbBackupInfoList.rowTemplateInt, i, hw.ToXml());
            }
            // Only this list's single Rating is written. MergeList does not copy the Rating of a
            // merged-in list, so that Rating does not reach this Result.
            xmlResult = string.Format(xmlResult,
                                      "Successful",
                                      RatingString.Convert(this.Rating),
                                      xmlRow);
            xmlStep = string.Format(xmlStep,
                                    "Company Database Backup Statistic",
                                    "Database Information",
                                    "",
                                    "",
                                    "",
                                    "",
                                    xmlResult);
            return xmlResult;
        }
        /// <summary>
        /// An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        public DbBackupInfo this[int index]
        {
            get { return dbBackupInfoList[index]; }
        }
        /// <summary>
        /// Count reports the number of records after any merges, which is also the number of rows
        /// ToXml writes.
        /// </summary>
        public int Count
        {
            get { return dbBackupInfoList.Count; }
        }
    }
    #endregion
    #region BusiSettingFromCINF ##################################

    /// <summary>
    /// Company accounting settings for one database. Each flag is written as "True" or "False", the
    /// default text of a bool.
    /// </summary>
    public class BusiSettingFromCINF
    {
        private string dbName;

        public string DbName
        {
            get { return dbName; }
            set { dbName = value; }
        }
        /// <summary>
        /// Rating is held here but never written by ToXml. Callers must place it in a Result
        /// element themselves.
        /// </summary>
        private RatingValue rating = RatingValue.Excellent;
        /// <summary>
        /// ToXml writes only columns, so the caller that builds the Result decides which Rating
        /// appears there.
        /// </summary>
        public RatingValue Rating
        {
            get
            {
                return rating;
            }
            set
            {
                rating = value;
            }
        }
        private string compnayName;

        public string CompnayName
        {
            get { return compnayName; }
            set { compnayName = value; }
        }

        private bool useSegAcct;

        public bool UseSegAcct
        {
            get { return useSegAcct; }
            set { useSegAcct = value; }
        }

        private bool relStkNoPr;

        public bool RelStkNoPr
        {
            get { return relStkNoPr; }
            set { relStkNoPr = value; }
        }

        private bool blockZeroQ;

        public bool BlockZeroQ
        {
            get { return blockZeroQ; }
            set { blockZeroQ = value; }
        }

        private bool enblExpns;

        public bool EnblExpns
        {
            get { return enblExpns; }
            set { enblExpns = value; }
        }

        private string rateBase;

        public string RateBase
        {
            get { return rateBase; }
            set { rateBase = value; }
        }
        const string xmlItemTemplateString = @"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";
        /// <summary>
        /// Columns appear in a fixed order: database name, company name, the four flags, then the
        /// exchange rate posting. Only the text values are entity-converted.
        /// </summary>
        public string ToXml()
        {
            // This builds the string in the same append-then-format way as HardwareInfo. The four
            // bool flags are handed to string.Format as objects and appear as True or False,
            // without entity conversion.
            string xmlBody = xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Database Name", Utility.ConvertXmlEntity(DbName));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Company Name", Utility.ConvertXmlEntity(CompnayName));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Use Segmentation Accounts", UseSegAcct);
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Allow Stock Release without Cost Price", RelStkNoPr);
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Block Below Negative Quantity", BlockZeroQ);
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Manage Expenses in Documents", EnblExpns);
            xmlBody += xmlItemTemplateString;
            // The exchange rate posting is a string, so it goes through ConvertXmlEntity like the
            // two names.
            xmlBody = string.Format(xmlBody, "Exchange Rate Posting", Utility.ConvertXmlEntity(RateBase));
            return xmlBody;
        }
    }

    #endregion
    #region BusiSettingFromOADM ##################################

    /// <summary>
    /// Company administration settings from OADM. Like BusiSettingFromCINF, ToXml writes only the
    /// columns and each flag as "True" or "False".
    /// </summary>
    public class BusiSettingFromOADM
    {
        /// <summary>
        /// ToXml does not write this Rating. When the part sits inside a BusiSettingInfo, only that
        /// container's Rating reaches the Result.
        /// </summary>
        private RatingValue rating = RatingValue.Excellent;
        public RatingValue Rating
        {
            get
            {
                return rating;
            }
            set
            {
                rating = value;
            }
        }

        private string compType;

        public string CompType
        {
            get { return compType; }
            set { compType = value; }
        }

        private string mainCurncy;

        public string MainCurncy
        {
            get { return mainCurncy; }
            set { mainCurncy = value; }
        }

        private string sysCurrncy;

        public string SysCurrncy
        {
            get { return sysCurrncy; }
            set { sysCurrncy = value; }
        }

        private string country;

        public string Country
        {
            get { return country; }
            set { country = value; }
        }

        private string invntSystm;

        public string InvntSystm
        {
            get { return invntSystm; }
            set { invntSystm = value; }
        }

        private bool priceSys;

        public bool PriceSys
        {
            get { return priceSys; }
            set { priceSys = value; }
        }

        private string costPrcLst;

        public string CostPrcLst
        {
            get { return costPrcLst; }
            set { costPrcLst = value; }
        }

        private bool grossBySal;

        public bool GrossBySal
        {
            get { return grossBySal; }
            set { grossBySal = value; }
        }

        private string roundMthd;

        public string RoundMthd
        {
            get { return roundMthd; }
            set { roundMthd = value; }
        }

        private string sumDec;

        public string SumDec
        {
            get { return sumDec; }
            set { sumDec = value; }
        }

        private string priceDec;

        public string PriceDec
        {
            get { return priceDec; }
            set { priceDec = value; }
        }

        private string rateDec;

        public string RateDec
        {
            get { return rateDec; }
            set { rateDec = value; }
        }

        private string qtyDec;

        public string QtyDec
        {
            get { return qtyDec; }
            set { qtyDec = value; }
        }

        private string percentDec;

        public string PercentDec
        {
            get { return percentDec; }
            set { percentDec = value; }
        }

        private string measureDec;

        public string MeasureDec
        {
            get { return measureDec; }
            set { measureDec = value; }
        }

        private string decSep;

        public string DecSep
        {
            get { return decSep; }
            set { decSep = value; }
        }

        private bool sHandleWT;

        public bool SHandleWT
        {
            get { return sHandleWT; }
            set { sHandleWT = value; }
        }

        private string sDfltWT;

        public string SDfltWT
        {
            get { return sDfltWT; }
            set { sDfltWT = value; }
        }

        private string niNum;

        public string NiNum
        {
            get { return niNum; }
            set { niNum = value; }
        }

        private string expireDate;

        public string ExpireDate
        {
            get { return expireDate; }
            set { expireDate = value; }
        }

        private string crtfcateNO;

        public string CrtfcateNO
        {
            get { return crtfcateNO; }
            set { crtfcateNO = value; }
        }

        private bool pHandleWT;

        public bool PHandleWT
        {
            get { return pHandleWT; }
            set { pHandleWT = value; }
        }

        private string pDfltWT;

        public string PDfltWT
        {
            get { return pDfltWT; }
            set { pDfltWT = value; }
        }
        const string xmlItemTemplateString = @"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";
        /// <summary>
        /// Twenty-three columns are written in a fixed order. The four flags PriceSys, GrossBySal,
        /// SHandleWT and PHandleWT are written as True or False. The nineteen string values,
        /// including the decimal counts and the expiry date held as text, go through
        /// ConvertXmlEntity.
        /// </summary>
        public string ToXml()
        {
            string xmlBody = xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Company Type", Utility.ConvertXmlEntity(CompType));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Local Currency", Utility.ConvertXmlEntity(MainCurncy));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "System Currency", Utility.ConvertXmlEntity(SysCurrncy));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Country", Utility.ConvertXmlEntity(Country));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Inventory Valuation Method", Utility.ConvertXmlEntity(InvntSystm));
            xmlBody += xmlItemTemplateString;
            // PriceSys is a bool and goes straight into the format, with no entity conversion.
            xmlBody = string.Format(xmlBody, "Price System", PriceSys);
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Cost Price List", Utility.ConvertXmlEntity(CostPrcLst));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Gross Profit by Sales Price", GrossBySal);
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Rounding Method", Utility.ConvertXmlEntity(RoundMthd));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Decimals: Amounts", Utility.ConvertXmlEntity(SumDec));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Decimals: Prices", Utility.ConvertXmlEntity(PriceDec));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Decimals: Rates", Utility.ConvertXmlEntity(RateDec));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Decimals: Quantities", Utility.ConvertXmlEntity(QtyDec));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Decimals: Percentages", Utility.ConvertXmlEntity(PercentDec));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Decimals: Units", Utility.ConvertXmlEntity(MeasureDec));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Decimal Separator", Utility.ConvertXmlEntity(DecSep));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Sales: Withholding Tax", SHandleWT);
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Sales: Default Withholding Tax Code", Utility.ConvertXmlEntity(SDfltWT));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "NI Number", Utility.ConvertXmlEntity(NiNum));
            xmlBody += xmlItemTemplateString;
            // The expiry date is kept as a string, so it is written in whatever format the caller
            // stored.
            xmlBody = string.Format(xmlBody, "Certificate Expiry Date", Utility.ConvertXmlEntity(ExpireDate));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Certificate Number", Utility.ConvertXmlEntity(CrtfcateNO));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Purchasing: Withholding Tax", PHandleWT);
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Purchasing: Default Withholding Tax Code", Utility.ConvertXmlEntity(PDfltWT));
            return xmlBody;
        }
    }

    #endregion
    #region BusiSettingFromOACP ##################################

    /// <summary>
    /// Default G/L accounts from the newest OACP row. ToXml writes only the columns.
    /// </summary>
    public class BusiSettingFromOACP
    {
        /// <summary>
        /// ToXml does not write this Rating. Only the containing BusiSettingInfo Rating appears in
        /// the Result.
        /// </summary>
        private RatingValue rating = RatingValue.Excellent;
        public RatingValue Rating
        {
            get
            {
                return rating;
            }
            set
            {
                rating = value;
            }
        }

        private string dpmSalAct;

        public string DpmSalAct
        {
            get { return dpmSalAct; }
            set { dpmSalAct = value; }
        }

        private string dfltIncom;

        public string DfltIncom
        {
            get { return dfltIncom; }
            set { dfltIncom = value; }
        }

        private string forgnIncm;

        public string ForgnIncm
        {
            get { return forgnIncm; }
            set { forgnIncm = value; }
        }

        private string eCIncome;

        public string ECIncome
        {
            get { return eCIncome; }
            set { eCIncome = value; }
        }

        private string saleVatOff;

        public string SaleVatOff
        {
            get { return saleVatOff; }
            set { saleVatOff = value; }
        }

        private string dfltExpn;

        public string DfltExpn
        {
            get { return dfltExpn; }
            set { dfltExpn = value; }
        }

        private string forgnExpn;

        public string ForgnExpn
        {
            get { return forgnExpn; }
            set { forgnExpn = value; }
        }

        private string eCExepnses;

        public string ECExepnses
        {
            get { return eCExepnses; }
            set { eCExepnses = value; }
        }

        private string dpmPurAct;

        public string DpmPurAct
        {
            get { return dpmPurAct; }
            set { dpmPurAct = value; }
        }

        private string expVarAct;

        public string ExpVarAct
        {
            get { return expVarAct; }
            set { expVarAct = value; }
        }

        private string purcVatOff;

        public string PurcVatOff
        {
            get { return purcVatOff; }
            set { purcVatOff = value; }
        }

        private string comissAct;

        public string ComissAct
        {
            get { return comissAct; }
            set { comissAct = value; }
        }
        const string xmlItemTemplateString = @"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";
        /// <summary>
        /// Twelve columns are written, one for each account string. Each passes through
        /// ConvertXmlEntity, in the fixed order of sales accounts, expense accounts, then the
        /// purchasing, variance, tax and commission accounts.
        /// </summary>
        public string ToXml()
        {
            string xmlBody = xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Down Payment Clearing Account (Sales)", Utility.ConvertXmlEntity(DpmSalAct));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Domestic Revenue Account", Utility.ConvertXmlEntity(DfltIncom));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Foreign Revenue Account", Utility.ConvertXmlEntity(ForgnIncm));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "EU Revenue Account", Utility.ConvertXmlEntity(ECIncome));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Sales Tax Account", Utility.ConvertXmlEntity(SaleVatOff));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Domestic Expense Account", Utility.ConvertXmlEntity(DfltExpn));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Foreign Expense Account", Utility.ConvertXmlEntity(ForgnExpn));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "EU Expense Account", Utility.ConvertXmlEntity(ECExepnses));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Down Payment Clearing Account (Purchasing)", Utility.ConvertXmlEntity(DpmPurAct));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Variance Account", Utility.ConvertXmlEntity(ExpVarAct));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Purchase Tax Account", Utility.ConvertXmlEntity(PurcVatOff));
            xmlBody += xmlItemTemplateString;
            xmlBody = string.Format(xmlBody, "Commission Account", Utility.ConvertXmlEntity(ComissAct));
            return xmlBody;
        }
    }

    #endregion
    #region BusiSettingInfo ##################################

    /// <summary>
    /// The business settings of one company from CINF, OADM and OACP, written as one Result with a
    /// single row holding the columns of each part. A part that is null is left out.
    /// </summary>
    public class BusiSettingInfo
    {
        private RatingValue rating = RatingValue.Excellent;
        public RatingValue Rating
        {
            get
            {
                return rating;
            }
            set
            {
                rating = value;
            }
        }

        /// <summary>
        /// The part starts as null and is left out of the row until a caller assigns it.
        /// </summary>
        private BusiSettingFromCINF bsCINF;

        public BusiSettingFromCINF BsCINF
        {
            get { return bsCINF; }
            set { bsCINF = value; }
        }

        private BusiSettingFromOADM bsOADM;

        public BusiSettingFromOADM BsOADM
        {
            get { return bsOADM; }
            set { bsOADM = value; }
        }

        private BusiSettingFromOACP bsOACP;

        public BusiSettingFromOACP BsOACP
        {
            get { return bsOACP; }
            set { bsOACP = value; }
        }

        const string xmlTemplate = @"
<Result Status=""{0}"" Rating=""{1}"" Type=""Data"">    
	{2}
</Result>";
        const string rowTemplateInt = @"
<Row Id=""{0}"">    
	{1}
</Row>";

        /// <summary>
        /// The parts are joined in the order CINF, OADM, OACP into one row. With all three set,
        /// that row holds 7 + 23 + 12 = 42 columns. With all three null, the Row and Result are
        /// still written, with an empty body.
        /// </summary>
        public string ToXml()
        {
            string xmlColumns = string.Empty;
            if (BsCINF != null)
            {
                xmlColumns += BsCINF.ToXml();
            }
            if (BsOADM != null)
            {
                xmlColumns += BsOADM.ToXml();
            }
            if (BsOACP != null)
            {
                xmlColumns += BsOACP.ToXml();
            }
            // The Id is the string "0" because this class always writes exactly one row.
            string xmlRow = string.Format(rowTemplateInt, "0", xmlColumns);
            // Only this container's Rating is written. The Ratings stored in the three parts are
            // not read here.
            return string.Format(xmlTemplate, "Successful", RatingString.Convert(this.Rating), xmlRow);
        }
    }

    #endregion
    #region ReportAdjustmentInfo ##################################

    /// <summary>
    /// The fixed table of report adjustments: one row for each of the sixteen checks of the report,
    /// with the five columns titled Task_EWA_Adjustment_Title_1..5 and filled from
    /// Task_EWA_Adjustment_Row{n}_{1..5}.
    /// </summary>
    public class ReportAdjustmentInfo
    {
        /// <summary>
        /// The resource keys are 1-based, with rows 1 to 16 and columns 1 to 5. Changing these
        /// counts changes which keys ToXml reads.
        /// </summary>
        const int ROW_COUNT = 16;
        const int COLUMN_COUNT = 5;

        private RatingValue rating = RatingValue.Excellent;
        public RatingValue Rating
        {
            get
            {
                return rating;
            }
            set
            {
                rating = value;
            }
        }

        const string xmlTemplate = @"
<Result Status=""{0}"" Rating=""{1}"" Type=""Data"">    
	{2}
</Result>";
        const string rowTemplateInt = @"
<Row Id=""{0}"">    
	{1}
</Row>";
        const string xmlItemTemplateString = @"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";

        /// <summary>
        /// Each cell reads two resources: the column title and the cell value. For row 2, column 3
        /// the keys are Task_EWA_Adjustment_Title_3 and Task_EWA_Adjustment_Row2_3. The titles are
        /// read again for every row.
        /// </summary>
        public string ToXml()
        {
            // The lookups use the service resources' Culture property. When that is null,
            // ResourceManager uses the current UI culture, so the table's language follows the
            // thread that calls ToXml.
            System.Resources.ResourceManager resources = BELTARIA.Agent.Service.Properties.BELTARIAAgentService.ResourceManager;
            System.Globalization.CultureInfo culture = BELTARIA.Agent.Service.Properties.BELTARIAAgentService.Culture;

            string xmlRow = string.Empty;
            for (int row = 1; row <= ROW_COUNT; row++)
            {
                string xmlBody = string.Empty;
                for (int column = 1; column <= COLUMN_COUNT; column++)
                {
                    xmlBody += string.Format(xmlItemTemplateString,
                        Utility.ConvertXmlEntity(resources.GetString("Task_EWA_Adjustment_Title_" + column, culture)),
                        Utility.ConvertXmlEntity(resources.GetString(string.Format("Task_EWA_Adjustment_Row{0}_{1}", row, column), culture)));
                }
                // The Row Id is row - 1, so the sixteen rows are numbered 0 to 15, like the
                // zero-based ids of the other Result tables.
                xmlRow += string.Format(rowTemplateInt, row - 1, xmlBody);
            }
            // Status is always Successful, and the Rating is this object's own, as in the other
            // Result builders.
            return string.Format(xmlTemplate, "Successful", RatingString.Convert(this.Rating), xmlRow);
        }
    }

    #endregion
    #endregion
}
