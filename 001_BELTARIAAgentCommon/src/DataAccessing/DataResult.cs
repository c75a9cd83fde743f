/*
 * Base for the outcome of a database command: subclasses supply Success and FetchData, and this
 * class keeps the message, the XML text, the selected row count and a default ReturnValue of -1.
 * FormatResult turns every result set of a data reader into XML Result elements, escapes names and
 * values through XmlEscape, and adds to selectedRowCount as it goes. Dispose and the finalizer
 * both lead into one guarded method, which runs the overridable cleanup hooks at most once.
 */
using System;
using System.Data;
using System.Text;

namespace BELTARIA.Agent.Common.DataAccessing
{
	public abstract class DataResult : IDisposable
	{
		public abstract bool Success { get; }

		public abstract void FetchData();

		public string Message
		{
			get
			{
				return this.message;
			}
			set
			{
				this.message = value;
			}
		}

		public string Xml
		{
			get
			{
				return this.xml;
			}
		}

		public int SelectedRowCount
		{
			get
			{
				return this.selectedRowCount;
			}
		}

		public virtual int ReturnValue
		{
			get
			{
				return -1;
			}
		}

		protected string XmlEscape(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return value;
			}
			// The ampersand is replaced first so that the entities added by the later replacements
			// are not escaped again; for example, a<b becomes a&lt;b.
			return value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("'", "&apos;").Replace("\"", "&quot;");
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (this.disposed)
			{
				return;
			}
			if (disposing)
			{
				this.DisposeManagedResources();
			}
			this.DisposeUnmanagedResources();
			this.disposed = true;
		}

		protected virtual void DisposeManagedResources()
		{
		}

		protected virtual void DisposeUnmanagedResources()
		{
		}

		~DataResult()
		{
			this.Dispose(false);
		}

		protected string FormatResult(IDataReader reader)
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Row Ids restart at 1 for each result set while selectedRowCount keeps growing: two
			// sets of 2 and 3 rows give Ids 1,2 then 1,2,3 and a count of 5.
			do
			{
				int num = 0;
				StringBuilder stringBuilder2 = new StringBuilder();
				while (reader.Read())
				{
					int fieldCount = reader.FieldCount;
					string text = "";
					for (int i = 0; i < fieldCount; i++)
					{
						object value = reader[i];
						string text2 = string.Empty;
						if (value is DateTime)
						{
							text2 = ((DateTime)value).ToString("yy-MM-dd hh:mm:ss");
						}
						else
						{
							text2 = value.ToString();
						}
						text += string.Format("<Column Name=\"{0}\" Type=\"{1}\">{2}</Column>\r\n", new object[]
						{
							this.XmlEscape(reader.GetName(i)),
							reader.GetDataTypeName(i),
							this.XmlEscape(text2)
						});
					}
					stringBuilder2.AppendLine(string.Format("<Row Id=\"{0}\">\r\n{1}\r\n  </Row>", ++num, text.Trim()));
					this.selectedRowCount++;
				}
				stringBuilder.AppendLine(string.Format("<Result Status=\"{0}\" Type=\"Data\">\r\n        {1}{2}\r\n</Result>", this.Success ? "Succeed" : "Failed", "<Message>" + this.XmlEscape(this.Message) + "</Message>", stringBuilder2.ToString().Trim()));
			}
			while (reader.NextResult());
			return stringBuilder.ToString();
		}

		protected int selectedRowCount;

		private string message = string.Empty;

		protected string xml = string.Empty;

		private bool disposed;
	}
}
