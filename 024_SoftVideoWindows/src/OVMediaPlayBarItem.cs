/*
 * Wraps a WinForms control as one item of a media play bar. Bounds, Enabled, ForeColor, Text and
 * Visible read and write the wrapped control directly, while the name, item type, owner, tooltip
 * text and auto-tooltip flag are stored in the item itself. Clicks on the control passed to the
 * constructor are routed through OnClick to the item's own Click event. Subclasses supply the
 * concrete control and may override DefaultAutoToolTip.
 */
namespace Soft.Video.Windows
{
    using Soft.Controls.UC;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    
    public abstract class OVMediaPlayBarItem
    {
        private bool _autoTooltip;
        private Control _ownedControl;
        private OVMediaPlayBar _owner;
        private OVMediaPlayBarItemType _itemType;
        private string _name;
        private string _tooltipText;

        #region .ctor

        /// <summary>
        /// owner.Name is evaluated before the other constructor runs, so a null owner throws
        /// NullReferenceException here.
        /// </summary>
        protected OVMediaPlayBarItem(Control owner) : this(owner,owner.Name)
        {

        }

        protected OVMediaPlayBarItem(Control owner, string name)
        {
            _ownedControl = owner;
            // Only the control given to the constructor is hooked, so clicks on a control assigned
            // later through OwnedControl are not forwarded.
            _ownedControl.Click += (x, y) => OnClick(y);
            // This calls a virtual property from the base constructor, so an override runs before
            // the subclass constructor body has set its fields.
            _autoTooltip = DefaultAutoToolTip;
            _name = name;
        }

        #endregion .ctor
        
        #region .Proper

        [DefaultValue(false)]
        public bool AutoToolTip
        {
            get { return this._autoTooltip; }
            set { this._autoTooltip = value; }
        }

        public virtual Rectangle Bounds
        {
            get { return _ownedControl.Bounds; }
        }
        
        protected virtual bool DefaultAutoToolTip
        {
            get { return false; }
        }
        
        public virtual bool Enabled
        {
            get { return _ownedControl.Enabled; }
            set { _ownedControl.Enabled = value; }
        }
        
        public OVMediaPlayBarItemType ItemType
        {
            get { return _itemType; }
            internal set { _itemType = value; }
        }
        
        public string Name
        {
            // When the constructor received a null name, the item's name follows the control's
            // current Name.
            get { return _name ?? _ownedControl.Name; }
        }
        
        public OVMediaPlayBar Owner
        {
            get { return _owner; }
            internal set { _owner = value; }
        }
        
        public Control OwnedControl
        {
            get { return _ownedControl; }
            // Every control-backed property uses whatever is stored here, so after the
            // collection's Clear sets this to null those properties throw.
            set { _ownedControl = value; }
        }
        
        public Color ForeColor
        {
            get { return OwnedControl.ForeColor; }
            set { OwnedControl.ForeColor = value; }
        }
        
        public string Text
        {
            get { return _ownedControl.Text; }
            set { _ownedControl.Text = value; }
        }

        public string ToolTipText
        {
            get { return _tooltipText; }
            set { _tooltipText = value; }
        }
        
        public bool Visible
        {
            get { return _ownedControl.Visible; }
            set { _ownedControl.Visible = value; }
        }

        #endregion .Proper
        
        #region contruction / destruction

        public event EventHandler Click;

        #endregion contruction / destruction

        #region Protected method
        
        /// <summary>
        /// Handlers receive the item as sender, not the underlying control.
        /// </summary>
        protected virtual void OnClick(EventArgs e)
        {
            if (Click != null)
            {
                Click(this, e);
            }
        }


        #endregion Protected method
    }
}
