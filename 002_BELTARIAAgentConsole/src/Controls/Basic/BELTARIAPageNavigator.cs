/*
 * Shows first, previous, next and last links, a "current/count" label and a page box with a Go
 * button, and turns each use into an OnPageOperation event. The paging state lives in the
 * pageSettings field, which is set through the PageSettings property. Each navigation copies
 * PageCount and PageSize into a fresh PageSettings, asks the held settings for the target page,
 * and raises the event with that new object. It then calls RefreshButtonStatus, which redraws link
 * states, label, box and tooltips from the held settings.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using BELTARIA.Agent.Common;

namespace BELTARIA.Agent.Console.Controls.Basic
{
    public partial class BELTARIAPageNavigator : UserControl
    {
        /// <summary>
        /// One ToolTip instance is reused for every refresh; RefreshButtonStatus clears it before
        /// setting new texts.
        /// </summary>
        ToolTip tip = new ToolTip();

        #region Declarations

        #region Delegates

        private PageNavigationDelegate pageNavigation;

        #endregion

        private PageSettings pageSettings;

        #endregion

        #region Constructors
        public BELTARIAPageNavigator()
        {
            InitializeComponent();

            // pageSettings is still null here, so all four links start disabled and the label
            // reads "0/0".
            RefreshButtonStatus();
        }
        #endregion

        #region Events

        [Description("Page navigation buttons clicked.")]
        [Category("Behavior")]
        public event PageNavigationDelegate OnPageNavigation
        {
            // Synchronized makes add and remove lock on this instance, so concurrent subscribe and
            // unsubscribe calls do not lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.pageNavigation += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.pageNavigation -= value;
            } 
        }
       

        #endregion

        #region Override Methods

        protected override void OnLoad( EventArgs e )
        {
            base.OnLoad( e );

            // Runs after InitializeComponent, so these localized texts replace the designer's
            // fixed English strings.
            btnGo.Text = GeneralResources.Button_Go;
            txtPage.GeneralErrorMessage = GeneralResources.Paging_Error_InvalidInput;
            txtPage.ValueOutOfRangeErrorMessage = GeneralResources.Paging_Error_PageOutOfRange;

        }

        #endregion

        #region Methods

        protected virtual void OnPageOperation( Object sender, PageEventArgs e )
        {
            // With no subscribers the delegate is null, and calling it would throw.
            if ( pageNavigation != null )
            {
                pageNavigation( sender, e );
            }
        } 

        #endregion
        

        #region Private Methods

        private void btnFirst_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            // The navigation handlers dereference pageSettings without a check. They can only fire
            // while their link is enabled, and RefreshButtonStatus disables every link while
            // pageSettings is null.
            PageSettings newsetting = new PageSettings();
            newsetting.PageCount = pageSettings.PageCount;
            newsetting.PageSize = pageSettings.PageSize;
            newsetting.CurrentPage = pageSettings.First();

            OnPageOperation( this, new PageEventArgs( PageNavigator.First, newsetting ) );
            RefreshButtonStatus();
        }

        private void btnPrevious_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            PageSettings newsetting = new PageSettings();
            newsetting.PageCount = pageSettings.PageCount;
            newsetting.PageSize = pageSettings.PageSize;
            newsetting.CurrentPage = pageSettings.Previous();


            OnPageOperation( this, new PageEventArgs( PageNavigator.Previous, newsetting ) );
            RefreshButtonStatus();

        }

        private void btnNext_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            PageSettings newsetting = new PageSettings();
            newsetting.PageCount = pageSettings.PageCount;
            newsetting.PageSize = pageSettings.PageSize;
            newsetting.CurrentPage = pageSettings.Next();
            OnPageOperation( this, new PageEventArgs( PageNavigator.Next, newsetting ) );
            RefreshButtonStatus();
        }

        private void btnLast_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            PageSettings newsetting = new PageSettings();
            newsetting.PageCount = pageSettings.PageCount;
            newsetting.PageSize = pageSettings.PageSize;
            newsetting.CurrentPage = pageSettings.Last();
            OnPageOperation( this, new PageEventArgs( PageNavigator.Last, newsetting ) );
            RefreshButtonStatus();
        }

        private void RefreshButtonStatus()
        {
            // With CurrentPage 1 and PageCount 5, First and Previous are disabled, Next and Last
            // are enabled, and the label shows "1/5".
            btnFirst.Enabled = pageSettings != null && pageSettings.CurrentPage > 1;
            btnPrevious.Enabled = pageSettings != null && pageSettings.CurrentPage > 1;
            btnNext.Enabled = pageSettings != null && pageSettings.CurrentPage < pageSettings.PageCount;
            btnLast.Enabled = pageSettings != null && pageSettings.CurrentPage < pageSettings.PageCount;

            int pageCount = 0;
            int currentPage = 0;

            if ( this.pageSettings != null )
            {
                pageCount = this.pageSettings.PageCount;
                currentPage = this.pageSettings.CurrentPage;
            }

            lblPageCount.Text = String.Format( "{0}/{1}", currentPage, pageCount );

            txtPage.Value = currentPage;

            //Set Tooltips.
            
            tip.RemoveAll();
            tip.SetToolTip(btnFirst, GeneralResources.Paging_Tooltip_First );
            tip.SetToolTip(btnLast, GeneralResources.Paging_Tooltip_Last);
            // Page numbers in the tooltips come from the same currentPage. At page 1 the Next
            // tooltip is formatted with 2 and the Previous tooltip with 0.
            tip.SetToolTip(btnNext, String.Format(GeneralResources.Paging_Tooltip_Next , currentPage + 1));
            tip.SetToolTip(btnPrevious, String.Format(GeneralResources.Paging_Tooltip_Prev,  currentPage - 1));
            tip.SetToolTip(txtPage, GeneralResources.Paging_Tooltip_InputNumber);
            tip.SetToolTip(btnGo, GeneralResources.Paging_Tooltip_GotoPage);
        }

        #endregion
        
        #region Public Properties

        /// <summary>
        /// ReadOnly only affects how designers and property grids show this property; code can
        /// still assign it.
        /// </summary>
        [ReadOnly( true )]
        public PageSettings PageSettings
        {
            set
            {
                this.pageSettings = value;

                if ( pageSettings != null )
                {
                    // Caps the page box at the page count, so Validate rejects numbers beyond the
                    // last page.
                    txtPage.MaximumValue = pageSettings.PageCount;
                }
                RefreshButtonStatus();
            }

            get
            {
                return this.pageSettings;
            }
        }

        #endregion

        #region Events

        private void btnGo_Click( object sender, EventArgs e )
        {
            if ( pageSettings == null )
                return;
            // Stops on input that txtPage rejects, for example a number outside its minimum to
            // maximum range.
            if ( !txtPage.Validate() )
                return;
            int pageNumber = txtPage.Value;
            // Asking for the page already shown does nothing, so no event is raised.
            if ( pageNumber == pageSettings.CurrentPage )
                return;
            PageSettings newsetting = new PageSettings();
            newsetting.PageCount = pageSettings.PageCount;
            newsetting.PageSize = pageSettings.PageSize;
            newsetting.CurrentPage = pageSettings.Browse(pageNumber);
            OnPageOperation(this, new PageEventArgs( PageNavigator.Browse, newsetting ) );
            RefreshButtonStatus();
        }



        #endregion

        private void txtPage_KeyPress( object sender, KeyPressEventArgs e )
        {
            // Enter in the page box acts like pressing Go and goes through the same checks.
            if ( e.KeyChar == '\r' )
            {
                btnGo_Click( btnGo, new EventArgs() );
            }
        }
    }
}
