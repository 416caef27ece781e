/*
 * Wraps either a Windows Forms Control or a ToolStripItem behind one object, so callers can
 * enable, show, label and listen to both kinds in the same way. Each constructor stores one of the
 * two and subscribes to its Click, which is re-raised through this object's Click event with the
 * wrapper as sender. Properties forward to whichever object was stored. Members that only
 * ToolStripItem has return fixed defaults and ignore writes when a Control is wrapped. ItemType
 * and Name live here; Name is copied from the wrapped object once, at construction.
 */
using System;
using System.Windows.Forms;

namespace ScreenCaptureLib
{
    public class ScreenCaptureItem
    {
        /// <summary>
        /// Each constructor sets one of these two fields and leaves the other null; the accessors
        /// below branch on which one is present.
        /// </summary>
        private Control controlInstance;
        private ToolStripItem toolStripItemInstance;
        /// <summary>
        /// Backing delegates for the explicit Click and CheckedChanged events; they stay null until
        /// a handler is added.
        /// </summary>
        private EventHandler clickCommand;
        private EventHandler<CheckedEventArgs> checkedChangedCommand;

        private ScreenCaptureItemType itemType;
        private string name;

        public event EventHandler Click
        {
            add
            {
                clickCommand += value;
            }
            remove
            {
                clickCommand -= value;
            }
        }

        public event EventHandler<CheckedEventArgs> CheckedChanged
        {
            add
            {
                checkedChangedCommand += value;
            }
            remove
            {
                checkedChangedCommand -= value;
            }
        }

        public ScreenCaptureItem(Control control)
        {
            this.controlInstance = control;
            this.controlInstance.Click += ButtonWrapper_Click;
            this.Name = control.Name;
        }

        public ScreenCaptureItem(ToolStripItem control)
        {
            this.toolStripItemInstance = control;
            this.toolStripItemInstance.Click += ButtonWrapper_Click;
            this.Name = control.Name;
        }

        /// <summary>
        /// Passes the original EventArgs through but swaps the sender for this wrapper; does
        /// nothing when no Click handler is attached.
        /// </summary>
        private void ButtonWrapper_Click(object sender, EventArgs e)
        {
            if (this.clickCommand != null)
                this.clickCommand(this, e);
        }

        /// <summary>
        /// Reports the sender's Checked state, or false when the sender is not a CheckBox; the cast
        /// is skipped entirely when nobody listens.
        /// </summary>
        protected void ChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkedChangedCommand != null)
            {
                CheckBox chkBox = sender as CheckBox;
                this.checkedChangedCommand(this, new CheckedEventArgs(chkBox != null && chkBox.Checked));
            }
        }
        public ScreenCaptureItemType ItemType
        {
            get { return this.itemType; }
            set { this.itemType = value; }
        }
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        public virtual bool Enabled
        {
            get
            {
                // The ToolStripItem is read only when no Control is wrapped; in every other case
                // the Control is used.
                if (this.controlInstance == null && this.toolStripItemInstance != null)
                    return this.toolStripItemInstance.Enabled;
                return this.controlInstance.Enabled;
            }
            set
            {
                if (this.controlInstance == null && this.toolStripItemInstance != null)
                    this.toolStripItemInstance.Enabled = value;
                else
                    this.controlInstance.Enabled = value;
            }
        }
        public bool Visible
        {
            get
            {
                if (this.controlInstance == null && this.toolStripItemInstance != null)
                    return this.toolStripItemInstance.Visible;
                return this.controlInstance.Visible;
            }
            set
            {
                if (this.controlInstance == null && this.toolStripItemInstance != null)
                    this.toolStripItemInstance.Visible = value;
                else
                    this.controlInstance.Visible = value;
            }
        }
        public string Text
        {
            get
            {
                // Text checks both fields and yields an empty string when neither is set; the
                // setter writes to each non-null field.
                if (this.controlInstance != null)
                    return this.controlInstance.Text;
                if (this.toolStripItemInstance != null)
                    return this.toolStripItemInstance.Text;
                return "";
            }
            set
            {
                if (this.controlInstance != null)
                    this.controlInstance.Text = value;
                if (this.toolStripItemInstance != null)
                    this.toolStripItemInstance.Text = value;
            }
        }
        public ToolStripItemAlignment Alignment
        {
            get
            {
                // A wrapped Control has no alignment, so Left is reported and assignments are
                // dropped.
                if (this.toolStripItemInstance != null)
                    return this.toolStripItemInstance.Alignment;
                return ToolStripItemAlignment.Left;
            }
            set
            {
                if (this.toolStripItemInstance != null)
                    this.toolStripItemInstance.Alignment = value;
            }
        }
        public string ToolTipText
        {
            get
            {
                // A Control-wrapped item reads as an empty tooltip and ignores writes.
                if (this.toolStripItemInstance != null)
                    return this.toolStripItemInstance.ToolTipText;
                return "";
            }
            set
            {
                if (this.toolStripItemInstance != null)
                    this.toolStripItemInstance.ToolTipText = value;
            }
        }
    }
}
