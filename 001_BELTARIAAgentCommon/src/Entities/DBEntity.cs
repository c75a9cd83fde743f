using System.Text;
using System.Xml;

using BELTARIA.Agent.Common.Entities.ORMapping;

namespace BELTARIA.Agent.Common.Entities
{
    /// <summary>
    /// This is a base class for all subentity classes.
    /// </summary>
    [EntityMapping(string.Empty)]
    public abstract class DBEntity : VersionableEntity
    {
        #region Constructor
        /// <summary>
        /// Constructor - Construct an empty entity.
        /// </summary>
        public DBEntity()
            : base()
        {
        }
        #endregion

        # region Method
        /// <summary>
        /// Fills this instance from XML and returns it, so calls can be chained.
        /// </summary>
        public abstract DBEntity Load(XmlNode xmlNode);
        /// <summary>
        /// Serializes the entity as an XML fragment.
        /// </summary>
        public abstract StringBuilder ToXML();
        #endregion
    }
}
