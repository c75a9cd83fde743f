/*
 * Turns database call results into XML text. Each DataResult subclass wraps one kind of outcome (a
 * filled DataSet, a row count or an open data reader) and builds its XML in FetchData, storing it
 * in the inherited xml field. The stored-procedure variants add a DbParameter whose value becomes
 * ReturnValue, with -1 when the parameter or its value is missing. Disposal goes through
 * DisposeManagedResources, which calls the base first and then disposes the wrapped DataSet or
 * reader. InvalidConnectionException carries the name of the database whose connection failed.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;

using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Common.DataAccessing
{
    #region DataResult Inheritances
    public class DataSetResult : DataResult
    {
        private DataSet dataset;
        DbParameter returnParameter;

        public DataSet Dataset
        {
            get { return dataset; }
            set { dataset = value; }
        }

        /// <summary>
        /// Always true, so FetchData writes Status="Succeed" for every table.
        /// </summary>
        public override bool Success
        {
            get { return true; }
        }

        internal DbParameter ReturnParameter
        {
            get { return returnParameter; }
            set { returnParameter = value; }
        }

        public override int ReturnValue
        {
            get
            {
                if (returnParameter == null || returnParameter.Value == null)
                    return -1;
                // The unboxing cast needs the parameter to hold exactly a boxed Int32; a value of
                // any other type throws InvalidCastException.
                return (Int32)returnParameter.Value;
            }
        }

        /// <summary>
        /// Analysis returned Data and assemble into XML
        /// </summary>
        public override void FetchData()
        {
            // With no DataSet there is nothing to render, and xml keeps whatever it held before.
            if (dataset == null)
                return;

            #region Decode result to XML data

            #region Stream Construction

            StringBuilder strBuilder = new StringBuilder();

            foreach (System.Data.DataTable table in dataset.Tables)
            {
                StringBuilder tableBuilder = new StringBuilder();
                // Row ids restart at 1 for each table.
                int rowId = 0;
                foreach (DataRow row in table.Rows)
                {
                    string columns = "";

                    for (int i = 0; i < table.Columns.Count; i++)
                    {
                        Object obj = row[i];

                        string value = string.Empty;

                        // Dates are written with a two-digit year and the 24-hour HH hour.
                        if (obj is DateTime)
                        {
                            DateTime dt = (DateTime)obj;
                            value = dt.ToString("yy-MM-dd HH:mm:ss");
                        }
                        else
                        {
                            // A database null arrives as DBNull, whose ToString gives an empty
                            // string, so null cells render as empty Column elements.
                            value = obj.ToString();
                        }

                        // Each cell becomes one Column element naming the column and its CLR type
                        // name; for example, an Int32 column "Qty" holding 5 gives <Column
                        // Name="Qty" Type="Int32">5</Column>, with the name and value escaped but
                        // not the type name.
                        columns +=  string.Format(
                        @"<Column Name=""{0}"" Type=""{1}"">{2}</Column>
",
XmlEscape(table.Columns[i].ColumnName),
table.Columns[i].DataType.Name,
XmlEscape(value));
                    }
                    // Trim drops the newline after the last Column before the columns are wrapped
                    // in a Row element numbered by the incremented rowId.
                    tableBuilder.AppendLine(string.Format(
                    @"<Row Id=""{0}"">
{1}
  </Row>", (++rowId), columns.Trim()));

                    // Counted across every table in the DataSet, not per table.
                    selectedRowCount++;
                }

                // Writes one Result element per table, each repeating the same status and escaped
                // Message before that table's rows.
                strBuilder.AppendLine(string.Format(
@"<Result Status=""{0}"" Type=""Data"">
        {1}{2}
</Result>", Success ? "Succeed" : "Failed", "<Message>" + XmlEscape(Message) + "</Message>", tableBuilder.ToString().Trim()));
            }


            // A DataSet with no tables still yields a single Result element holding the message
            // and no rows.
            if (dataset.Tables.Count < 1)
            {
                strBuilder.Append(string.Format(
@"<Result Status=""{0}"" Type=""Data"">
        {1}{2}
</Result>", Success ? "Succeed" : "Failed", "<Message>" + XmlEscape(Message) + "</Message>", ""));
            }
            #endregion

            #endregion

            xml = strBuilder.ToString();
        }

        /// <summary>
        /// Release Parent Resource and Inner Table
        /// </summary>
        protected override void DisposeManagedResources()
        {
            base.DisposeManagedResources();
            if (dataset != null)
                dataset.Dispose();
        }
    }

    public class NonQueryDataResult : DataResult
    {
        private int affectedRows;

        public int AffectedRows
        {
            get { return affectedRows; }
            set { affectedRows = value; }
        }

        public override bool Success
        {
            get { return true; }
        }

        public override void FetchData()
        {
            // Writes a Message-type Result whose status word is "Successful", holding the escaped
            // Message and the AffectedRows count as given.
            xml = string.Format(
@"<Result Status=""{0}"" Type=""Message"">
		<Message>{1}</Message>
		<AffectedRows>{2}</AffectedRows>
</Result>",
                    Success ? "Successful" : "Failed",
                    XmlEscape(Message),
                    affectedRows);
        }
    }

    public class QueryDataResult : DataResult
    {
        private IDataReader reader;

        public IDataReader Reader
        {
            get { return reader; }
            set { reader = value; }
        }

        public override bool Success
        {
            // Success here only reflects that a reader was assigned.
            get { return (reader != null); }
        }

        /// <summary>
        /// Analysis returned Data and assemble into XML
        /// </summary>
        public override void FetchData()
        {
            // Rendering is delegated to FormatResult, which receives the reader as it is,
            // including null.
            xml = FormatResult(reader);
        }

        /// <summary>
        /// Release Parent Resource and Inner Table
        /// </summary>
        protected override void DisposeManagedResources()
        {
            base.DisposeManagedResources();
            if (reader != null)
                reader.Dispose();
        }
    }

    public class NonQueryProcedureDataResult : NonQueryDataResult
    {
        DbParameter returnParameter;

        internal DbParameter ReturnParameter
        {
            get { return returnParameter; }
            set { returnParameter = value; }
        }

        public override int ReturnValue
        {
            get
            {
                if (returnParameter == null || returnParameter.Value == null)
                    return -1;
                return (Int32)returnParameter.Value;
            }
        }
    }

    public class ProcedureDataResult : QueryDataResult
    {
        DbParameter returnParameter;

        internal DbParameter ReturnParameter
        {
            get { return returnParameter; }
            set { returnParameter = value; }
        }

        public override int ReturnValue
        {
            get
            {
                // If query is not closed yet and need return value,
                // this should force reader closed first, then
                // get transactSql return value
                if (Reader != null)
                {
                    // As a side effect, the Reader is closed after ReturnValue is read, so any
                    // remaining rows can no longer be read from it.
                    Reader.Close();
                }

                // If return value is null
                if (returnParameter == null || returnParameter.Value == null)
                    return -1;

                return (Int32)returnParameter.Value;
            }
        }
    }

    public class InvalidConnectionException : CommonException
    {
        private string dbName;

        public string DbName
        {
            get { return dbName; }
            set { dbName = value; }
        }

        /// <summary>
        /// The message is fixed; only the database name and the inner exception vary.
        /// </summary>
        public InvalidConnectionException(string dbName, Exception innerException)
            : base("DB connection is broken", innerException)
        {
            this.dbName = dbName;
        }
    }
    #endregion
}
