/*
 * Base for workflow language elements that read themselves from XML and write themselves back.
 * Each instance carries its own register mapping element names to entity types, and
 * GenerateLoadable uses it to instantiate the entity for a child node by its name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime;
using System.Reflection;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Service.Properties;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Language
{
    public abstract class Loadable
    {
        public abstract void Load(XmlNode xmlNode);
        public abstract StringBuilder ToXML();

        /// <summary>
        /// Keys are compared case-sensitively, so "Sub" and "sub" are different elements.
        /// </summary>
        public Dictionary<String, Type> loadRegister = new Dictionary<string, Type>();

        public Loadable()
        {
            loadRegister.Add("call-step", typeof(CallStepEntity));
            loadRegister.Add("call-sub", typeof(CallSubEntity));
            loadRegister.Add("loop", typeof(LoopEntity));
            loadRegister.Add("choose", typeof(ChooseEntity));
            loadRegister.Add("Main", typeof(MainEntity));
            loadRegister.Add("Sub", typeof(SubEntity));
            loadRegister.Add("halt", typeof(HaltEntity));
            loadRegister.Add("return", typeof(ReturnEntity));
        }

        public void RegisterLoadType(string element, Type type)
        {
            // Dictionary.Add throws on a name already registered, including the eight built-in
            // ones, and the registration affects only this instance.
            loadRegister.Add(element, type);
        }

        public Type GetLoadType(string element)
        {
            Type result;
            loadRegister.TryGetValue(element, out result);
            if (result == null)
            {
                LogManager.Logger.Error(String.Format("Can not find Load type for element {0}",element));
                throw new WFLanguageException(Properties.BELTARIAAgentService.WF_Language_LoadCannotFindLoadType, element);
            }
            return result;
        }

        public Loadable GenerateLoadable(string element)
        {
            // The registered type needs a public parameterless constructor, and a type that is not
            // a Loadable yields null here.
            return GetLoadType(element).GetConstructor(Type.EmptyTypes).Invoke(null)
                as Loadable;
        }
    }


}
