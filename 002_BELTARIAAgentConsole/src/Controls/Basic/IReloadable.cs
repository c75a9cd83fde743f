using System;

namespace BELTARIA.Agent.Console.Controls.Basic
{
    /// <summary>
    /// Indicates that the object can reload its data
    /// </summary>
    interface IReloadable
    {
        void Reload();
    }
}
