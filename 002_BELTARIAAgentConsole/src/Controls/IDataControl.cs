using System;

namespace BELTARIA.Agent.Console.Controls
{
    /// <summary>
    /// Each control binding data should implement this interface
    /// </summary>
    interface IDataControl
    {
        Boolean IsDirty();
        Boolean IsValid();
        Object BindingData { get; set; }
    }
}
