/*
 * Holds a serializable list of task report items on top of the base report; the list can be
 * replaced.
 */
namespace BELTARIA.Agent.Remoting
{
	using System;
	using System.Collections.Generic;
	[Serializable]
	public class CompanyBasedReport:TaskReport
	{
		private List<TaskReportItem> items = new List<TaskReportItem>();
		public List<TaskReportItem> Items
		{
			get{return items;}
			set{items = value;}
		}
	}
}
