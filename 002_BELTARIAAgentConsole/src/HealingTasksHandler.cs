/*
 * Refreshes the overview section that shows company corruption data. Refresh stops early unless
 * RefreshEnabled is set. It loads the companies through GetCompanies, wraps each company that has
 * corruption flags in a CompanyBindingObject for displayData, and puts every loaded company into
 * innerData before base.Refresh runs. GetCompanies returns an empty list when the database is
 * marked unavailable or the service call fails; a failure is logged and shown through
 * ExceptionHelper.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using BELTARIA.Agent.Console.Controls;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Console.Properties;

namespace BELTARIA.Agent.Console
{
    public class HealingTasksHandler:OverviewHandler
    {
        public override void Refresh()
        {
            if (!RefreshEnabled)
            {
                LogManager.Logger.Info("Current form is not overview, no need to refresh");
                return;
            }

            LogManager.Logger.Info("Refresh Overview form");
            
            //refresh tasks display
            LogManager.Logger.Info("Display tasks, Category = Healing");

            // Never null: on failure or without a database this is an empty list, and then both
            // collections below end up empty.
            IList<CompanyEntity> companies = this.GetCompanies();
            //============================ Corruptions Preview ============================ 
            List<CompanyBindingObject> companyData = new List<CompanyBindingObject>();
            foreach (CompanyEntity company in companies)
            {
                // Null entries and companies with null CorruptionFlags are left out of the display
                // but are still added to innerData below. A company whose flag collection is empty
                // is still shown, with an UpdateCount of 0.
                if (company != null && company.CorruptionFlags != null)
                {
                    companyData.Add(new CompanyBindingObject(company));
                }
            }

            displayData = companyData;
            
            innerData = new ArrayList();
            innerData.AddRange(companies as List<CompanyEntity>);

            base.Refresh();
        }

        private IList<CompanyEntity> GetCompanies()
        {
            LogManager.Logger.Info("Get company list");

            IList<CompanyEntity> companies = new List<CompanyEntity>();

            if (!DbAvailable)
            {
                return companies;
            }

            try
            {
                // If the call throws, the empty list created above is returned after
                // ExceptionHelper has reported the error.
                companies = taskService.GetCompanies();
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning("Failed to get companies", ex);
                ExceptionHelper helper = new ExceptionHelper(ex);
                helper.Process();
            }

            return companies;
        }

        /// <summary>
        /// Read-only view of one company for displayData. Refresh only wraps non-null entities,
        /// which CompanyName and DbName rely on because they do not check for null.
        /// </summary>
        private class CompanyBindingObject
        {
            private CompanyEntity entity = null;

            public CompanyBindingObject(CompanyEntity entity)
            {
                this.entity = entity;
            }

            public string CompanyName
            {
                get { return entity.Name; }
            }

            public string DbName
            {
                get { return entity.DbName; }
            }

            public int UpdateCount
            {
                get
                {
                    if (entity.CorruptionFlags == null)
                    {
                        return 0;
                    }
                    return entity.CorruptionFlags.Count;
                }
            }

            public bool HasReport
            {
                get
                {
                    return entity != null
                        && entity.LastSystemStatusReport != null;
                }
            }

            /// <summary>
            /// Returns "N/A" when there is no report; otherwise the report's CreateTime is
            /// formatted with DateTime.ToString in the current culture.
            /// </summary>
            public string ReportDate
            {
                get
                {
                    if (!HasReport)
                    {
                        return "N/A";
                    }

                    return entity.LastSystemStatusReport.CreateTime.ToString();
                }
            }

            public RatingValue Status
            {
                get
                {
                    if (entity == null)
                    {
                        return RatingValue.None;
                    }

                    return entity.Rating;
                }
            }

            public Image StatusImage
            {
                get
                {
                    // Poor, Acceptable and Excellent map to their rating images. None, and any
                    // other value, falls back to RatingNone.
                    switch (this.Status)
                    { 
                        case RatingValue.Poor:
                            return Resources.RatingPoor;
                        case RatingValue.Acceptable:
                            return Resources.RatingGood;
                        case RatingValue.Excellent:
                            return Resources.RatingExellent;
                        default:
                            return Resources.RatingNone;
                    }
                }
            }
        }
    }
}
