/*
 * Base for channel settings: holds the shared Enabled flag, writes it through the entity's
 * UpdateProperty, and lets subclasses override Clone.
 */
using System;

namespace BELTARIA.Agent.Common.Entities
{
    [Serializable]
    public class AgentChannelConfig : Entity, ICloneable
    {
        protected bool enabled = false;

        public bool Enabled
        {
            get { return enabled; }
            set { UpdateProperty<bool>("enabled", value); }
        }

        public virtual object Clone()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
