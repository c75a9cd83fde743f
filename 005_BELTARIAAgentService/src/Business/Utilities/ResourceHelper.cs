/*
 * Supplies the service's string resources: the shared Current instance hands
 * AbstractResourceHelper the ServiceResources manager to read from.
 */
using System.Resources;
using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Service.Business.Utilities
{
    /// <summary>
    /// Resource helper over the service's resources (ServiceResources)
    /// </summary>
    public class ResourceHelper : AbstractResourceHelper
    {
        /// <summary>
        /// One instance, created at type load, serves every caller through Current.
        /// </summary>
        private static ResourceHelper current = new ResourceHelper();

        public static ResourceHelper Current
        {
            get { return current; }
        }

        protected override ResourceManager InnerResourceManager
        {
            get { return ServiceResources.ResourceManager; }
        }
    }
}
