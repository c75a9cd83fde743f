/*
 * Declares a callback that takes the AbstractHandler whose data is being refreshed.
 */
using System;

namespace BELTARIA.Agent.Console
{
    public delegate void HandlerDataRefreshDelegate(AbstractHandler handler);
}
