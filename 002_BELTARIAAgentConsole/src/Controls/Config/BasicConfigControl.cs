using System;
using System.Collections.Generic;

using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Remoting;

namespace BELTARIA.Agent.Console.Controls.Config
{
    /// <summary>
    /// Base of the configuration pages. BindingData takes the settings to show (kept as a copy
    /// to compare with) and gives back the same settings with the page's edits written in.
    /// </summary>
    public class BasicConfigControl : BELTARIABasicControl, IDataControl
    {
        protected List<ConfigEntity> configurationList;
        protected List<ConfigEntity> originConfigurationList;
        protected TaskMgrService taskService = new TaskMgrService();

        #region IDataControl

        public object BindingData
        {
            get
            {
                if (configurationList != null && configurationList.Count > 0)
                {
                    ControlToData();
                }
                return configurationList;
            }
            set
            {
                configurationList = value as List<ConfigEntity>;
                originConfigurationList = CloneList(configurationList);
                DataToControl();
            }
        }

        public virtual bool IsDirty()
        {
            return false;
        }

        public virtual bool IsValid()
        {
            return true;
        }

        #endregion

        /// <summary>
        /// Called after the settings were saved: what is saved becomes what later edits compare with.
        /// </summary>
        public virtual void OnSaved()
        {
            originConfigurationList = CloneList(configurationList);
        }

        protected virtual void DataToControl()
        {
        }

        protected virtual void ControlToData()
        {
        }

        protected virtual void ValidateData(object value)
        {
        }

        private static List<ConfigEntity> CloneList(List<ConfigEntity> list)
        {
            if (list == null)
            {
                return null;
            }
            List<ConfigEntity> result = new List<ConfigEntity>();
            foreach (ConfigEntity config in list)
            {
                result.Add(config == null ? null : (ConfigEntity)config.Clone());
            }
            return result;
        }
    }
}
