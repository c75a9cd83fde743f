/*
 * Maps the "userList" section of the "Users" configuration to a list of User objects, one per
 * property group. The group name is the user name, and the group holds the Password and Email
 * values. ConfigToObject rebuilds the whole list from the section. ObjectToConfig writes back only
 * new or dirty users, and only the properties reported as changed. ClearBeforeSave empties every
 * group in the section. GetUser looks a user up by exact name.
 */
using System;
using System.Collections.Generic;

namespace BELTARIA.Agent.Common.Entities
{
    /// <summary>
    /// User account configuration.
	/// </summary>
    [Serializable]
    public class UserConfig : ConfigEntity
    {
        #region properties

        /// <summary>
        /// The user list
        /// </summary>
        public List<User> Users
        {
            get { return this.users; }
            set
            {
                UpdateProperty<User>("users", value);
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Get user by user name.
        /// </summary>
        /// <param name="userName">User name</param>
        /// <returns>User account.</returns>
        public User GetUser(string userName)
        {
            if (this.users == null)
            {
                // A null list is reported as an error, while an unknown name yields null below.
                throw new EntityException("NULL user list");
            }

            foreach (User u in this.users)
            {
                // String equality here is ordinal and case-sensitive, so "Admin" does not match
                // "admin". If names repeat, the first match wins.
                if (u.Name == userName)
                {
                    return u;
                }
            }

            return null;
        }

        #endregion
    
        #region member variables

        /// <summary>
        /// The user list.
        /// </summary>
        private List<User> users = new List<User>();

        #endregion

        #region override methods

        protected override string ConfigName
        {
            get { return "Users"; }
        }

        protected override string ConfigSectionName
        {
            get { return "userList"; }
        }

        protected override void ClearBeforeSave()
        {
            Section.PropertyGroupList.Clear();
        }

        protected override void ConfigToObject()
        {
            // Load user list
            List<string> userNames = this.Section.GetPropertyGroupNames();
            // Clearing first keeps a reload from appending the same users again.
            this.users.Clear();
            foreach (string userName in userNames)
            {
                User u = new User();
                u.Name = userName;
                u.Password = this.Section[userName, "Password"];
                u.Email = this.Section[userName, "Email"];
                users.Add(u);
            }
        }

        protected override void ObjectToConfig()
        {
            // Write dirty subitems.
            foreach (User u in users)
            {
                // A user that is neither new nor dirty writes nothing here.
                if (u.IsNew || u.IsDirty)
                {
                    if (u.IsPropertyChanged("Password"))
                    {
                        Section[u.Name, "Password"] = u.Password;
                    }

                    if (u.IsPropertyChanged("Email"))
                    {
                        Section[u.Name, "Email"] = u.Email;
                    }
                }
            }
        }

        #endregion

    
    
        #region ICloneable Members

        /// <summary>
        /// Deep copy: each user is cloned, so edits to the copy's users leave the original's
        /// untouched. A null list stays null.
        /// </summary>
        public override object Clone()
        {
            UserConfig result = new UserConfig();
            if (this.users == null)
            {
                result.users = null ;
            }
            else
            {
                result.users = new List<User>();

                foreach (User u in this.users)
                {
                    result.users.Add((User)u.Clone());
                }
            }

            return result;
        }

        #endregion
    }
}
