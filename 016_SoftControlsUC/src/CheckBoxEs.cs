/*
 * Holds only a component container, which InitializeComponent creates; nothing else is defined.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Timers;
using Timer = System.Windows.Forms.Timer;

using System.ComponentModel;



namespace Soft.Controls.UC
{
   internal class CheckBoxEs
    {
        private IContainer components;

        private void InitializeComponent()
        {
            this.components = new Container();
        }
    }
}
