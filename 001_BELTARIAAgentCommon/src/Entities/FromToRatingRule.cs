/*
 * Rates a decimal value against configured ranges, gated by database type. The constructor reads
 * RR_n groups, each giving a From/To range and a rating letter, and then RC_n groups, each naming
 * a database type. Rating first checks that some condition row matches the given type and returns
 * Poor if none does. Only then does it look up the value in the ranges.
 */
using System;
using System.Collections.Generic;

using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Common.Configuration;

namespace BELTARIA.Agent.Common.Entities
{
    public class FromToRatingRule
    {
        private int ruleRowCount = 0;
        private int conditionRowCount = 0;

        internal int RuleCount
        {
            get { return ruleRowCount; }
        }

        internal RuleRow GetRuleRow(int index)
        {
            return ruleRowList[index];
        }

        internal int ConditionCount
        {
            get { return conditionRowCount; }
        }

        internal ConditionRow GetConditionRow(int index)
        {
            return conditionRowList[index];
        }

        private List<RuleRow> ruleRowList = new List<RuleRow>();
        private List<ConditionRow> conditionRowList = new List<ConditionRow>();

        internal FromToRatingRule(BELTARIAConfigSection section)
        {
            // Rule rows and condition rows are counted separately, by RatingRuleCount and
            // RatingConditionCount. Both counts go through int.Parse, so a non-numeric count
            // throws here.
            ruleRowCount = int.Parse(section["RatingRuleCount"]);
            for (int rowIndex = 0; rowIndex < ruleRowCount; rowIndex++)
            {
                string groupName = string.Format("RR_{0}", rowIndex);
                decimal from = decimal.Parse(section[groupName, "From"]);
                decimal to = decimal.Parse(section[groupName, "To"]);
                RatingValue ratingValue = RatingValue.Excellent;
                // R, Y and G give Poor, Acceptable and Excellent; any other letter stays
                // Excellent.
                switch (section[groupName, "Rating"])
                {
                    case "R":
                        {
                            ratingValue = RatingValue.Poor;
                            break;
                        }
                    case "Y":
                        {
                            ratingValue = RatingValue.Acceptable;
                            break;
                        }
                    case "G":
                        {
                            ratingValue = RatingValue.Excellent;
                            break;
                        }
                    default:
                        break;
                }
                ruleRowList.Add(new RuleRow(from, to, ratingValue));
            }

            conditionRowCount = int.Parse(section["RatingConditionCount"]);
            for (int rowIndex = 0; rowIndex < conditionRowCount; rowIndex++)
            {
                string groupName = string.Format("RC_{0}", rowIndex);
                DbServerType dbType = DbServerType.MSSQL;
                // Only "SQL" is recognised, and any other text keeps the MSSQL default, so every
                // condition row ends up as MSSQL.
                switch (section[groupName, "Database Type"])
                {
                    case "SQL":
                        {
                            dbType = DbServerType.MSSQL;
                            break;
                        }
                }
                conditionRowList.Add(new ConditionRow(dbType));
            }
        }

        /// <summary>
        /// The condition loop only detects a matching type: rating is reset to Poor before the
        /// range scan, so the Excellent it sets is not what gets returned. Ranges include From and
        /// exclude To, and the first hit wins. Example: ranges [0,50) Poor and [50,100) Excellent
        /// with an MSSQL condition give Excellent for 50 with MSSQL, Poor for 49, and Poor for 150
        /// because no range holds it.
        /// </summary>
        public RatingValue Rating(decimal fromTo, DbServerType dbType)
        {
            RatingValue rating = RatingValue.Poor;

            //check rating condition
            for (int conditionIndex = 0; conditionIndex < ConditionCount; conditionIndex++)
            {
                ConditionRow conditionRow = GetConditionRow(conditionIndex);
                if (conditionRow.DatabaseType == dbType)
                {
                    rating = RatingValue.Excellent;
                    break;
                }
            }

            // No condition row matched dbType, which includes the case of an empty condition
            // table, so the ranges are not consulted.
            if (rating == RatingValue.Poor)
            {
                return rating;
            }

            //initialize rating value
            rating = RatingValue.Poor;

            //check rating rule
            rating = RatingValue.Poor;

            for (int ruleIndex = 0; ruleIndex < RuleCount; ruleIndex++)
            {
                RuleRow ruleRow = GetRuleRow(ruleIndex);
                if (fromTo >= ruleRow.From && fromTo < ruleRow.To)
                {
                    rating = ruleRow.Rating;
                    break;
                }
            }
            return rating;
        }

        internal struct RuleRow
        {
            public decimal From;
            public decimal To;
            public RatingValue Rating;

            public RuleRow(decimal from, decimal to, RatingValue rating)
            {
                this.From = from;
                this.To = to;
                this.Rating = rating;
            }

        }
    }
}
