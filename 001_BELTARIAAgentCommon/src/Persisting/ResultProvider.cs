/*
 * Queries stored results by status, task and database name, building WHERE clauses as text and
 * handing them to the EntityProvider query methods. Status filters are joined with OR, paging is
 * validated before querying, and single-result lookups order by CreateTime descending to take the
 * newest.
 */
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.DataAccessing;
using System.Collections.Generic;
using BELTARIA.Agent.Common.Utilities;
using System.Data.SqlClient;
using System;
namespace BELTARIA.Agent.Common.Persisting
{
    public class ResultProvider : EntityProvider<ResultEntity>
    {
        public ResultProvider(DataAccesser dataAccesser)
            : base(dataAccesser)
        {
        }

        public List<ResultEntity> GetResultsByStatus(params ResultStatus[] statusList)
        {
            return GetEntities(CalculateWhereClause(statusList));
        }

        private string CalculateWhereClause(params ResultStatus[] statusList)
        {
            if (statusList == null || statusList.Length < 1)
            {
                throw new PersistException("Null/Empty status list.");
            }

            // Statuses are written as their integer values; two statuses with values 1 and 3 give
            // "WHERE Status = 1 OR Status = 3".
            string whereClause = "WHERE Status = " + (int)statusList[0];
            for (int i = 1; i < statusList.Length; i++)
            {
                whereClause += " OR Status = " + (int)statusList[i];
            }

            return whereClause;
        }

        public List<ResultEntity> GetResultsByStatus(int pageSize, int pageIndex, string sortColumn, bool ascending,
                params ResultStatus[] statusList)
        {
            // Page indexes start at 1; a zero or negative size or index logs the values and
            // returns an empty list without querying.
            if (pageSize <= 0 || pageIndex <= 0)
            {
                logger.Debug(string.Format(
                    "Invalid paging parameters, Page Size = {0}, Page Index = {1}", pageSize, pageIndex));
                return new List<ResultEntity>();
            }

            return GetEntities(pageSize, pageIndex, CalculateWhereClause(statusList), sortColumn, ascending);
        }

        public int GetResultCountByStatus(ResultStatus status)
        {
            return GetEntityCount("WHERE Status=" + (int)status);
        }

        public ResultEntity GetLatestResultByTaskID(int taskID)
        {
            // Newest first, so list[0] is the latest result; no match returns null.
            List<ResultEntity> list = GetEntities("WHERE TaskID = " + taskID, null,
                null, "ORDER BY CreateTime DESC");

            if (list == null || list.Count <= 0)
            {
                return null;
            }

            return list[0];
        }

        public ResultEntity GetLastestResultByCompany(string companyDbName, string taskGuid)
        {
            return GetEntity(String.Format( @"WHERE [DbName] = '{0}' 
AND TaskID IN ( 
    SELECT [ID] FROM Task WHERE [GUID] = '{1}'
)
ORDER BY [CreateTime] DESC", EscapeSqlLiteral(companyDbName), EscapeSqlLiteral(taskGuid)));
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubles each single quote so the value stays one SQL string literal, so it's becomes
            // it''s; null stays null and formats as an empty string.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
