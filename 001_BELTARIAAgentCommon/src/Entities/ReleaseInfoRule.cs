/*
 * Rates a release number using two tables read from a configuration section. Value rows (RV_n)
 * describe each known release with its Supported and New Release Available codes and an
 * end-of-support date. Rule rows (RR_n) map a pair of those codes to a rating. Rating finds the
 * value rows for the release and returns Poor once support has ended; otherwise it takes the
 * rating of the rule row whose codes match.
 */
using System;
using System.Collections.Generic;

using BELTARIA.Agent.Common.Configuration;
using System.Globalization;
using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Common.Entities
{
    public class ReleaseInfoRule
    {
        private int ruleRowCount = 0;
        private int valueRowCount = 0;

        internal int RuleCount
        {
            get { return ruleRowCount; }
        }

        internal RuleRow GetRuleRow(int index)
        {
            return ruleRowList[index];
        }

        public int ValueCount
        {
            get { return valueRowCount; }
        }

        internal ValueRow GetValueRow(int index)
        {
            return valueRowList[index];
        }

        private List<RuleRow> ruleRowList = new List<RuleRow>();
        private List<ValueRow> valueRowList = new List<ValueRow>();

        internal ReleaseInfoRule(BELTARIAConfigSection section)
        {
            ruleRowCount = int.Parse(section["RatingRuleCount"]);
            for (int rowIndex = 0; rowIndex < ruleRowCount; rowIndex++)
            {
                string groupName = string.Format("RR_{0}", rowIndex);
                // Supported and New Release Available are integer codes compared for equality with
                // the value rows, not ranges.
                int supported = int.Parse(section[groupName, "Supported"]);
                int newReleaseAvailable = int.Parse(section[groupName, "New Release Available"]);
                RatingValue ratingValue = RatingValue.Excellent;
                // Same letter mapping as the other rating tables: R is Poor, Y is Acceptable, G is
                // Excellent, and anything else stays Excellent.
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
                ruleRowList.Add(new RuleRow(supported, newReleaseAvailable, ratingValue));
            }

            valueRowCount = int.Parse(section["RatingValueCount"]);
            for (int rowIndex = 0; rowIndex < valueRowCount; rowIndex++)
            {
                string groupName = string.Format("RV_{0}", rowIndex);
                int internalRelease = int.Parse(section[groupName, "Internal Release"]);
                int supported = int.Parse(section[groupName, "Supported"]);
                string supportedUntil = section[groupName, "Supported Until"];

                // A null or empty Supported Until means open-ended support: the far-future
                // fallback keeps the row from being treated as expired.
                if (supportedUntil == null || supportedUntil.Length == 0)
                {
                    supportedUntil = "99990101";
                }

                // The text must be exactly eight digits in yyyyMMdd form or ParseExact throws; the
                // result is midnight at the start of that day.
                DateTime supportedUntilDate = DateTime.ParseExact(supportedUntil, "yyyyMMdd", CultureInfo.CurrentCulture);
                int newReleaseAvailable = int.Parse(section[groupName, "New Release Available"]);
                valueRowList.Add(new ValueRow(internalRelease, supported, supportedUntilDate, newReleaseAvailable));
            }
        }

        /// <summary>
        /// Every value row is checked, so if several rows share the release number, a later match
        /// overrides an earlier rating. The Poor break leaves the outer loop, so an expired row
        /// ends the search. With no matching release or no matching rule pair, the result stays
        /// Excellent. Example: release 7 with Supported 1, New Release Available 0 and a future
        /// date takes the rating of the rule row with codes (1, 0).
        /// </summary>
        public RatingValue Rating(int versionNumber)
        {
            RatingValue rating = RatingValue.Excellent;
            
            for (int valueIndex = 0; valueIndex < ValueCount; valueIndex++)
            {
                ValueRow valueRow = GetValueRow(valueIndex);
                if (versionNumber == valueRow.InternalRelease)
                {
                    // SupportedUntil is midnight of its day, so support already counts as ended
                    // during that day itself.
                    if (valueRow.SupportedUntil < DateTime.Now)
                    {
                        rating = RatingValue.Poor;
                        break;
                    }

                    for (int ruleIndex = 0; ruleIndex < RuleCount; ruleIndex++)
                    {
                        RuleRow ruleRow = GetRuleRow(ruleIndex);
                        if (valueRow.Supported == ruleRow.Supported && valueRow.NewReleaseAvailable == ruleRow.NewReleaseAvailable)
                        {
                            rating = ruleRow.Rating;
                            break;
                        }
                    }
                }
            }

            return rating;
        }

        internal struct RuleRow
        {
            public int Supported;
            public int NewReleaseAvailable;
            public RatingValue Rating;

            public RuleRow(int supported, int newReleaseAvailable, RatingValue rating)
            {
                this.Supported = supported;
                this.NewReleaseAvailable = newReleaseAvailable;
                this.Rating = rating;
            }
        }

        internal struct ValueRow
        {
            public int InternalRelease;
            public int Supported;
            public DateTime SupportedUntil;
            public int NewReleaseAvailable;

            public ValueRow(int internalRelease, int supported, DateTime supportedUntil, int newReleaseAvailable)
            {
                this.InternalRelease = internalRelease;
                this.Supported = supported;
                this.SupportedUntil = supportedUntil;
                this.NewReleaseAvailable = newReleaseAvailable;
            }

        }

    }
}
