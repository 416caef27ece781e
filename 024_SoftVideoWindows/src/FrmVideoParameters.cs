/*
 * A borderless dialog with a column of ten buttons on the left and ten tool panels stacked on top
 * of each other at one spot (120,40, 354x332), so only the front panel can be seen. Each button
 * calls BringToFront on its own panel. Init passes one RenderParams instance to every panel, and
 * Reset asks each panel to reset itself. Pressing the mouse on the form lets the user drag the
 * window.
 */
using System;
using System.Windows.Forms;
using Soft.VideoBase;
using Soft.Core;
using Soft.Controls.UC;

namespace Soft.Video.Windows
{
    public partial class frmVideoParameters : MediaParameter
    {
        /// <summary>
        /// Set only by the second constructor, so it stays null when the parameterless constructor
        /// is used.
        /// </summary>
        internal OVMediaPlayer ovmediaPlayer;

        public frmVideoParameters()
        {
            InitializeComponent();
        }

        public frmVideoParameters(OVMediaPlayer mediaPlayer)
        {
            InitializeComponent();
            this.ovmediaPlayer = mediaPlayer;
        }

        protected OVMediaPlayer MediaPlayer
        {
            get
            {
                return this.ovmediaPlayer;
            }
        }

        /// <summary>
        /// Panels added earlier to Controls sit in front, so ucEnhance1 shows at start and
        /// ucSharper1 starts at the back until a click raises a panel.
        /// </summary>
        private void btnEnhance_Click(object sender, EventArgs e)
        {
            this.ucEnhance1.BringToFront();
        }

        private void btnReFog_Click(object sender, EventArgs e)
        {
            this.ucReFog1.BringToFront();
        }

        private void btnBlur_Click(object sender, EventArgs e)
        {
            this.ucBlur1.BringToFront();
        }

        private void btnColorBanlance_Click(object sender, EventArgs e)
        {
            this.ucColorBanlance1.BringToFront();
        }

        private void btnInverseColor_Click(object sender, EventArgs e)
        {
            this.ucInverseColor1.BringToFront();
        }

        private void btnUndistor_Click(object sender, EventArgs e)
        {
            this.ucUndistor1.BringToFront();
        }

        private void btnClearFuzzy_Click(object sender, EventArgs e)
        {
            this.ucClearFuzzy1.BringToFront();
        }

        private void btnClearNoise_Click(object sender, EventArgs e)
        {
            this.ucClearNoise1.BringToFront();
        }

        private void btnClearBlock_Click(object sender, EventArgs e)
        {
            this.ucClearBlock1.BringToFront();
        }

        private void btnSharp_Click(object sender, EventArgs e)
        {
            this.ucSharper1.BringToFront();
        }

        /// <summary>
        /// Mouse capture is released first, then a message is sent to this form's handle through
        /// Win32API.
        /// </summary>
        private void panel2_MouseDown(object sender, MouseEventArgs e)
        {            
            Win32API.ReleaseCapture();
            Win32API.SendMessage(this.Handle);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Sets DialogResult to Cancel before closing, unlike btnOK and the exit button, which
        /// close without changing it.
        /// </summary>
        private void btnCancle_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void skinButtonExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnInitAllArgs_Click(object sender, EventArgs e)
        {
            Reset();
        }

        /// <summary>
        /// The panels start with the defaults from InitializeComponent: ucEnhance1 has Gray -1 and
        /// ratio 1, and the others have Gray 0 and ratio 0.5. Here all ten panels are given the
        /// same renderParams object.
        /// </summary>
        public override void Init(RenderParams renderParams)
        {
            ucEnhance1.Params = renderParams;
            ucReFog1.Params = renderParams;
            ucBlur1.Params = renderParams;
            ucColorBanlance1.Params = renderParams;
            ucUndistor1.Params = renderParams;
            ucClearBlock1.Params = renderParams;
            ucClearNoise1.Params = renderParams;
            ucInverseColor1.Params = renderParams;
            ucClearFuzzy1.Params = renderParams;
            ucSharper1.Params = renderParams;          
        }

        /// <summary>
        /// Calls AppleStyle on eight panels; ucInverseColor1 and ucClearFuzzy1 are not in this
        /// list.
        /// </summary>
        private void AppleStyleDormevan()
        {
            ucEnhance1.AppleStyle();
            ucReFog1.AppleStyle();
            ucBlur1.AppleStyle();
            ucColorBanlance1.AppleStyle();
            ucUndistor1.AppleStyle();
            ucClearBlock1.AppleStyle();
            ucClearNoise1.AppleStyle();
            ucSharper1.AppleStyle();            
        }

        /// <summary>
        /// Resets all ten panels; the Init list also has ten, so a panel added to one list needs
        /// adding to the other.
        /// </summary>
        public void Reset()
        {
            ucEnhance1.Reset();
            ucReFog1.Reset();
            ucBlur1.Reset();
            ucColorBanlance1.Reset();
            ucUndistor1.Reset();
            ucClearBlock1.Reset();
            ucClearNoise1.Reset();
            ucInverseColor1.Reset();
            ucClearFuzzy1.Reset();
            ucSharper1.Reset();            
        }

        private void frmVideoParameters_MouseDown(object sender, MouseEventArgs e)
        {
            Win32API.ReleaseCapture();
            Win32API.SendMessage(this.Handle);
        }

    }
}
