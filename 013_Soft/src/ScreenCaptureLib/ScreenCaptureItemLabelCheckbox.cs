/*
 * Two thin ScreenCaptureItem wrappers that keep a typed reference to the Label or CheckBox they
 * are built from, which they also pass to the base item.
 */
using System;
using System.Windows.Forms;

namespace ScreenCaptureLib
{
    public class ScreenCaptureItemLabel : ScreenCaptureItem
    {
        private readonly Label label;

        public ScreenCaptureItemLabel(Label lable)
            : base(lable)
        {
            this.label = lable;
        }
        public Label Label
        {
            get { return label; }
        }
    }

    public partial class ScreenCaptureItemCheckbox : ScreenCaptureItem
    {

        private System.Windows.Forms.CheckBox chkBox;
        public ScreenCaptureItemCheckbox(System.Windows.Forms.CheckBox checkBox)
            : base(checkBox)
        {
            this.chkBox = checkBox;
            // The handler is attached only to the checkbox given here; assigning ChkBox later does
            // not move the subscription.
            chkBox.CheckedChanged += new EventHandler(ChkBox_CheckedChanged);
        }
        public System.Windows.Forms.CheckBox ChkBox
        {
            get { return chkBox; }
            set { chkBox = value; }
        }
    }
}
