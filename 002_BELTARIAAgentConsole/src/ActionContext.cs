/*
 * Builds action contexts from a backslash-separated action path: the first segment picks the
 * context kind, and the second, where used, goes to a subtype's factory with a menu flag. A "View"
 * prefix is stripped and the remainder parsed again. Each context reaches the task and result
 * handlers through MainConsole.Instance rather than holding its own references.
 */
using System;

namespace BELTARIA.Agent.Console {
    internal class ActionContext  {
        /// <summary>
        /// Only subtypes can set this; plain contexts made by Create leave it false.
        /// </summary>
        protected bool isFromMenu;

        public static ActionContext Create(string parameters) {
            // Example: "Tasks-Menu\Foo" splits into "Tasks-Menu" and "Foo", giving
            // FilterTaskActionContext.Create("Foo", true).
            string[] part = parameters.Split('\\');
            switch(part[0]) {
                // System.XXX
                case "System":
                    // Cases that read part[1] throw IndexOutOfRangeException when the path has no
                    // second segment; only "View" checks the length first.
                    return CreateSystemActionContext(part[1]);
                case "TaskAction":
                    return new TaskActionContext();
                case "ResultAction":
                    return new ResultActionContext();
                // FilterTask.XXX
                case "Tasks":
                    return FilterTaskActionContext.Create(part[1], false);
                case "Tasks-Menu":
                    return FilterTaskActionContext.Create(part[1], true);
                // FilterResult.XXX
                case "Results":
                    return FilterResultActionContext.Create(part[1], false);
                case "Results-Menu":
                    return FilterResultActionContext.Create(part[1], true);
                // Views
                case "View":
                    if(part.Length < 2)
                        throw new ArgumentException("Invalid ActionContext, parameters:" + parameters);
                    // Drops the first segment and recurses, so "View\Tasks\Foo" is handled as
                    // "Tasks\Foo", and View prefixes can nest.
                    return ActionContext.Create(parameters.Substring(parameters.IndexOf('\\') + 1));
                // Configuration.XXX
                case "Configuration":
                    return ConfigActionContext.Create(part[1], false);
                case "Configuration-Menu":
                    return ConfigActionContext.Create(part[1], true);
                // Help
                case "Help":
                    return new ActionContext();
            }
            throw new ArgumentException("Invalid ActionContext, parameters:" + parameters);
        }
        
        /// <summary>
        /// Retrieve and Import yield task contexts and Upload a result context; unknown names fall
        /// through to the ArgumentException.
        /// </summary>
        private static ActionContext CreateSystemActionContext(string parameters) {
            switch(parameters) {
                case "Retrieve":
                case "Import":
                    return new TaskActionContext();
                case "Upload":
                    return new ResultActionContext();
                case "Exit":
                case "OpenConsole":
                case "Logout":
                    return new ActionContext();
            }
            throw new ArgumentException("Invalid ActionContext, parameters:" + parameters);
        }

        /// <summary>
        /// Read on every access, so handler lookups always follow the current MainConsole.Instance.
        /// </summary>
        internal MainConsole SourceForm {
            get {
                return MainConsole.Instance;                
            }
        }
        
        internal TaskHandler TaskHandler {
            get {
                return SourceForm.TaskHandler;
            }
        }

        internal ResultHandler ResultHandler  {
            get {
                return SourceForm.ResultHandler;                
            }
        }

        internal bool IsFromMenu {
            get {
                return isFromMenu;
            }
        }
    }
}
