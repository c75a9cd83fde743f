using System;
using System.Collections.Generic;

namespace BELTARIA.Agent.Service.TaskManagement
{
    /// <summary>
    /// The task properties that a run sets (Task.SetTaskRuntimeProperty) and its steps read as
    /// parameters.
    /// </summary>
    public static class RuntimeProperties
    {
        private static readonly List<string> names = new List<string>(new string[]
        {
            "this_entry",
            "this_full_backup",
            "this_database_name",
            "this_database_backup_path",
            "this_database_backup_drive"
        });

        public static bool IsRuntimeTaskProperty(string name)
        {
            return name != null && names.Contains(name);
        }
    }
}
