/*
 * Reads and updates users inside the stored user configuration. GetUserByName throws
 * PersistException when the configuration is null or when the lookup throws EntityException.
 * SaveUser loads the current configuration, copies the password and email onto the stored user
 * with that name, and then writes the whole configuration back. It copies no other field of the
 * passed user.
 */
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Utilities;
using static BELTARIA.Agent.Common.Utilities.Security.Cryptographer;

namespace BELTARIA.Agent.Common.Persisting
{
    public class UserProvider : ConfigProvider<UserConfig>
    {
        public User GetUserByName(string userName)
        {
            UserConfig config = GetConfig();
            if(config == null)
            {
                throw new PersistException("NULL User Config");
            }

            try
            {
                User user = config.GetUser(userName);
                return user;
            }
            catch(EntityException ex)
            {
                throw new PersistException("Cannot find the user", ex);
            }
        }

        public bool SaveUser(User user)
        {
            if(user == null)
            {
                throw new PersistException("NULL user");
            }

            UserConfig oldConfig = GetConfig();
            User oldUser = oldConfig.GetUser(user.Name);
            if(oldUser == null)
            {
                throw new PersistException("Cannot find the user " + user.Name);
            }

            // A null or empty password keeps the stored value; otherwise the new password goes
            // through HashCryptographer.Encrypt before it is stored.
            if(!string.IsNullOrEmpty(user.Password))
            {
                oldUser.Password = HashCryptographer.Encrypt(user.Password);
            }

            oldUser.Email = user.Email;

            SetConfig(oldConfig);

            return true;
        }
    }
}
