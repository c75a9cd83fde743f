/*
 * Produces report data for a database task. EwaTask extends DatabaseTask to insert an overall
 * rating into each result XML. It also offers queries that gather customer details, installed
 * add-ons and general report values from a company database, the license file and the task's own
 * result history. The info classes hold string fields that start empty and a rating that starts as
 * Acceptable. GeneralInfo, B1SoftwareInfo, CustomerInfo and AddOnInfoList each render a Result
 * element with Row and Column children, passing values through Utility.ConvertXmlEntity; AddOnInfo
 * renders only columns, which AddOnInfoList wraps in numbered rows.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;

using BELTARIA.Agent.Common;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Common.DataAccessing;
using BELTARIA.Agent.Common.Persisting;

using BELTARIA.Agent.Service.Business.Utilities;
using BELTARIA.Agent.Service.Business.Channel;
using BELTARIA.Agent.Service.Business.TaskManagement;
using BELTARIA.Agent.Service.Infrastructure;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Service.Business.B1ServerProxy;

namespace BELTARIA.Agent.Service.TaskManagement
{
    /// <summary>
    /// A task whose result XML carries a SystemOverRating; the rating object is replaced before
    /// each execution and after each EnhanceResultXML call, so each enhanced result gets a rating
    /// of its own.
    /// </summary>
    public class EwaTask : DatabaseTask
    {

        SystemOverRating rating;
        private SystemReportRatingRule systemRRR;

        public SystemOverRating Rating
        {
            get { return this.rating; }
            set { this.rating = value; }
        }
        /// <summary>
        /// Created on first read and kept for the life of the task; there is no setter to replace
        /// it.
        /// </summary>
        public SystemReportRatingRule SysReportRatingRule
        {
            get
            {
                if (null == systemRRR)
                {
                    systemRRR = new SystemReportRatingRule();
                }
                return systemRRR;
            }
        }



        /// <summary>
        /// The constructor creates a rating so Rating is not null before the first execution hook
        /// runs.
        /// </summary>
        public EwaTask(TaskContainer container, TaskEntity entity)
            : base(container, entity)
        {
            this.rating = new SystemOverRating();
        }

        protected override void InitalizationBeforeExecute()
        {
            base.InitalizationBeforeExecute();
            // Replaces the rating after the base initialization, so values from a previous run do
            // not carry into this one.
            Rating = new SystemOverRating();
        }

        protected override void FinializationAfterExecute()
        {
            base.FinializationAfterExecute();
        }

        /// <summary>
        /// Lets the base class build its XML first, then places the rating element immediately
        /// before the first &lt;Steps&gt; tag.
        /// </summary>
        public override string EnhanceResultXML(string result, StepExecutionContext context)
        {
            result = base.EnhanceResultXML(result, context);

            int index = result.IndexOf("<Steps>");
            // IndexOf gives -1 when the tag is missing, and a tag at position 0 also fails this
            // test; in both cases the XML is returned without the rating. For example, index 42
            // puts the rating XML at offset 42 and shifts <Steps> right by its length.
            if (index > 0)
            {
                result = result.Insert(index, Rating.ToXML());
            }

            // The steps run once per company database: the next company starts a rating of its own.
            Rating = new SystemOverRating();

            return result;
        }

        /// <summary>
        /// Returns null for a null or empty name. Otherwise it opens the company database and reads
        /// name and address from the first OADM row. It then reads the hardware key, installation
        /// number and system number from the license file named in B1ServerConfig.
        /// </summary>
        public static CustomerInfo GetCustomerInfo(String dbName)
        {
            if (dbName == null || dbName.Length == 0)
            {
                logger.Warning("Empty/Null database name.");
                return null;
            }

            CustomerInfo info = new CustomerInfo();
            using (DataAccesser da = new SqlDataAccesser(dbName))
            {
                try
                {
                    // Get customer name and address
                    QueryDataResult result = da.ExecuteQueryScript("SELECT CompnyName, CompnyAddr FROM OADM");
                    using (System.Data.IDataReader reader = result.Reader)
                    {
                        // Only the first row is used; with no row, name and address stay empty and
                        // the method goes on to the license file.
                        if (reader.Read())
                        {
                            info.Name = reader[0].ToString();
                            info.Address = reader[1].ToString();
                        }
                        else
                        {
                            logger.Warning("No customer name and address available in GetCustomerInfo(). DB: " + dbName);
                        }
                    }

                    // Get customer license, installation number and system number from the license file.
                    ConfigProvider<B1ServerConfig> provider = new ConfigProvider<B1ServerConfig>();
                    B1ServerConfig config = provider.GetConfig();

                    String licenceFile = config.LicenseFilePath;
                    // A missing path or file raises RemoteException; it passes through the general
                    // catch below, which logs it and rethrows it unchanged.
                    if (licenceFile == null || licenceFile.Length == 0 || !File.Exists(licenceFile))
                    {
                        logger.Warning("Invalid license file path in GetCustomerInfo(). unable to get the hardware key, installation number and system number");
                        throw new RemoteException(ExceptionType.Unable_To_Read_License_File);
                    }

                    using (StreamReader sr = new StreamReader(licenceFile))
                    {
                        string line = string.Empty;
                        // Reading stops at end of file or once all three values are non-empty; the
                        // Length checks rely on CustomerInfo starting every field as an empty
                        // string rather than null.
                        while (line != null && !(0 < info.HardwardKey.Length && 0 < info.InstallNumber.Length && 0 < info.SystemNumber.Length))
                        {
                            line = sr.ReadLine();
                            // skip empty lines
                            if (line == null || line.Length == 0)
                                continue;

                            // Each matching line loses every occurrence of the key word and every
                            // '=', then is trimmed, e.g. 'INSTNO = ABC' gives 'ABC'. A later line
                            // with the same key overwrites the earlier value while another key is
                            // still missing.
                            if (line.StartsWith("HARDWARE-KEY"))
                            {
                                line = line.Replace("HARDWARE-KEY", string.Empty);
                                line = line.Replace("=", string.Empty);
                                line = line.Trim();
                                info.HardwardKey = line;
                            }
                            else if (line.StartsWith("INSTNO"))
                            {
                                line = line.Replace("INSTNO", string.Empty);
                                line = line.Replace("=", string.Empty);
                                line = line.Trim();
                                info.InstallNumber = line;
                            }
                            else if (line.StartsWith("SYSTEM-NR"))
                            {
                                line = line.Replace("SYSTEM-NR", string.Empty);
                                line = line.Replace("=", string.Empty);
                                line = line.Trim();
                                info.SystemNumber = line;
                            }
                        }
                    }

                    return info;
                }
                catch (InvalidConnectionException ex)
                {
                    logger.Error("DB connection for [" + ex.DbName + "] is broken", ex);
                    throw new RemoteException(ExceptionType.Invalid_Connection, ex.DbName);
                }
                catch (Exception ex)
                {
                    logger.Error("Failed to get the customer information ", ex);
                    throw;
                }
            }

        }

        /// <summary>
        /// Runs the same add-on query as GetInstalledAddOns and fills a Hashtable keyed by add-on
        /// name. A null or empty name is only logged and is still passed to the data accessor.
        /// </summary>
        public void GetCompanyUsers(String dbName)
        {
            if (dbName == null || dbName.Length == 0)
            {
                logger.Warning("Invalid DB name in GetInstalledAddOns().");
            }

            using (DataAccesser da = new SqlDataAccesser(dbName))
            {
                Hashtable table = new Hashtable();
                try
                {
                    QueryDataResult result = da.ExecuteQueryScript(string.Format(@"SELECT T0.AName, T0.AddOnId, T0.PName, T0.AddOnVer FROM [SBO-COMMON].[dbo].SARI T0 
  INNER JOIN [{0}].[dbo].OARI T1 ON T0.AddOnId = T1.AddOnId", QuoteIdentifier(dbName)));

                    using (System.Data.IDataReader reader = result.Reader)
                    {
                        while (reader.Read())
                        {
                            AddOnInfo info = new AddOnInfo();
                            info.Name = reader[0].ToString();
                            info.Id = reader[1].ToString();
                            info.NameSpace = reader[2].ToString();
                            info.Version = reader[3].ToString();

                            // Hashtable.Add throws ArgumentException for a repeated add-on name;
                            // the general catch logs that and rethrows it.
                            table.Add(info.Name, info);
                        }
                    }
                }
                catch (InvalidConnectionException ex)
                {
                    logger.Error("DB connection for [" + ex.DbName + "] is broken", ex);
                    throw new RemoteException(ExceptionType.Invalid_Connection, ex.DbName);
                }
                catch (Exception ex)
                {
                    logger.Error("Failed to get installed addon information", ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns null for a null or empty name. Otherwise it lists each add-on in the company
        /// database's OARI table that also has a matching AddOnId in SBO-COMMON's SARI table. Each
        /// joined row becomes one AddOnInfo, in reader order, and the list rating is left at
        /// Acceptable.
        /// </summary>
        public static AddOnInfoList GetInstalledAddOns(String dbName)
        {
            if (dbName == null || dbName.Length == 0)
            {
                logger.Warning("Invalid DB name.");
                return null;
            }

            using (DataAccesser da = new SqlDataAccesser(dbName))
            {
                AddOnInfoList list = new AddOnInfoList();
                try
                {
                    // The database name sits inside square brackets after QuoteIdentifier doubles
                    // any ']', so a name like a]b becomes [a]]b] and cannot close the bracket
                    // early.
                    QueryDataResult result = da.ExecuteQueryScript(string.Format(@"SELECT T0.AName, T0.AddOnId, T0.PName, T0.AddOnVer FROM [SBO-COMMON].[dbo].SARI T0 
  INNER JOIN [{0}].[dbo].OARI T1 ON T0.AddOnId = T1.AddOnId", QuoteIdentifier(dbName)));

                    using (System.Data.IDataReader reader = result.Reader)
                    {
                        while (reader.Read())
                        {
                            AddOnInfo info = new AddOnInfo();
                            info.Name = reader[0].ToString();
                            info.Id = reader[1].ToString();
                            info.NameSpace = reader[2].ToString();
                            info.Version = reader[3].ToString();

                            list.Add(info);
                        }
                    }

                    return list;
                }
                catch (InvalidConnectionException ex)
                {
                    logger.Error("DB connection for [" + ex.DbName + "] is broken", ex);
                    throw new RemoteException(ExceptionType.Invalid_Connection, ex.DbName);
                }
                catch (Exception ex)
                {
                    logger.Error("Failed to get installed addon information", ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// An empty database name only logs a warning, because the name is never used below.
        /// LastEwaSentDate stays as DateTime.MinValue until this task has an uploaded result.
        /// </summary>
        public GeneralInfo GetGeneralInfo(String dbName)
        {
            if (dbName == null || dbName.Length == 0)
            {
                logger.Warning("Invalid DB name.");
            }

            GeneralInfo info = new GeneralInfo();
            try
            {
                // The result returned by GetLastResultByStatus for this task's ID and the Uploaded
                // status supplies the last-sent date.
                ResultEntity eResultEntity = TaskMgr.Instance.GetLastResultByStatus(this.ID, ResultStatus.Uploaded);

                if (eResultEntity != null)
                {
                    info.LastEwaSentDate = eResultEntity.CreateTime;
                }

                // The constructor already set ReportDate; it is set again here so it reflects when
                // the info was filled in.
                info.ReportDate = DateTime.Now;
                info.Schedule = ScheduleInfo.ToShortString();
                info.BeltariaVersion = B1ServerProxy.GetBELTARIAVersion(); ;

                return info;
            }
            catch (Exception ex)
            {
                logger.Error("Failed to get installed addon information", ex);
                throw;
            }
        }

        /// <summary>
        /// Escapes a name for use inside [ ] by doubling each closing bracket; null stays null.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return name == null ? null : name.Replace("]", "]]");
        }
    }

    #region General Information
    /// <summary>
    /// Report header values; ToXml renders them as one Result holding a single row with Id 0.
    /// </summary>
    public class GeneralInfo
    {
        private DateTime reportDate;
        private String beltariaVersion;
        private String schedule;
        private DateTime lastEwaSentDate;
        private RatingValue rating = RatingValue.Acceptable;

        public GeneralInfo()
        {
            reportDate = DateTime.Now;
            beltariaVersion = string.Empty;
            schedule = string.Empty;
        }

        #region Properties

        public RatingValue Rating
        {
            get { return rating; }
            set { rating = value; }
        }

        public DateTime ReportDate
        {
            get { return reportDate; }
            set { reportDate = value; }
        }

        public String BeltariaVersion
        {
            get { return beltariaVersion; }
            set { beltariaVersion = value; }
        }

        public String Schedule
        {
            get { return schedule; }
            set { schedule = value; }
        }

        public DateTime LastEwaSentDate
        {
            get { return lastEwaSentDate; }
            set { lastEwaSentDate = value; }
        }

        #endregion

        #region Function

        /// <summary>
        /// Each step formats the accumulated text and then appends a fresh column template, so only
        /// the newest {0} and {1} are still placeholders. After four steps the row holds Report
        /// Creation On, BELTARIA Version, Scheduling and Last Report Uploaded On, in that order.
        /// </summary>
        public string ToXml()
        {
            string strResult =
@"
<Result Status=""{0}"" Rating=""{1}"" Type=""Data"">    
	{2}
</Result>";

            string strRow =
@"
<Row Id=""{0}"">    
	{1}
</Row>";

            string strColumn =
@"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";

            strColumn = string.Format(strColumn, "Report Creation On", Utility.ConvertXmlEntity(BELTARIABizUtilities.Date2String(this.reportDate)));
            strColumn += @"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";
            strColumn = string.Format(strColumn, "BELTARIA Version", Utility.ConvertXmlEntity(this.beltariaVersion));
            strColumn += @"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";
            strColumn = string.Format(strColumn, "Scheduling", Utility.ConvertXmlEntity(this.schedule));
            strColumn += @"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";
            // An unset lastEwaSentDate is DateTime.MinValue and goes through Date2String like any
            // other date.
            strColumn = string.Format(strColumn, "Last Report Uploaded On", Utility.ConvertXmlEntity(BELTARIABizUtilities.Date2String(lastEwaSentDate)));

            strRow = string.Format(strRow, "0", strColumn);
            // The Status attribute is always Successful; Rating becomes the attribute text through
            // RatingString.Convert.
            strResult = string.Format(strResult, "Successful", RatingString.Convert(this.Rating), strRow);

            return strResult;
        }
        #endregion
    }
    #endregion

    #region AddOn Info
    /// <summary>
    /// One add-on; unlike the other info classes, its ToXml returns only Column elements, which
    /// AddOnInfoList wraps in a Row.
    /// </summary>
    public class AddOnInfo
    {
        private String name;
        private String id;
        private String nameSpace;
        private String version;
        private RatingValue rating = RatingValue.Acceptable;

        public AddOnInfo()
        {
            this.name = string.Empty;
            this.id = string.Empty;
            this.nameSpace = string.Empty;
            this.version = string.Empty;
        }

        #region Properties

        public RatingValue Rating
        {
            get { return rating; }
            set { rating = value; }
        }

        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        public String Id
        {
            get { return id; }
            set { id = value; }
        }

        public String NameSpace
        {
            get { return this.nameSpace; }
            set { nameSpace = value; }
        }

        public String Version
        {
            get { return version; }
            set { version = value; }
        }
        #endregion

        #region Function

        /// <summary>
        /// Produces four columns in order (AddOn Name, AddOn ID, Name Space, Version) with the same
        /// format-then-append steps as the other ToXml methods.
        /// </summary>
        public string ToXml()
        {
            string strResult =
@"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";

            strResult = string.Format(strResult, "AddOn Name", Utility.ConvertXmlEntity(this.Name));
            strResult += @"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";
            strResult = string.Format(strResult, "AddOn ID", Utility.ConvertXmlEntity(this.Id));
            strResult += @"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";
            strResult = string.Format(strResult, "Name Space", Utility.ConvertXmlEntity(this.NameSpace));
            strResult += @"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";
            strResult = string.Format(strResult, "Version", Utility.ConvertXmlEntity(this.Version));

            return strResult;
        }

        #endregion
    }

    /// <summary>
    /// Version details rendered by ToXml as four columns in one row; unset values stay empty
    /// strings and come out as empty columns.
    /// </summary>
    public class B1SoftwareInfo
    {
        private String b1ReleaseVer;
        private String companyVer;
        private String sDKVer;
        private String patchVer;
        private RatingValue rating = RatingValue.Acceptable;

        public B1SoftwareInfo()
        {
            b1ReleaseVer = string.Empty;
            companyVer = string.Empty;
            sDKVer = string.Empty;
            patchVer = string.Empty;
        }

        #region Properties

        public RatingValue Rating
        {
            get { return rating; }
            set { rating = value; }
        }

        public String B1ReleaseVer
        {
            get { return b1ReleaseVer; }
            set { b1ReleaseVer = value; }
        }

        public String CompanyVer
        {
            get { return companyVer; }
            set { companyVer = value; }
        }

        public String SDKVer
        {
            get { return sDKVer; }
            set { sDKVer = value; }
        }

        public String PatchVer
        {
            get { return patchVer; }
            set { patchVer = value; }
        }
        #endregion

        #region Function

        public string ToXml()
        {
            string strResult =
@"
<Result Status=""{0}"" Rating=""{1}"" Type=""Data"">    
	{2}
</Result>";

            string strRow = string.Empty;
            strRow += @"
<Row Id=""{0}"">    
	{1}
</Row>";

            string strColumn =
@"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";

            strColumn = string.Format(strColumn, "B1 Release Version", Utility.ConvertXmlEntity(this.b1ReleaseVer));
            strColumn += @"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";
            strColumn = string.Format(strColumn, "Company Version", Utility.ConvertXmlEntity(this.companyVer));
            strColumn += @"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";
            strColumn = string.Format(strColumn, "SDK Version", Utility.ConvertXmlEntity(this.sDKVer));
            strColumn += @"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";
            strColumn = string.Format(strColumn, "Patch Number", Utility.ConvertXmlEntity(this.patchVer));

            // The row Id is the integer 0, which string.Format writes as 0.
            strRow = string.Format(strRow, 0, strColumn);
            strResult = string.Format(strResult, "Successful", RatingString.Convert(this.Rating), strRow);

            return strResult;
        }

        #endregion

    }
    #endregion

    #region AddOn Info Manager

    /// <summary>
    /// Collects AddOnInfo entries in insertion order and renders them as one Result with one row
    /// per entry.
    /// </summary>
    public class AddOnInfoList
    {
        private List<AddOnInfo> addOnList;
        private RatingValue rating = RatingValue.Acceptable;

        public AddOnInfoList() 
        {
            this.addOnList = new List<AddOnInfo>();
        }

        #region Properties

        public RatingValue Rating
        {
            get { return rating; }
            set { rating = value; }
        }

        #endregion

        #region Function
        /// <summary>
        /// A null entry is logged through the static logger and dropped, so the list holds no
        /// nulls.
        /// </summary>
        public void Add(AddOnInfo addon)
        {
            if (addon == null)
            {
                logger.Warning("Null object passed in AddOnInfoList.Add(). Ignore the addon info.");
                return;
            }
            this.addOnList.Add(addon);
        }

        public string ToXml()
        {
            string strResult =
@"
<Result Status=""{0}"" Rating=""{1}"" Type=""Data"">    
	{2}
</Result>";

            string strRow = string.Empty;
            // Each pass appends a row template and formats the whole text with i, so rows get Ids
            // 0, 1, 2 and so on in list order; three add-ons give three Row elements. An empty
            // list yields a Result with an empty body.
            for (int i = 0; i < this.addOnList.Count; ++i)
            {
                strRow += @"
<Row Id=""{0}"">    
	{1}
</Row>";

                AddOnInfo info = this.addOnList[i];
                strRow = string.Format(strRow, i, info.ToXml());
            }

            strResult = string.Format(strResult, "Successful", RatingString.Convert(this.Rating), strRow);

            return strResult;
        }
        #endregion

        /// <summary>
        /// Shared by all instances; Add uses it to report a null entry.
        /// </summary>
        protected static ILogger logger = LogManager.Logger;
    }

    #endregion

    #region Customer Info
    /// <summary>
    /// Customer and license details; all string fields start empty, and the license loop in
    /// EwaTask.GetCustomerInfo depends on that.
    /// </summary>
    public class CustomerInfo 
    {
        private String name;
        private String address;
        private String installNumber;
        private String hardwardKey;
        private String systemNumber;
        private RatingValue rating = RatingValue.Acceptable;

        
        public CustomerInfo() 
        {
            this.name = string.Empty;
            this.address = string.Empty;
            this.installNumber = string.Empty;
            this.hardwardKey = string.Empty;
            this.systemNumber = string.Empty;
        }

        #region Properties

        public String Name 
        {
            get { return name; }
            set { name = value; }
        }

        public RatingValue Rating
        {
            get { return this.rating; }
            set { this.rating = value; }
        }

        public String Address 
        {
            get { return address; }
            set { address = value; }
        }

        public String InstallNumber 
        {
            get { return installNumber; }
            set { installNumber = value; }
        }

        public String HardwardKey 
        {
            get { return hardwardKey; }
            set { hardwardKey = value; }
        }

        public String SystemNumber 
        {
            get { return systemNumber; }
            set { systemNumber = value; }
        }
        #endregion

        #region Function

        /// <summary>
        /// Renders one Result with row Id 0 and five columns: Customer Name, Customer Address,
        /// Installation Number, System Number and HARDWARE-KEY.
        /// </summary>
        public string ToXml() 
        {
            string strResult =
@"
<Result Status=""{0}"" Rating=""{1}"" Type=""Data"">    
	{2}
</Result>";

            string strRow = @"
<Row Id=""{0}"">    
	{1}
</Row>";

            string strColumn =
@"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";

            strColumn = string.Format(strColumn, "Customer Name", Utility.ConvertXmlEntity(this.Name));
            strColumn += @"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";
            strColumn = string.Format(strColumn, "Customer Address", Utility.ConvertXmlEntity(this.Address));
            strColumn += @"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";
            strColumn = string.Format(strColumn, "Installation Number", Utility.ConvertXmlEntity(this.installNumber));
            strColumn += @"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";
            strColumn = string.Format(strColumn, "System Number", Utility.ConvertXmlEntity(this.systemNumber));
            strColumn += @"
<Column Name=""{0}"" Type=""nvarchar"">{1}</Column>";
            strColumn = string.Format(strColumn, "HARDWARE-KEY", Utility.ConvertXmlEntity(this.HardwardKey));

            strRow = string.Format(strRow, "0", strColumn);
            strResult = string.Format(strResult, "Successful", RatingString.Convert(this.Rating), strRow);

            return strResult;
        } 
        #endregion
    }
    #endregion
}
