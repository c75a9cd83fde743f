/*
 * Plain account record holding a name, a password and an e-mail address, each set through
 * UpdateProperty. UserConfig builds these records from configuration groups and copies them with
 * Clone.
 */
using System;

namespace BELTARIA.Agent.Common.Entities
{
    [Serializable()]
    public class User : Entity, ICloneable
    {
        #region properties

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get { return this.name; }
            set
            {
                UpdateProperty("name", value);
            }
        }

        /// <summary>
        /// Password
        /// </summary>
        public string Password
        {
            get { return this.password; }
            set
            {
                UpdateProperty("password", value);
            }
        }

        /// <summary>
        /// Email address
        /// </summary>
        public string Email
        {
            get { return this.email; }
            set
            {
                UpdateProperty("email", value);
            }
        }

        #endregion

        #region member variables

        /// <summary>
        /// Name
        /// </summary>
        private string name;

        /// <summary>
        /// Password
        /// </summary>
        private string password;

        /// <summary>
        /// Email address
        /// </summary>
        private string email;

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Assigns the three fields directly instead of using the setters, so UpdateProperty is not
        /// called for the copy. Both objects then reference the same string instances.
        /// </summary>
        public object Clone()
        {
            User result = new User();
            result.name = this.name;
            result.password = this.password;
            result.email = this.email;

            return result;
        }

        #endregion
    }
}
