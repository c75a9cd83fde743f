/*
 * Handler for the overview view; refreshing loads no data and only raises OnRefreshed so
 * subscribed forms redraw.
 */
using System;
using BELTARIA.Agent.Common.Utilities;
namespace BELTARIA.Agent.Console
{
    /// <summary>
    /// Overview message handler
    /// </summary>
    public class OverviewHandler : AbstractHandler
    {
        public const int MaxOverviewItemCount = 6;

        #region AbstractHandler
        public override void Refresh()
        {
            FireRefreshEvent();
        }
        #endregion
    }
}
