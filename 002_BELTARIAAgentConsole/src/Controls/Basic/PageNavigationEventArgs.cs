/*
 * Declares the page navigation event signature and the navigator positions it can target,
 * including Browse.
 */
using System;

namespace BELTARIA.Agent.Console.Controls.Basic
{
    public delegate void PageNavigationDelegate(Object sender, PageEventArgs e);

    public enum PageNavigator { First, Previous, Next, Last, Browse };
}
