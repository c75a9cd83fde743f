/*
 * A Button subclass whose paint override only calls the base painting, so it draws like a standard
 * button.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Console.Controls.Basic
{
    public class BELTARIAProgressButton : Button
    {
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
        }
    }
}
