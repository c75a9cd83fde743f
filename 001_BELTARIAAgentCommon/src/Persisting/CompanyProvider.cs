/*
 * Loads, saves and deletes the corruption flag records that belong to a company, linked by
 * CompanyID. Each operation requires a company with an ID above zero and throws PersistException
 * otherwise. The AllChildren methods are the entry points and combine each child operation's
 * result with &=, so they report true only if every step succeeded.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.DataAccessing;

namespace BELTARIA.Agent.Common.Persisting
{
    /// <summary>
    /// CompanyProvider
    /// </summary>
    public class CompanyProvider : EntityProvider<CompanyEntity>
    {
        public CompanyProvider(DataAccesser dataAccesser)
            : base(dataAccesser)
        {
        }

        #region Load
        public bool LoadAllChildren(CompanyEntity company)
        {
            bool loadResult = true;

            loadResult &= LoadCorruptionFlag(company);

            return loadResult;
        }

        public bool LoadCorruptionFlag(CompanyEntity company)
        {
            if (company == null || company.ID <= 0)
            {
                throw new PersistException("Invalid Company object");
            }

            EntityProvider<CorruptionFlagEntity> cfProvider = new EntityProvider<CorruptionFlagEntity>(DataAccesser);
            // The ID is an integer, so concatenating it yields a clause such as "WHERE CompanyID =
            // 42".
            List<CorruptionFlagEntity> cfs = cfProvider.GetEntities("WHERE CompanyID = " + company.ID);

            // When no rows are found, the method returns false and leaves company.CorruptionFlags
            // as it was.
            if (cfs == null || cfs.Count <= 0)
            {
                return false;
            }

            company.CorruptionFlags = cfs;
            return true;
        }
        #endregion


        #region Save
        public bool SaveAllChildren(CompanyEntity company)
        {
            return SaveAllChildren(company, true);
        }

        public bool SaveAllChildren(CompanyEntity company, bool overwritten)
        {
            bool saveResult = true;

            // Overwriting first deletes every stored flag for the company and resets the
            // children's IDs, so the save below inserts them again instead of updating removed
            // rows.
            if (overwritten)
            {
                DeleteAllChildren(company);
            }

            saveResult &= SaveCorruptionFlags(company);

            return saveResult;
        }

        public bool SaveCorruptionFlags(CompanyEntity company)
        {
            if (company == null || company.ID <= 0)
            {
                throw new PersistException("Invalid Company object");
            }

            List<CorruptionFlagEntity> cfs = company.CorruptionFlags;

            // Having nothing to save counts as success.
            if (cfs == null || cfs.Count <= 0)
            {
                return true;
            }
            
            EntityProvider<CorruptionFlagEntity> cfProvider = new EntityProvider<CorruptionFlagEntity>(DataAccesser);

            bool saveResult = true;

            // &= on bool still evaluates its right side, so a failed save does not stop the
            // remaining flags from being saved.
            foreach (CorruptionFlagEntity cf in cfs)
            {
                // Each child is linked to the parent before saving, so flags created without a
                // CompanyID still land under this company.
                cf.CompanyID = company.ID;
                saveResult &= cfProvider.Save(cf);
            }

            return saveResult;
        }
        #endregion

        #region Delete
        public bool DeleteAllChildren(CompanyEntity company)
        {
            bool restult = true;

            // DeleteCorruptionFlags throws for a null company, so company is never null past this
            // line.
            restult &= DeleteCorruptionFlags(company);

            // reset ID after delete, other wise when the entity was saved again, it turns to update statement that will result update failed.
            if (company.CorruptionFlags != null)
            {
                foreach (DBEntity child in company.CorruptionFlags)
                {
                    child.ID = 0;
                }
            }

            return restult;

        }

        public bool DeleteCorruptionFlags(CompanyEntity company)
        {
            if (company == null || company.ID <= 0)
            {
                throw new PersistException("Invalid Company object");
            }

            String sql = "DELETE CorruptionFlag WHERE CompanyID = " + company.ID;

            return DataAccesser.ExecuteNonQueryScript(sql).Success;
        }
        #endregion
    }
}
