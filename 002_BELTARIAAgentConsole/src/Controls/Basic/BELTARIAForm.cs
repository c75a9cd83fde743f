using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using BELTARIA.Agent.Remoting;

namespace BELTARIA.Agent.Console.Controls.Basic
{
    /// <summary>
    /// Form de base de l'application
    /// </summary>
    public partial class BELTARIAForm : Form, IReloadable
    {
        #region Déclaration variable
        private ConfigService configService = null;
        private TaskMgrService taskService = null;
        private System.Windows.Forms.ToolTip toolTip;
        private Point mouse_offset;
        private Rectangle rect;
        private bool minimizeBoxDisplayed;
        #endregion

        #region Propriété
        /// <summary>
        /// Gets the configuration service.
        /// </summary>
        /// <value>The configuration service.</value>
        protected ConfigService ConfigService
        {
            get
            {
                // The service is created on first use and then reused for the life of the form.
                if (configService == null)
                {
                    configService = new ConfigService();
                }
                return configService;
            }
        }
        /// <summary>
        /// Gets the task service.
        /// </summary>
        /// <value>The task service.</value>
        protected TaskMgrService TaskService
        {
            get
            {
                if (taskService == null)
                {
                    taskService = new TaskMgrService();
                }
                return taskService;
            }
        }
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="BELTARIAForm"/> class.
        /// </summary>
        public BELTARIAForm()
            : base()
        {
            InitializeComponent();
            toolTip = new ToolTip();
            // This also sets the derived delays: the tip shows after 200 ms, hides after 2000 ms
            // and reshows after 40 ms.
            toolTip.AutomaticDelay = 200;
            // The title label covers part of the panel and takes its mouse events, so it must
            // start a drag too.
            this.SetMovable(lblTitle);
        }

        private List<Control> titleBarControls = new List<Control>();

        /// <summary>
        /// Sets the movable.
        /// </summary>
        /// <param name="control">The control.</param>
        protected void SetMovable(Control control)
        {
            if (control == null) return;
            // Handlers must be attached only once, since a doubled MouseDown would draw the frame
            // twice and cancel it out. The designer already wires plTitle outside this list, so
            // plTitle must not be passed here.
            if (titleBarControls.Contains(control)) return;

            control.MouseDown += new MouseEventHandler(plTitle_MouseDown);
            control.MouseMove += new MouseEventHandler(plTitle_MouseMove);
            control.MouseUp += new MouseEventHandler(plTitle_MouseUp);
            titleBarControls.Add(control);
        }

        /// <summary>
        /// Btns the mimize_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnMimize_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Lbls the close_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void lblClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Handles the MouseDown event of the plTitle control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void plTitle_MouseDown(object sender, MouseEventArgs e)
        {
            // e.X and e.Y are relative to the sender. Negated, they turn the cursor's screen
            // position into the window's top-left corner.
            this.mouse_offset = new Point(-e.X, -e.Y);
            if (sender != plTitle)
            {
                // For a child of the panel, also subtract its Location in the panel. A click at
                // (10, 5) on a label at (30, 4) gives an offset of (-40, -9).
                mouse_offset.Offset(-((Control)sender).Location.X, -((Control)sender).Location.Y);
            }
            // Only the left button starts a drag, but the offset is recorded for any button.
            if (e.Button == MouseButtons.Left)
            {
                Point currentScreenPos = Control.MousePosition;
                currentScreenPos.Offset(this.mouse_offset);
                rect = new Rectangle(currentScreenPos, this.Size);
                DrawReversibleFrame(rect);
            }
        }

        /// <summary>
        /// Handles the MouseMove event of the plTitle control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void plTitle_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Erase the frame at the previous position before drawing the new one, or the old
                // outlines stay on screen.
                DrawReversibleFrame(rect);
                Point currentScreenPos = Control.MousePosition;
                currentScreenPos.Offset(mouse_offset);

                rect = new Rectangle(currentScreenPos, this.Size);
                DrawReversibleFrame(rect);
            }
        }

        /// <summary>
        /// Handles the MouseUp event of the plTitle control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void plTitle_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point currentScreenPos = Control.MousePosition;
                currentScreenPos.Offset(mouse_offset);
                // Erase the last frame before moving the window, otherwise it stays painted on the
                // screen.
                DrawReversibleFrame(rect);
                this.Location = currentScreenPos;
            }
        }

        /// <summary>
        /// Draws the reversible frame.
        /// </summary>
        /// <param name="rect">The rect.</param>
        protected void DrawReversibleFrame(Rectangle rect)
        {
            Color c = System.Drawing.Color.LightCyan;
            FrameStyle fs = FrameStyle.Dashed;
            // ControlPaint draws in XOR mode, so drawing the same rectangle again erases it. Every
            // frame drawn must be drawn once more before the window moves or the drag ends.
            ControlPaint.DrawReversibleFrame(rect, c, fs);
            // A second frame one pixel outside the first gives a two-pixel outline, e.g. (100, 50,
            // 400, 300) becomes (99, 49, 402, 302). Both are reversible, so calling this method
            // again with the same rect erases both.
            Rectangle r = new Rectangle(rect.Left - 1, rect.Top - 1, rect.Width + 2, rect.Height + 2);
            ControlPaint.DrawReversibleFrame(r, c, fs);
        }

        /// <summary>
        /// Btns the minimize_ mouse enter.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnMinimize_MouseEnter(object sender, EventArgs e)
        {
            btnMinimize.BorderStyle = BorderStyle.Fixed3D;
        }

        /// <summary>
        /// Btns the minimize_ mouse leave.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnMinimize_MouseLeave(object sender, EventArgs e)
        {
            btnMinimize.BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// Lbls the close_ mouse enter.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void lblClose_MouseEnter(object sender, EventArgs e)
        {
            lblClose.BorderStyle = BorderStyle.Fixed3D;
        }

        /// <summary>
        /// Lbls the close_ mouse leave.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void lblClose_MouseLeave(object sender, EventArgs e)
        {
            lblClose.BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// Gets the minimize button.
        /// </summary>
        /// <value>The minimize button.</value>
        public Label MinimizeButton
        {
            get { return btnMinimize; }
        }

        /// <summary>
        /// Gets the close button.
        /// </summary>
        /// <value>The close button.</value>
        public Label CloseButton
        {
            get { return lblClose; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show minimize box].
        /// </summary>
        /// <value><c>true</c> if [show minimize box]; otherwise, <c>false</c>.</value>
        public bool ShowMinimizeBox
        {
            get { return minimizeBoxDisplayed; }
            set { minimizeBoxDisplayed = value; }
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            set
            {
                lblTitle.Text = value;
                // Text is set as well, because the custom label is the only caption drawn on the
                // borderless window and Text still names it elsewhere, such as in the taskbar.
                this.Text = value;
            }

            get
            {
                return lblTitle.Text;
            }
        }

        /// <summary>
        /// Shows the window.
        /// </summary>
        public void ShowWindow()
        {
            Show();
            // Show alone leaves a minimized window minimized, so the window is restored
            // afterwards.
            WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Adjusts the menu.
        /// </summary>
        /// <param name="menuStrip">The menu strip.</param>
        protected void AdjustMenu(MenuStrip menuStrip)
        {
            foreach (ToolStripItem ti in menuStrip.Items)
            {
                AdjustMenuItem(ti);
            }
        }

        /// <summary>
        /// Adjusts the menu item.
        /// </summary>
        /// <param name="mi">The mi.</param>
        protected void AdjustMenuItem(ToolStripItem mi)
        {
            if (mi is ToolStripMenuItem)
            {
                foreach (ToolStripItem ti in (mi as ToolStripMenuItem).DropDownItems)
                {
                    AdjustMenuItem(ti);
                }
            }
        }

        /// <summary>
        /// Rsps the form_ resize.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void BELTARIAForm_Resize(object sender, EventArgs e)
        {
            // Repaint only in the normal state. Size changes while minimized or maximized are
            // skipped.
            if (WindowState == FormWindowState.Normal)
            {
                Invalidate();
            }
        }

        #region IReloadable Membres

        /// <summary>
        /// Reloads this instance.
        /// </summary>
        public virtual void Reload()
        {
            // ShowMinimizeBox only takes effect here. Setting the property alone leaves the button
            // as it is.
            btnMinimize.Visible = minimizeBoxDisplayed;
            // This raises Load again, so every Load handler of the form and its subclasses runs
            // once more on each reload.
            this.OnLoad(new EventArgs());
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Load"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Load subscribers run before the tooltips are set. SetToolTip replaces the previous
            // text, so repeated reloads do not stack tooltips.
            base.OnLoad(e);

            toolTip.SetToolTip(lblClose, GeneralResources.ToolTip_Close);
            toolTip.SetToolTip(btnMinimize, GeneralResources.ToolTip_Minimize);
        }
        #endregion
    }
}
