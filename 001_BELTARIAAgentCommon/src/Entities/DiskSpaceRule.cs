/*
 * Rates disk space from a table of rule rows read from a configuration section. The constructor
 * reads RatingRuleCount and then groups RR_0, RR_1 and so on. Each group gives a free-space range,
 * a free/total ratio range and a rating letter. Rating scans the rows in order and returns the
 * first row whose two ranges both contain the inputs.
 */
using System.Collections.Generic;

using BELTARIA.Agent.Common.Configuration;
using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Common.Entities
{
    public class DiskSpaceRule
    {
        private int ruleRowCount = 0;

        internal int RuleCount
        {
            get { return ruleRowCount; }
        }

        internal RuleRow GetRuleRow(int index)
        {
            return ruleRowList[index];
        }

        private List<RuleRow> ruleRowList = new List<RuleRow>();

        internal DiskSpaceRule(BELTARIAConfigSection section)
        {
            // RatingRuleCount decides how many RR_n groups are read. A count of zero leaves the
            // table empty, and any text that int.Parse or decimal.Parse rejects throws from the
            // constructor.
            ruleRowCount = int.Parse(section["RatingRuleCount"]);
            for (int rowIndex = 0; rowIndex < ruleRowCount; rowIndex++)
            {
                string groupName = string.Format("RR_{0}", rowIndex);
                decimal diskFreeFrom = decimal.Parse(section[groupName, "DiskFreeFrom"]);
                decimal diskFreeTo = decimal.Parse(section[groupName, "DiskFreeTo"]);
                decimal freeDivTotalFrom = decimal.Parse(section[groupName, "Free/TotalFrom"]);
                decimal freeDivTotalTo = decimal.Parse(section[groupName, "Free/TotalTo"]);

                RatingValue ratingValue = RatingValue.Excellent;
                // R maps to Poor, Y to Acceptable and G to Excellent; any other letter keeps the
                // Excellent default.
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
                ruleRowList.Add(new RuleRow(diskFreeFrom, diskFreeTo, freeDivTotalFrom, freeDivTotalTo, ratingValue));
            }
        }

        /// <summary>
        /// Both ranges include From and exclude To, and the first matching row wins; with no match
        /// or an empty table the result is Acceptable. Example: rows with free ranges [0,10) Poor
        /// and [10,100) Excellent, each with ratio range [0,1), give Poor for diskFree 5 and ratio
        /// 0.5, and Excellent for diskFree 10 and ratio 0.5.
        /// </summary>
        public RatingValue Rating(decimal diskFree, decimal freeDivTotal)
        {
            RatingValue rating = RatingValue.Acceptable;
            for (int ruleIndex = 0; ruleIndex < RuleCount; ruleIndex++)
            {
                RuleRow ruleRow = GetRuleRow(ruleIndex);
                if (diskFree >= ruleRow.DiskFreeFrom && diskFree < ruleRow.DiskFreeTo
                    && freeDivTotal >= ruleRow.FreeDivTotalFrom && freeDivTotal < ruleRow.FreeDivTotalTo)
                {
                    rating = ruleRow.Rating;
                    break;
                }
            }
            return rating;
        }

        internal struct RuleRow
        {
            public decimal DiskFreeFrom;
            public decimal DiskFreeTo;
            public decimal FreeDivTotalFrom;
            public decimal FreeDivTotalTo;
            public RatingValue Rating;

            public RuleRow(decimal diskFreeFrom, decimal diskFreeTo, decimal freeDivTotalFrom, decimal freeDivTotalTo, RatingValue rating)
            {
                this.DiskFreeFrom = diskFreeFrom;
                this.DiskFreeTo = diskFreeTo;
                this.FreeDivTotalFrom = freeDivTotalFrom;
                this.FreeDivTotalTo = freeDivTotalTo;
                this.Rating = rating;
            }

        }
    }
}
