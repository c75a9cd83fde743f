/*
 * A Windows Forms button subclass that adds no behaviour of its own.
 */
using System;

namespace BELTARIA.Agent.Console.Controls.Basic
{
    public class BELTARIAButton : System.Windows.Forms.Button
    {
        public BELTARIAButton()
        {
        }
    }
}
