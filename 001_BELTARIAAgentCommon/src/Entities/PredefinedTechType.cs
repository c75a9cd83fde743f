/*
 * Three public static strings naming SQL query, non-query and stored-procedure techniques, each
 * equal to its field name.
 */
namespace BELTARIA.Agent.Common.Entities
{
    public class PredefinedTechType
    {
        public static string QuerySql = "QuerySql";
        public static string NonQuerySql = "NonQuerySql";
        public static string StoredProcedure = "StoredProcedure";
        
    }
}
