/*
 * Turns a rating-rule configuration section into two lists and rates a database release against
 * them. The constructor reads RatingRuleCount rule rows named RR_0, RR_1 and so on, each with a
 * release pattern and a one-letter rating. It also reads RatingConditionCount condition rows named
 * RC_0 and onward, each with a database type. Rating first requires the given server type to
 * appear among the condition rows. It then returns the rating of the first rule row whose release
 * matches, either exactly or by prefix when the pattern holds an asterisk. A missing condition or
 * a missing rule gives Poor.
 */
#region Using
using System;
using System.Collections.Generic;

using BELTARIA.Agent.Common.Configuration;
using BELTARIA.Agent.Common.Utilities;
#endregion

namespace BELTARIA.Agent.Common.Entities
{
    /// <summary>
    /// One condition row; the same struct holds the RC_ rows read by DataBaseSettingsRule.
    /// </summary>
    internal struct ConditionRow
    {
        public DbServerType DatabaseType;

        public ConditionRow(DbServerType databaseType)
        {
            DatabaseType = databaseType;
        }
    }

    public class DataBaseReleaseRule
    {
        internal struct RuleRow
        {
            public string SupportedRelease;
            public RatingValue Rating;

            public RuleRow(string supportedRelease, RatingValue rating)
            {
                SupportedRelease = supportedRelease;
                Rating = rating;
            }
        }

        private int ruleRowCount;
        private int conditionRowCount;

        private List<RuleRow> ruleRowList = new List<RuleRow>();
        private List<ConditionRow> conditionRowList = new List<ConditionRow>();


        internal int RuleCount
        {
            get
            {
                return ruleRowCount;
            }
        }

        internal RuleRow GetRuleRow(int index)
        {
            return ruleRowList[index];
        }

        internal int ConditionCount
        {
            get
            {
                return conditionRowCount;
            }
        }

        internal ConditionRow GetConditionRow(int index)
        {
            return conditionRowList[index];
        }

        internal DataBaseReleaseRule(BELTARIAConfigSection section)
        {
            // int.Parse throws if the count is not a whole number, so the rule cannot be built; a
            // count of zero leaves the list empty.
            ruleRowCount = int.Parse(section["RatingRuleCount"]);
            for (int i = 0; i < ruleRowCount; i++)
            {
                string indexName = string.Format("RR_{0}", i);
                string supportedRelease = section[indexName, "Supported Release"];
                // Any rating text other than R, Y or G keeps this Excellent default.
                RatingValue rating = RatingValue.Excellent;

                switch (section[indexName, "Rating"])
                {
                    case "R":
                        rating = RatingValue.Poor;
                        break;
                    case "Y":
                        rating = RatingValue.Acceptable;
                        break;
                    case "G":
                        rating = RatingValue.Excellent;
                        break;
                }

                ruleRowList.Add(new RuleRow(supportedRelease, rating));
            }

            conditionRowCount = int.Parse(section["RatingConditionCount"]);
            for (int i = 0; i < conditionRowCount; i++)
            {
                string indexName = string.Format("RC_{0}", i);
                // Every condition row ends up as MSSQL, since MSSQL is both the default and the
                // only case handled.
                DbServerType DatabaseType = DbServerType.MSSQL;

                switch (section[indexName, "Database Type"])
                {
                    case "SQL":
                        DatabaseType = DbServerType.MSSQL;
                        break;
                }

                conditionRowList.Add(new ConditionRow(DatabaseType));
            }
        }

        public RatingValue Rating(string supportedRelease, DbServerType dbType)
        {
            RatingValue rtnValue = RatingValue.Poor;

            for (int i = 0; i < ConditionCount; i++)
            {
                if (GetConditionRow(i).DatabaseType == dbType)
                {
                    rtnValue = RatingValue.Excellent;

                    break;
                }
            }

            if (rtnValue == RatingValue.Poor)
            {
                return rtnValue;
            }

            // Reset so that matching a condition alone never yields Excellent; only a matching
            // rule row sets the final rating.
            rtnValue = RatingValue.Poor;

            for (int i = 0; i < RuleCount; i++)
            {
                RuleRow ruleRow = GetRuleRow(i);

                // IndexOf greater than zero counts as a pattern only when the asterisk is not the
                // first character; a pattern starting with an asterisk falls through to the exact
                // test. Replace removes every asterisk. Example: pattern 8.0* becomes prefix 8.0,
                // which matches 8.01 but not 9.0.
                if (ruleRow.SupportedRelease.IndexOf("*") > 0)
                {
                    if (!supportedRelease.StartsWith(ruleRow.SupportedRelease.Replace("*", "")))
                    {
                        // A prefix row that does not match skips the exact comparison and moves on
                        // to the next row.
                        continue;
                    }
                    rtnValue = ruleRow.Rating;
                    break;
                }

                // Exact, case-sensitive comparison. The first matching row wins, so the row order
                // in the section sets precedence.
                if (supportedRelease.Equals(ruleRow.SupportedRelease))
                {
                    rtnValue = ruleRow.Rating;

                    break;
                }
            }
            return rtnValue;
        }
    }
}
