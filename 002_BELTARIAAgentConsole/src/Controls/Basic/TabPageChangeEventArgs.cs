/*
 * Carries the tab being left and the tab about to be shown in a tab change. Cancel is a plain
 * public field that stays false unless someone sets it.
 */
using System;
using System.Windows;
using System.Windows.Forms;

namespace BELTARIA.Agent.Console.Controls.Basic
{
   public class TabPageChangeEventArgs:EventArgs 
    {
       private TabPage _Selected;
       /// <summary>
       /// Holds the tab passed in as NextTab.
       /// </summary>
       private TabPage _PreSelected;

       public bool Cancel;

       public TabPage CurrentTab
       {
        get { return _Selected; }
       }
   
        public TabPage NextTab
        {
            get { return _PreSelected; }
        }

       public TabPageChangeEventArgs(TabPage CurrentTab,TabPage NextTab)
        {
            _Selected = CurrentTab;
            _PreSelected = NextTab;
        }
    }
}
