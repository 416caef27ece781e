/*
 * Play bar item wrapping a WinForms Label, with a typed reference for Label-specific members.
 */
namespace Soft.Video.Windows
{
    using System.Windows.Forms;

    public class OVMediaPlayBarLabel : OVMediaPlayBarItem
    {
        private Label _label;
        
        public OVMediaPlayBarLabel(Label label) : base(label)
        {
            this._label = label;
        }
        
        public Label Label
        {
            get { return this._label; }
        }
    }
}
