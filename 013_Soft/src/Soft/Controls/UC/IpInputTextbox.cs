/*
 * A WinForms user control for entering a dotted IPv4 address as four digit-only boxes separated by
 * dot labels. Key handlers filter input and move focus between the boxes: forward on a dot or a
 * full three-digit box, and backward on backspace in an empty box. The IP property and ToString
 * both join the four boxes and validate the result with IPAddress.Parse, and both keep the last
 * valid value in a shared field. GetLocalIpPlus and GetLocalIpSubtract are helpers that work on a
 * given string and do not touch the boxes.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace Soft.Controls.UC
{
    public class IpInputTextbox : UserControl
    {
        /// <summary>
        /// Signature for TabControlEvent, which is raised when a tab character reaches any box's
        /// KeyPress handler.
        /// </summary>
        public delegate void TabControlEventHandler();

        /// <summary>
        /// Last address accepted by the IP setter or built by ToString; it is set to empty when the
        /// setter clears the boxes, but a failed ToString leaves it unchanged.
        /// </summary>
        private string ipAddress;

        private System.ComponentModel.IContainer components;

        private FlowLayoutPanel flowLayoutPanel;

        private NumberTextBoxExt ipPart1Box;

        private Label dotLabel1;

        private NumberTextBoxExt ipPart2Box;

        private Label dotLabel2;

        private NumberTextBoxExt ipPart3Box;

        private Label dotLabel3;

        private NumberTextBoxExt ipPart4Box;

        /// <summary>
        /// Raised with no arguments from every box's KeyPress handler on a tab key, and only when a
        /// subscriber exists.
        /// </summary>
        [System.ComponentModel.Category("TabControl Event")]
        [System.ComponentModel.Browsable(true)]
        public event TabControlEventHandler TabControlEvent;

        /// <summary>
        /// Reading goes through ToString, so it returns the validated joined address or empty, and
        /// it also refreshes the cached field. Writing null or empty clears all boxes; any text
        /// that IPAddress.Parse rejects, or that does not split into at least four dot-separated
        /// pieces (for example "::1"), hits an exception and also clears everything.
        /// </summary>
        public string IP
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ToString();
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                string text = value;
                if (string.IsNullOrEmpty(text))
                {
                    ipPart1Box.Text = "";
                    ipPart2Box.Text = "";
                    ipPart3Box.Text = "";
                    ipPart4Box.Text = "";
                    ipAddress = "";
                    return;
                }
                try
                {
                    // The parse only validates and its result is discarded; the boxes are filled
                    // from the split text as written.
                    _ = IPAddress.Parse(text);
                    string[] array = text.Split('.');
                    ipPart1Box.Text = array[0];
                    ipPart2Box.Text = array[1];
                    ipPart3Box.Text = array[2];
                    ipPart4Box.Text = array[3];
                    ipAddress = text;
                }
                catch
                {
                    ipPart1Box.Text = "";
                    ipPart2Box.Text = "";
                    ipPart3Box.Text = "";
                    ipPart4Box.Text = "";
                    ipAddress = "";
                }
            }
        }

        /// <summary>
        /// Returns the raw text of the first box with no validation; IpAddr2 to IpAddr4 do the same
        /// for their boxes.
        /// </summary>
        public string IpAddr1
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ipPart1Box.Text;
            }
        }

        public string IpAddr2
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ipPart2Box.Text;
            }
        }

        public string IpAddr3
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ipPart3Box.Text;
            }
        }

        public string IpAddr4
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ipPart4Box.Text;
            }
        }

        /// <summary>
        /// Fills only the first two boxes from looked-up strings and leaves the third and fourth as
        /// they are.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitIpAddr()
        {
            ipPart1Box.Text = StringResources.StringLookup.xYnkN0vvKj(16982);
            ipPart2Box.Text = StringResources.StringLookup.xYnkN0vvKj(16992);
        }

        /// <summary>
        /// Fills the first three boxes from the arguments as given, unchecked, and the fourth from
        /// a looked-up string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitDefaultGateway(string ip1, string ip2, string ip3)
        {
            ipPart1Box.Text = ip1;
            ipPart2Box.Text = ip2;
            ipPart3Box.Text = ip3;
            ipPart4Box.Text = StringResources.StringLookup.xYnkN0vvKj(17002);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetLocalIpPlus(string ipStr)
        {
            try
            {
                _ = IPAddress.Parse(ipStr);
                string[] array = ipStr.Split('.');
                int num = int.Parse(array[3]) + 1;
                if (num >= 255)
                {
                    return "";
                }
                return string.Format(StringResources.StringLookup.xYnkN0vvKj(17008), array[0], array[1], array[2], num);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Mirror of GetLocalIpPlus: subtracts one from the last octet, returns empty when the
        /// result is below 1 (input 0 or 1), and also returns empty on any failure.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetLocalIpSubtract(string ipStr)
        {
            try
            {
                _ = IPAddress.Parse(ipStr);
                string[] array = ipStr.Split('.');
                int num = int.Parse(array[3]) - 1;
                if (num < 1)
                {
                    return "";
                }
                return string.Format(StringResources.StringLookup.xYnkN0vvKj(17042), array[0], array[1], array[2], num);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// InitializeComponent must run first because it creates the boxes; the Index values set
        /// afterwards replace the 0 it assigns to each box.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IpInputTextbox()
        {
            InitializeComponent();
            ipPart1Box.Index = 1;
            ipPart2Box.Index = 2;
            ipPart3Box.Index = 3;
            ipPart4Box.Index = 4;
        }

        /// <summary>
        /// Marks every key except 0-9 and backspace as handled so the box drops it; the KeyPress
        /// handlers still act on dot and tab after this call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DigitsOnly(object b, KeyPressEventArgs c)
        {
            if ((c.KeyChar < '0' || c.KeyChar > '9') && c.KeyChar != '\b')
            {
                c.Handled = true;
            }
        }

        /// <summary>
        /// Moves to the next box once three characters are present and nothing is selected, and
        /// selects all of that box so new digits replace it. The fourth box has no such handler, so
        /// focus never leaves it automatically.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void IpPart1_TextChanged(object b, EventArgs c)
        {
            if (ipPart1Box.Text.Length == 3 && ipPart1Box.Text.Length > 0 && ipPart1Box.SelectionLength == 0)
            {
                ipPart2Box.Focus();
                ipPart2Box.Select(0, ipPart2Box.Text.Length);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void IpPart2_TextChanged(object b, EventArgs c)
        {
            if (ipPart2Box.Text.Length == 3 && ipPart2Box.Text.Length > 0 && ipPart2Box.SelectionLength == 0)
            {
                ipPart3Box.Focus();
                ipPart3Box.Select(0, ipPart3Box.Text.Length);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void IpPart3_TextChanged(object b, EventArgs c)
        {
            if (ipPart3Box.Text.Length == 3 && ipPart3Box.Text.Length > 0 && ipPart3Box.SelectionLength == 0)
            {
                ipPart4Box.Focus();
                ipPart4Box.Select(0, ipPart4Box.Text.Length);
            }
        }

        /// <summary>
        /// Joins the four boxes with looked-up separators and validates the result with
        /// IPAddress.Parse. Invalid or partly filled input returns empty without changing the
        /// cached field; valid input updates the field and returns it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            string ipAddress = ipPart1Box.Text + StringResources.StringLookup.xYnkN0vvKj(17076) + ipPart2Box.Text + StringResources.StringLookup.xYnkN0vvKj(17082) + ipPart3Box.Text + StringResources.StringLookup.xYnkN0vvKj(17088) + ipPart4Box.Text;
            try
            {
                _ = IPAddress.Parse(ipAddress);
            }
            catch
            {
                return "";
            }
            this.ipAddress = ipAddress;
            return this.ipAddress;
        }

        /// <summary>
        /// A dot is already suppressed by DigitsOnly, yet it still advances focus, but only when
        /// this box has text, so an empty octet cannot be skipped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void IpPart1_KeyPress(object b, KeyPressEventArgs c)
        {
            DigitsOnly(b, c);
            if (c.KeyChar == '\t' && TabControlEvent != null)
            {
                TabControlEvent();
            }
            if (c.KeyChar == '.' && !string.IsNullOrEmpty(ipPart1Box.Text))
            {
                ipPart2Box.Focus();
                ipPart2Box.Select(0, ipPart2Box.Text.Length);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void IpPart2_KeyPress(object b, KeyPressEventArgs c)
        {
            DigitsOnly(b, c);
            if (c.KeyChar == '\t' && TabControlEvent != null)
            {
                TabControlEvent();
            }
            if (c.KeyChar == '.' && !string.IsNullOrEmpty(ipPart2Box.Text))
            {
                ipPart3Box.Focus();
                ipPart3Box.Select(0, ipPart3Box.Text.Length);
            }
            // KeyPress fires before the text changes, so this checks the box was already empty;
            // focus moves back with the caret at the end of the previous box.
            if (c.KeyChar == '\b' && string.IsNullOrEmpty(ipPart2Box.Text))
            {
                ipPart1Box.Focus();
                ipPart1Box.SelectionStart = ipPart1Box.Text.Length;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void IpPart3_KeyPress(object b, KeyPressEventArgs c)
        {
            DigitsOnly(b, c);
            if (c.KeyChar == '\t' && TabControlEvent != null)
            {
                TabControlEvent();
            }
            if (c.KeyChar == '.' && !string.IsNullOrEmpty(ipPart3Box.Text))
            {
                ipPart4Box.Focus();
                ipPart4Box.Select(0, ipPart4Box.Text.Length);
            }
            if (c.KeyChar == '\b' && string.IsNullOrEmpty(ipPart3Box.Text))
            {
                ipPart2Box.Focus();
                ipPart2Box.SelectionStart = ipPart2Box.Text.Length;
            }
        }

        /// <summary>
        /// The last box has no dot handling and only steps back on backspace when it is empty.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void IpPart4_KeyPress(object b, KeyPressEventArgs c)
        {
            DigitsOnly(b, c);
            if (c.KeyChar == '\t' && TabControlEvent != null)
            {
                TabControlEvent();
            }
            if (c.KeyChar == '\b' && string.IsNullOrEmpty(ipPart4Box.Text))
            {
                ipPart3Box.Focus();
                ipPart3Box.SelectionStart = ipPart3Box.Text.Length;
            }
        }

        /// <summary>
        /// Disposes the designer component container when disposing, then lets the base class
        /// dispose the child controls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a white flow panel holding box, dot, box, dot, box, dot, box in that
        /// order, so the flow order gives the visual order. Each box is borderless, centred and
        /// limited to three characters, with shortcuts disabled. Tab indices run 0 to 6 in the same
        /// order. Layout is suspended while properties are set and resumed at the end.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            flowLayoutPanel = new FlowLayoutPanel();
            dotLabel1 = new Label();
            dotLabel2 = new Label();
            dotLabel3 = new Label();
            ipPart1Box = new NumberTextBoxExt();
            ipPart2Box = new NumberTextBoxExt();
            ipPart3Box = new NumberTextBoxExt();
            ipPart4Box = new NumberTextBoxExt();
            flowLayoutPanel.SuspendLayout();
            SuspendLayout();
            flowLayoutPanel.BackColor = System.Drawing.Color.White;
            flowLayoutPanel.Controls.Add(ipPart1Box);
            flowLayoutPanel.Controls.Add(dotLabel1);
            flowLayoutPanel.Controls.Add(ipPart2Box);
            flowLayoutPanel.Controls.Add(dotLabel2);
            flowLayoutPanel.Controls.Add(ipPart3Box);
            flowLayoutPanel.Controls.Add(dotLabel3);
            flowLayoutPanel.Controls.Add(ipPart4Box);
            flowLayoutPanel.Dock = DockStyle.Fill;
            flowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            flowLayoutPanel.Margin = new Padding(0);
            flowLayoutPanel.Name = StringResources.StringLookup.xYnkN0vvKj(17094);
            flowLayoutPanel.Size = new System.Drawing.Size(200, 21);
            flowLayoutPanel.TabIndex = 0;
            dotLabel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            dotLabel1.AutoSize = true;
            dotLabel1.Font = new System.Drawing.Font(StringResources.StringLookup.xYnkN0vvKj(17130), 10.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            dotLabel1.Location = new System.Drawing.Point(41, 4);
            dotLabel1.Margin = new Padding(0, 0, 0, 3);
            dotLabel1.Name = StringResources.StringLookup.xYnkN0vvKj(17138);
            dotLabel1.Size = new System.Drawing.Size(14, 14);
            dotLabel1.TabIndex = 1;
            dotLabel1.Text = StringResources.StringLookup.xYnkN0vvKj(17156);
            dotLabel2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            dotLabel2.AutoSize = true;
            dotLabel2.Font = new System.Drawing.Font(StringResources.StringLookup.xYnkN0vvKj(17162), 10.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            dotLabel2.Location = new System.Drawing.Point(93, 4);
            dotLabel2.Margin = new Padding(0, 0, 0, 3);
            dotLabel2.Name = StringResources.StringLookup.xYnkN0vvKj(17170);
            dotLabel2.Size = new System.Drawing.Size(14, 14);
            dotLabel2.TabIndex = 3;
            dotLabel2.Text = StringResources.StringLookup.xYnkN0vvKj(17188);
            dotLabel3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            dotLabel3.AutoSize = true;
            dotLabel3.Font = new System.Drawing.Font(StringResources.StringLookup.xYnkN0vvKj(17194), 10.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            dotLabel3.Location = new System.Drawing.Point(145, 4);
            dotLabel3.Margin = new Padding(0, 0, 0, 3);
            dotLabel3.Name = StringResources.StringLookup.xYnkN0vvKj(17202);
            dotLabel3.Size = new System.Drawing.Size(14, 14);
            dotLabel3.TabIndex = 5;
            dotLabel3.Text = StringResources.StringLookup.xYnkN0vvKj(17220);
            ipPart1Box.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            ipPart1Box.BackColor = System.Drawing.Color.White;
            ipPart1Box.BorderStyle = BorderStyle.None;
            ipPart1Box.Index = 0;
            ipPart1Box.Location = new System.Drawing.Point(3, 4);
            ipPart1Box.Margin = new Padding(3, 4, 3, 3);
            ipPart1Box.MaxLength = 3;
            ipPart1Box.Name = StringResources.StringLookup.xYnkN0vvKj(17226);
            ipPart1Box.ShortcutsEnabled = false;
            ipPart1Box.Size = new System.Drawing.Size(35, 14);
            ipPart1Box.TabIndex = 0;
            ipPart1Box.TextAlign = HorizontalAlignment.Center;
            ipPart1Box.TextChanged += new EventHandler(IpPart1_TextChanged);
            ipPart1Box.KeyPress += new KeyPressEventHandler(IpPart1_KeyPress);
            ipPart2Box.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            ipPart2Box.BackColor = System.Drawing.Color.White;
            ipPart2Box.BorderStyle = BorderStyle.None;
            ipPart2Box.Index = 0;
            ipPart2Box.Location = new System.Drawing.Point(55, 4);
            ipPart2Box.Margin = new Padding(0, 4, 3, 3);
            ipPart2Box.MaxLength = 3;
            ipPart2Box.Name = StringResources.StringLookup.xYnkN0vvKj(17236);
            ipPart2Box.ShortcutsEnabled = false;
            ipPart2Box.Size = new System.Drawing.Size(35, 14);
            ipPart2Box.TabIndex = 2;
            ipPart2Box.TextAlign = HorizontalAlignment.Center;
            ipPart2Box.TextChanged += new EventHandler(IpPart2_TextChanged);
            ipPart2Box.KeyPress += new KeyPressEventHandler(IpPart2_KeyPress);
            ipPart3Box.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            ipPart3Box.BackColor = System.Drawing.Color.White;
            ipPart3Box.BorderStyle = BorderStyle.None;
            ipPart3Box.Index = 0;
            ipPart3Box.Location = new System.Drawing.Point(107, 4);
            ipPart3Box.Margin = new Padding(0, 4, 3, 3);
            ipPart3Box.MaxLength = 3;
            ipPart3Box.Name = StringResources.StringLookup.xYnkN0vvKj(17246);
            ipPart3Box.ShortcutsEnabled = false;
            ipPart3Box.Size = new System.Drawing.Size(35, 14);
            ipPart3Box.TabIndex = 4;
            ipPart3Box.TextAlign = HorizontalAlignment.Center;
            ipPart3Box.TextChanged += new EventHandler(IpPart3_TextChanged);
            ipPart3Box.KeyPress += new KeyPressEventHandler(IpPart3_KeyPress);
            ipPart4Box.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            ipPart4Box.BackColor = System.Drawing.Color.White;
            ipPart4Box.BorderStyle = BorderStyle.None;
            ipPart4Box.Index = 0;
            ipPart4Box.Location = new System.Drawing.Point(159, 4);
            ipPart4Box.Margin = new Padding(0, 4, 3, 3);
            ipPart4Box.MaxLength = 3;
            ipPart4Box.Name = StringResources.StringLookup.xYnkN0vvKj(17256);
            ipPart4Box.ShortcutsEnabled = false;
            ipPart4Box.Size = new System.Drawing.Size(37, 14);
            ipPart4Box.TabIndex = 6;
            ipPart4Box.TextAlign = HorizontalAlignment.Center;
            ipPart4Box.KeyPress += new KeyPressEventHandler(IpPart4_KeyPress);
            AutoScaleMode = AutoScaleMode.None;
            BackColor = System.Drawing.Color.White;
            Controls.Add(flowLayoutPanel);
            Name = StringResources.StringLookup.xYnkN0vvKj(17266);
            Size = new System.Drawing.Size(200, 21);
            flowLayoutPanel.ResumeLayout(false);
            flowLayoutPanel.PerformLayout();
            ResumeLayout(false);
        }
    }
}
