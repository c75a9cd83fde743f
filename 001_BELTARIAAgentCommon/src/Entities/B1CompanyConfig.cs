/*
 * Holds a list of company entities and derives the enabled subset on demand. Clearing dirty state
 * and cloning both reach into each company, not just this object. The setter passes the new list
 * to UpdateProperty under the name "companies" rather than assigning the field.
 */
using System;
using System.Collections.Generic;


namespace BELTARIA.Agent.Common.Entities
{
    [Serializable]
    public class B1CompanyConfig : ConfigEntity
    {
        private List<CompanyEntity> companies = new List<CompanyEntity>();
        private List<CompanyEntity> selectedCompanies = new List<CompanyEntity>();

        public List<CompanyEntity> Companies
        {
            get
            {
                return companies;
            }
            set
            {
                UpdateProperty<CompanyEntity>("companies", value);
            }
        }

        public List<CompanyEntity> SelectedCompanies
        {
            get 
            {
                // The same list instance is cleared and refilled on every get, so a list returned
                // earlier changes when the property is read again; with A enabled and B disabled,
                // each read yields [A].
                selectedCompanies.Clear();

                foreach (CompanyEntity company in companies)
                {
                    if (company.Enabled)
                    {
                        selectedCompanies.Add(company);
                    }
                }

                return selectedCompanies;
            }
        }

        public override void ResetDirty()
        {
            base.ResetDirty();
            // Each company is reset after the base, so no company stays dirty once this returns.
            foreach (CompanyEntity company in companies)
            {
                company.ResetDirty();
            }
        }

        #region IClone
        public override object Clone()
        {
            B1CompanyConfig copiedObject = new B1CompanyConfig();

            // Only companies are copied; selectedCompanies needs no copy because its getter
            // rebuilds it from companies.
            if (companies == null)
            {
                copiedObject.companies = null;
            }
            else
            {
                copiedObject.companies = new List<CompanyEntity>();
                foreach (CompanyEntity company in companies)
                {
                    // Each company is cloned, so edits to a company in the copy don't reach this
                    // object's companies.
                    copiedObject.companies.Add((CompanyEntity)company.Clone());
                }
            }

            return copiedObject;
        }
        #endregion

        #region Implementation of ConfigEntity
        protected override void ConfigToObject()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override void ObjectToConfig()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override string ConfigName
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        protected override string ConfigSectionName
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }
        #endregion
    }
}
