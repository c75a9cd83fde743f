/*
 * Owner-drawn tab control whose header look is set through properties, each setter repainting at
 * once. Page changes pass through a cancellable SelectedTabPageChange event before the base
 * control switches page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BELTARIA.Agent.Console.Controls.Basic
{
    /// <summary>
    /// Tab control that draws its own headers: the selected header in SelectedPageHeaderColor
    /// (FocusedHeaderColor while the control has the focus), bold and/or underlined as set, and a
    /// border in BorderColor. A change of page can be cancelled in SelectedTabPageChange.
    /// </summary>
    public class BELTARIATabControl : TabControl
    {
        private Color borderColor = Color.LightBlue;
        private Color focusedHeaderColor = Color.Gold;
        private Color selectedPageHeaderColor = Color.White;
        private bool selectedTabHeaderIsBold = true;
        private bool selectedTabHeaderIsUnderline;

        public event SelectedTabPageChangeEventHandler SelectedTabPageChange;

        public BELTARIATabControl()
        {
            // Without owner drawing, the base control never calls OnDrawItem and the custom
            // headers are not painted.
            DrawMode = TabDrawMode.OwnerDrawFixed;
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        public Color FocusedHeaderColor
        {
            get { return focusedHeaderColor; }
            set { focusedHeaderColor = value; Invalidate(); }
        }

        public Color SelectedPageHeaderColor
        {
            get { return selectedPageHeaderColor; }
            set { selectedPageHeaderColor = value; Invalidate(); }
        }

        public bool SelectedTabHeaderIsBold
        {
            get { return selectedTabHeaderIsBold; }
            set { selectedTabHeaderIsBold = value; Invalidate(); }
        }

        public bool SelectedTabHeaderIsUnderline
        {
            get { return selectedTabHeaderIsUnderline; }
            set { selectedTabHeaderIsUnderline = value; Invalidate(); }
        }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            // The base call runs the ordinary Selecting handlers first. If one of them already
            // cancelled, the event is not raised; otherwise a listener's Cancel is copied back so
            // it can stop the switch.
            base.OnSelecting(e);
            if (e.Cancel || SelectedTabPageChange == null)
            {
                return;
            }
            // SelectedTab is still the page being left, and e.TabPage is the one being entered.
            TabPageChangeEventArgs args = new TabPageChangeEventArgs(SelectedTab, e.TabPage);
            SelectedTabPageChange(this, args);
            e.Cancel = args.Cancel;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            // Skips a draw request for a header index that no longer exists.
            if (e.Index < 0 || e.Index >= TabPages.Count)
            {
                return;
            }

            Rectangle rect = GetTabRect(e.Index);
            bool selected = e.Index == SelectedIndex;
            // Unselected headers always use the system control color, whatever the properties say.
            Color backColor = selected ? (Focused ? focusedHeaderColor : selectedPageHeaderColor) : SystemColors.Control;

            FontStyle style = FontStyle.Regular;
            if (selected && selectedTabHeaderIsBold)
            {
                style |= FontStyle.Bold;
            }
            if (selected && selectedTabHeaderIsUnderline)
            {
                style |= FontStyle.Underline;
            }

            // The brush, font, pen and format are created for each header and disposed right after
            // drawing.
            using (Brush back = new SolidBrush(backColor))
            using (Font font = new Font(Font, style))
            using (Pen border = new Pen(borderColor))
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                e.Graphics.FillRectangle(back, rect);
                // Taking one off the width and height keeps the right and bottom border lines
                // inside the header rectangle.
                e.Graphics.DrawRectangle(border, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                e.Graphics.DrawString(TabPages[e.Index].Text, font, Brushes.Black, rect, format);
            }
        }
    }
}
