/*
 * Holds paging state (page count, page size and a current page starting at 1) plus event arguments
 * that pair a navigation direction with that state. Each navigation method changes currentPage and
 * returns the new value.
 */
using System;

namespace BELTARIA.Agent.Console.Controls.Basic
{
    public class PageEventArgs : EventArgs
    {
        /// <summary>
        /// The only constructor overwrites this initial value.
        /// </summary>
        private PageNavigator navigator = PageNavigator.Next;
        private PageSettings pageSettings;

        public PageNavigator Navigator
        {
            get { return navigator; }
        }
        public PageSettings PageSettings
        {
            get { return pageSettings; }
            set { pageSettings = value; }
        }

        public PageEventArgs(PageNavigator navigator, PageSettings pageSettings)
        {
            this.navigator = navigator;
            this.pageSettings = pageSettings;
        }
    }

    public class PageSettings
    {
        private int pageCount;
        private int pageSize;
        private int currentPage;

        public int PageCount
        {
            get { return pageCount; }
            set { pageCount = value; }
        }
        public int PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }
        public int CurrentPage
        {
            get { return currentPage; }
            set { currentPage = value; }
        }

        public int First()
        {
            currentPage = 1;
            return currentPage;
        }
        /// <summary>
        /// Stops at 1, so calling it on page 1 returns 1.
        /// </summary>
        public int Previous()
        {
            if (currentPage > 1)
                currentPage--;
            return currentPage;
        }
        /// <summary>
        /// Stops at pageCount: with pageCount 3 and currentPage 3 it returns 3 unchanged.
        /// </summary>
        public int Next()
        {
            if (currentPage < pageCount)
                currentPage++;
            return currentPage;
        }
        /// <summary>
        /// Takes pageCount as given, so a count of 0 makes the current page 0.
        /// </summary>
        public int Last()
        {
            currentPage = pageCount;
            return currentPage;
        }
        /// <summary>
        /// No range check; any page number is stored and returned as passed.
        /// </summary>
        public int Browse(int page)
        {
            currentPage = page;
            return currentPage;
        }
    }
}
