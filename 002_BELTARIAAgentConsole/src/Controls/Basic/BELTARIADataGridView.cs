/*
 * Provides a styled, read-only DataGridView whose column headers toggle the sort order of a grid
 * bound to a BindingSource. The constructor hooks up the header click handler before applying the
 * fixed style. A header click first passes the column's DataPropertyName, and whether its glyph
 * showed ascending, to an AbstractHandler stored in the grid's Tag. It then calls Sort, which
 * flips the BindingSource sort string and records the new direction in the column's Tag. Without
 * an AbstractHandler in Tag, header clicks change nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Console.Controls.Basic
{
    public class BELTARIADataGridView : DataGridView
    {
        public BELTARIADataGridView()
        {
            InitializeComponent();

            AdjustDatagridStyle();
        }

        public void AdjustDatagridStyle()
        {
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToOrderColumns = true ;
            AllowUserToResizeRows = false;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            // Custom header colours and fonts set below only take effect when visual styles are
            // turned off for headers.
            EnableHeadersVisualStyles = false;
            MultiSelect = false;
            RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            #region BackgroundColor
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            style.BackColor = Color.FromArgb(234, 241, 246);
            style.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
            style.ForeColor = Color.Black;
            style.SelectionBackColor = Color.FromArgb(252, 217, 119);
            style.SelectionForeColor = Color.Black;

            RowsDefaultCellStyle = style;
            // One style object serves normal, alternating and default cells, so alternating rows
            // are not shaded differently.
            AlternatingRowsDefaultCellStyle = style;
            DefaultCellStyle = style;
            #endregion

            #region Border
            BackgroundColor = Color.FromArgb(234, 241, 246);
            BorderStyle = BorderStyle.None;
            CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            #endregion

            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            columnHeaderStyle.BackColor = Color.FromArgb(226, 230, 233);
            columnHeaderStyle.Font = new Font("Tahoma", 8.25f, FontStyle.Bold);
            columnHeaderStyle.ForeColor = SystemColors.WindowText;
            columnHeaderStyle.SelectionBackColor = Color.FromArgb(226, 230, 233);
            columnHeaderStyle.SelectionForeColor = SystemColors.WindowText;
            ColumnHeadersDefaultCellStyle = columnHeaderStyle;
        }

        protected void Sort(int columnIndex)
        {
            LogManager.Logger.Info("Sort datagrid in memory");

            if (this == null || columnIndex < 0)
            {
                return;
            }

            DataGridViewColumn newColumn = Columns[columnIndex];

            if (newColumn == null)
            {
                return;
            }

            BindingSource source = DataSource as BindingSource;
            if (source == null)
            {
                return;
            }
            string sortExpression = Columns[columnIndex].DataPropertyName;
            ListSortDirection newSortOrder;

            // The column Tag holds the last applied direction as text, and null or "Descending"
            // means the next sort is ascending. For example, a column bound to "Name" sorts by
            // "Name ASC" on the first click and "Name DESC" on the second.
            if (newColumn.Tag == null || newColumn.Tag.ToString() == SortOrder.Descending.ToString())
            {
                newSortOrder = System.ComponentModel.ListSortDirection.Ascending;
                sortExpression = sortExpression + " ASC";
            }
            else
            {
                newSortOrder = System.ComponentModel.ListSortDirection.Descending;
                sortExpression = sortExpression + " DESC";
            }

            // BindingSource expects a sort string of the form "Property ASC" or "Property DESC".
            source.Sort = sortExpression;

            DataSource = source;

            // Storing the direction here is what lets the next call on this column flip it.
            newColumn.Tag = newSortOrder.ToString();

            newColumn.HeaderCell.SortGlyphDirection = (newSortOrder == ListSortDirection.Ascending) ? SortOrder.Ascending : SortOrder.Descending;
        }


        /// <summary>
        /// Subscribes the header click handler between BeginInit and EndInit, with layout
        /// suspended.
        /// </summary>
        private void InitializeComponent()
        {
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();

            ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(BELTARIADataGridView_ColumnHeaderMouseClick);
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        private void BELTARIADataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn column = Columns[e.ColumnIndex];
            if (column == null)
            {
                return;
            }

            AbstractHandler handler = Tag as AbstractHandler;
            if (handler == null)
            {
                return;
            }

            // This is read before Sort runs, so it reflects the direction from before this click
            // and is false on a column's first click.
            bool isAscending = column.HeaderCell.SortGlyphDirection == SortOrder.Ascending;

            handler.Sort(column.DataPropertyName, isAscending);

            Sort(e.ColumnIndex);
        }


    }
}
