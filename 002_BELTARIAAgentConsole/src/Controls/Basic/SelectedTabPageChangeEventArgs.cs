/*
 * Declares the handler signature used when the selected tab page changes.
 */
using System;

namespace BELTARIA.Agent.Console.Controls.Basic
{
    public delegate void SelectedTabPageChangeEventHandler(Object sender, TabPageChangeEventArgs e);
}
