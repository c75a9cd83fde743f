/*
 * Keeps an in-memory list of company entities that is backed by the database and kept in step with
 * the B1 server's company list. Init loads the stored companies with their children and merges
 * them by database name against the list from B1ServerProxy. It then attaches each company's
 * latest system status report and the rating read from that report's XML. Public reads and writes
 * lock on the list field. Writes change the list first and then persist through a SqlDataAccesser.
 * The constructor leaves the list empty until Init or FindAll fills it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using BELTARIA.Agent.Common.DataAccessing;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Service.Business.B1ServerProxy;


namespace BELTARIA.Agent.Service.TaskManagement
{
	/// <summary>
	/// CompanyManager class
	/// </summary>
	public class CompanyManager :CacheContainer
	{
		/// <summary>
		/// Static, so every CompanyManager instance logs through the same logger.
		/// </summary>
		protected static ILogger logger = LogManager.Logger;
        /// <summary>
        /// The cached companies; the public methods also lock on this list, and LoadAll swaps in a
        /// new list object after a successful load.
        /// </summary>
        List<CompanyEntity> companyEntityList = new List<CompanyEntity>();
        
		public CompanyManager()
		{
		}

		public void Init()
		{
            logger.Info("Initializing company manager...");
            lock (companyEntityList)
            {
                Refresh();
            }
		}

        /// <exception cref="PersistException"></exception>
        /// <exception cref="IOException"></exception>
        /// <exception cref="WebException"></exception>
        private void Refresh()
        {
            // LastUpdateSuccess becomes true only after both the database load and the B1 merge
            // finish; any exception sets it false, is logged and is rethrown to the caller.
            try
            {
                logger.Info("Loading companies...");
                LoadAll();

                logger.Info("Synchronizing companies with B1 SRGC table...");
                RefreshFromB1();
                LastUpdateSuccess = true;

                logger.Info("Companies loaded.");
            }
            catch (Exception ex)
            {
                logger.Error("Refresh companies failed", ex);
                LastUpdateSuccess = false;
                throw;
            }
        }


        /// <exception cref="IOException"></exception>
        /// <exception cref="WebException"></exception>
        private void RefreshFromB1()
        {
            // Merging comes before loading reports, so reports are attached to the company set as
            // it stands after adds and removals.
            IList<CompanyEntity> retrivedCompanys = B1ServerProxy.GetB1CompanyList();
            MergeCompanies(retrivedCompanys);
            LoadLastSystemStatusReports();
        }

        private void MergeCompanies(IList<CompanyEntity> retrivedCompanys)
        {
            logger.Info("Merging companies...");

            // Every cached company starts as invalid; those matched by database name against the
            // B1 list are marked valid again, and the ones still invalid are removed at the end.
            foreach (CompanyEntity c in companyEntityList)
            {
                c.IsValid = false;
            }

            foreach (CompanyEntity retrivedCompany in retrivedCompanys)
            {
                bool foundMatch = false;
                
                foreach (CompanyEntity c in companyEntityList)
                {
                    // Matching uses string equality on DbName, which is ordinal and
                    // case-sensitive.
                    if (c.DbName == retrivedCompany.DbName)
                    {
                        c.IsValid = true;
                        retrivedCompany.IsValid = true;
                        foundMatch = true;

                        // Only a changed Version triggers a database save. Save(c) receives the
                        // cached instance itself, so Save's reference check leaves the list
                        // unchanged and this enumeration is not disturbed; the break follows at
                        // once.
                        if (retrivedCompany.Version != c.Version)
                        {
                            c.Version = retrivedCompany.Version;
                            Save(c);
                        }
                        break;
                    }
                }

                // A B1 company with no cached match goes through Save, which appends it to the
                // list and persists it with its children.
                if (!foundMatch)
                {
                    Save(retrivedCompany);
                }
            }

            // Walking from the end keeps the indices still to visit in place while Remove deletes
            // entries; each removal also deletes the company from the database.
            for (int i = companyEntityList.Count - 1; i >= 0; i--)
            {
                CompanyEntity companyEntity = companyEntityList[i];
                if (!companyEntity.IsValid)
                {
                    Remove(companyEntity);
                }
            }

            logger.Info("Companies merged.");
        }

        public IList<CompanyEntity> FindAll()
        {
            logger.Info("Finding all companies...");

            IList<CompanyEntity> companyList;

            lock (companyEntityList)
            {
                // Each call re-syncs with B1 and reloads the status reports, so it makes the
                // remote call and the database reads every time; the value returned is the cached
                // list itself, not a copy.
                RefreshFromB1();
                companyList = companyEntityList;
            }

            return companyList;
        }
        public IList<CompanyEntity> FindSelectedCompanies()
        {
            logger.Info("Finding all selected companies...");

            lock (companyEntityList)
            {
                // Builds a new list holding only the companies whose Enabled flag is set; the
                // result is empty when none is enabled.
                List<CompanyEntity> clist = new List<CompanyEntity>();
                foreach (CompanyEntity c in companyEntityList)
                {
                    if (c.Enabled)
                        clist.Add(c);
                }
                return clist;
            }
        }

		public CompanyEntity FindByName(string dbName)
		{
			logger.Info("Finding company, database = " + dbName);

            lock (companyEntityList)
            {
                List<CompanyEntity> list = companyEntityList;
                // Linear search that returns the first company whose DbName equals the argument,
                // or null when none does.
                foreach (CompanyEntity c in list)
                {
                    if (c.DbName == dbName)
                    {
                        return c;
                    }
                }
                return null;
            }
		}

		public void Save(CompanyEntity company)
		{
            lock (companyEntityList)
            {
                // This overload always persists the company's children as well.
                Save(company, true);
            }
		}

        public void Save(CompanyEntity company, Boolean saveAllChildren)
        {
            logger.Info("Saving company, database name = " + company.DbName);
            lock (companyEntityList)
            {
                // C# locks are re-entrant, so FindByName taking the same lock on this thread does
                // not block.
                CompanyEntity c = FindByName(company.DbName);

                if (c != null)
                {
                    // When a different instance with the same DbName is cached, the passed object
                    // takes its place. The list changes before the database write, so after a
                    // failed save the list still holds the new instance.
                    if (!ReferenceEquals(company, c))
                    {
                        companyEntityList.Remove(c);
                        companyEntityList.Add(company);
                    }
                }
                else
                {
                    companyEntityList.Add(company);
                }
                using (DataAccesser accesser = new BELTARIA.Agent.Common.DataAccessing.SqlDataAccesser())
                {
                    try
                    {
                        // The company row and, when requested, its children are written in one
                        // transaction; a PersistException rolls it back, is logged and is
                        // rethrown.
                        accesser.StartTransaction();

                        CompanyProvider provider = new CompanyProvider(accesser);
                        provider.Save(company);
                        if (saveAllChildren)
                        {
                            provider.SaveAllChildren(company);
                        }
					
                        accesser.CommitTransaction();
                    }
                    catch (PersistException ex)
                    {
                        accesser.RollbackTransaction();
                        logger.Error("Save company failed, company: " + company.DbName, ex);
                        throw;
                    }
                }
            }
        }


        /// <exception cref="PersistException"></exception>
        public void Remove(CompanyEntity company)
        {
            logger.Info("Removing company, database name = " + company.DbName);
            lock (companyEntityList)
            {
                // The lookup is by DbName, so the cached entry is removed even if the caller
                // passes a different instance with the same name.
                CompanyEntity companyEntity = FindByName(company.DbName);
                if (companyEntity != null)
                {
                    // The list entry is removed before the database delete, and the delete runs
                    // without a transaction.
                    companyEntityList.Remove(companyEntity);
                    try
                    {
                        using (DataAccesser accesser = new BELTARIA.Agent.Common.DataAccessing.SqlDataAccesser())
                        {
                            CompanyProvider provider = new CompanyProvider(accesser);
                            provider.Delete(companyEntity);
                        }
                    }
                    catch (PersistException ex)
                    {
                        logger.Error("Remove company failed, company: " + company.DbName, ex);
                        throw;
                    }
                }
                else
                {
                    // A name that is not in the cache raises a plain Exception rather than being
                    // ignored.
                    throw new Exception("Trying to remove inexistent company.");
                }
            }
        }
        public void SaveAll(IList<CompanyEntity> companies)
        {
            lock (companyEntityList)
            {
                // Same valid-marking scheme as MergeCompanies. For example, with cached {A, B} and
                // incoming {A'}, where A' shares A's DbName, A' takes A's place, while B stays
                // invalid and is removed from both the list and the database.
                foreach (CompanyEntity c in companyEntityList)
                {
                    c.IsValid = false;
                }
                foreach (CompanyEntity company in companies)
                {
                    foreach (CompanyEntity c in companyEntityList)
                    {
                        if (c.DbName == company.DbName)
                        {
                            c.IsValid = true;
                            company.IsValid = true;
                            break;
                        }
                    }
                    // Every incoming company is saved with its children, whether or not it matched
                    // a cached one.
                    Save(company);
                }

                for (int i = companyEntityList.Count - 1; i >= 0; i--)
                {
                    CompanyEntity companyEntity = companyEntityList[i];
                    if (!companyEntity.IsValid)
                    {
                        Remove(companyEntity);
                    }
                }
            }
        }

        public Boolean SetCorruptionFlag(CompanyEntity company, CorruptionFlagEntity entity)
        {
            logger.Info("Setting corruption flag for company, database name = " + company.DbName);
            lock (companyEntityList)
            {
                // HealingTaskGUID identifies a flag; a second flag with the same GUID is rejected
                // with false and nothing is saved.
                foreach (CorruptionFlagEntity c in company.CorruptionFlags)
                {
                    if (c.HealingTaskGUID == entity.HealingTaskGUID)
                    {
                        return false;
                    }
                }
                company.CorruptionFlags.Add(entity);
                // Saving the company with all its children is what writes the new flag to the
                // database.
                Save(company);

                return true;
            }
        }

        public bool ResetCorruptionFlag(CompanyEntity company, CorruptionFlagEntity entity)
        {
            logger.Info("Clearing corruption flag for company, database name = " + company.DbName);
            lock (companyEntityList)
            {
                CorruptionFlagEntity entityToBeRemoved = null;
                foreach (CorruptionFlagEntity c in company.CorruptionFlags)
                {
					if (entity.HealingTaskGUID == c.HealingTaskGUID)
					{
						entityToBeRemoved = c;
						// The break right after the removal ends the loop before the enumerator
						// moves on over the changed collection.
						company.CorruptionFlags.Remove(c);
						break;
					}
                }

				if (entityToBeRemoved != null)
				{
					// Only the flag row is deleted; the company itself is not saved again. The
					// method returns false when no flag with that GUID was present.
					using (DataAccesser accesser = new BELTARIA.Agent.Common.DataAccessing.SqlDataAccesser())
					{
						EntityProvider<CorruptionFlagEntity> provider = new EntityProvider<CorruptionFlagEntity>(accesser);
						provider.Delete(entityToBeRemoved);
					}

					return true;
				}
				return false;
            }
        }


        /// <exception cref="PersistException"></exception>
        private void LoadAll()
        {
            logger.Debug("Start to get all companies.");
            // The field is replaced only after every company and its children have loaded; a
            // PersistException is logged and rethrown, and the previous list stays in place.
            List<CompanyEntity> retrivedCompanies = new List<CompanyEntity>();
            try
            {
                using (DataAccesser accesser = new BELTARIA.Agent.Common.DataAccessing.SqlDataAccesser())
                {
                    CompanyProvider provider = new CompanyProvider(accesser);
                    retrivedCompanies = provider.GetEntities();
                    foreach (CompanyEntity company in retrivedCompanies)
                    {
                        provider.LoadAllChildren(company);
                    }
                }
            }
            catch (PersistException ex)
            {
                logger.Error("load companies failed.", ex);
                throw;
            }
            companyEntityList = retrivedCompanies;
        }

        void LoadLastSystemStatusReports()
        {
            // Fixed identifier passed to the result lookup to select the system status report.
            string systemStatusReportID = "0001290086";

            lock (companyEntityList)
            {
                try
                {
                    using (DataAccesser accesser = new BELTARIA.Agent.Common.DataAccessing.SqlDataAccesser())
                    {
                        ResultProvider resultProvider = new ResultProvider(accesser);
                        foreach (CompanyEntity companyEntity in companyEntityList)
                        {
                            ResultEntity resultEntity = resultProvider.GetLastestResultByCompany(companyEntity.DbName, systemStatusReportID);
                            // Set even when no result exists, so a company without a report gets
                            // null here.
                            companyEntity.LastSystemStatusReport = resultEntity;

                            if (resultEntity != null)
                            {
                                // Stays "None" when the XML has no //Task/Overview node with a
                                // Rating attribute, or when the XML fails to load; such parse
                                // errors are only logged.
                                string rating = "None";

                                // Try to find the overview rating
                                try
                                {
                                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                                    doc.LoadXml(resultEntity.XmlContent);
                                    System.Xml.XmlNode node = doc.SelectSingleNode("//Task/Overview");
                                    if (node != null && node.Attributes["Rating"] != null)
                                    {
                                        rating = node.Attributes["Rating"].InnerText;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    logger.Error("Cannot get rating from system status report", ex);
                                }
                                // Enum.Parse is case-sensitive with this overload; for example,
                                // Rating="Excellent" yields RatingValue.Excellent. Text that names
                                // no member throws, and this method does not catch that, because
                                // the outer handler only catches PersistException.
                                companyEntity.Rating = ((RatingValue)Enum.Parse(typeof(RatingValue), rating));                       
                            }
                        }
                    }
                }
                catch (PersistException ex)
                {
                    logger.Error("load companies failed.", ex);
                    throw;
                }
            }
        }
	}
}
