/*
 * Edits the Gaussian blur setting of a RenderParams with a check box and a slider from 1 to 10.
 * Assigning Params pushes Blur and IsUseBlur into the controls. The check box handler enables the
 * slider and writes the filter state back, while the slider handler stores an odd filter size only
 * while blur is on. The reset button and unchecking both return the slider to 7. Label texts and
 * reset button images follow LanguageCom and are refreshed on its LanguageChanged event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Soft.VideoBase;

namespace Soft.Video.Windows
{
    public class BlurArgument : EventArgs
    {
        /// <summary>
        /// Stays -1 unless a filter size is set.
        /// </summary>
        public int FilterSize = -1;

        public BlurArgument() { }
    }

    [ToolboxItem(false)]
    public partial class ucBlur : UserControl
    {       
        public BlurEventHandler BlurBarValueChanged;

        public ucBlur()
        {
            InitializeComponent();
            // Stays disabled until the check box is checked.
            this.GaussianBlurBar.Enabled = false;

            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            // The thumb is a circle 7 pixels smaller than the slider height, so with a height of
            // 21 its diameter is 14.
            path.AddEllipse(new RectangleF(0, 0, this.GaussianBlurBar.Height - 7, this.GaussianBlurBar.Height - 7));
            GaussianBlurBar.ThumbCustomShape = path;

            LanguageCom.GetInstance().LanguageChanged += ucBlur_LanguageChanged;


            LanguageChanged();
        }

        private void ucBlur_LanguageChanged(object sender, EventArgs e)
        {
            LanguageChanged();
        }

        private void LanguageChanged()
        {

            string str = LanguageCom.GetText("VideoPra44");
            label1.Text = str;
            str = LanguageCom.GetText("VideoPra45");
            lblGaussianBlur.Text = str;
            // Non-Chinese languages use the generic button images with a translated caption;
            // Chinese uses the Reset images with no caption.
            if (!LanguageCom.IsChinese)
            {
                btnReset.Normal = Properties.Resources.btnSec_normal;
                btnReset.Pressed = Properties.Resources.btnSec_pressed;
                btnReset.Hover = Properties.Resources.btnSec_hover;
                btnReset.Caption = LanguageCom.GetText("VideoPra40");

            }
            else
            {
                btnReset.Normal = Properties.Resources.Reset_normal;
                btnReset.Pressed = Properties.Resources.Reset_press;
                btnReset.Hover = Properties.Resources.Reset_hover;
                btnReset.Caption = "";
            }
        }

        public RenderParams Params
        {
            get { return _params; }

            set
            {
                _params = value;

                // Null is replaced by a default instance, so the getter never returns null.
                if (_params == null)
                {
                    _params = new RenderParams();
                }

                ValueChangeNotice();
            }
        }

        private void ValueChangeNotice()
        {
            // The slider is set before the check box; setting Checked raises CheckedChanged only
            // when its value changes.
            GaussianBlurBar.Value = Params.Blur;

          
            cbxGaussianBlur.Checked = Params.IsUseBlur;
        }

        /// <summary>
        /// 高斯模糊
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GaussianBlurBar_ValueChanged(object sender, EventArgs e)
        {
            // While blur is off, slider moves change neither the value label nor Params.
            if (!Params.IsUseBlur)
            {
                return;
            }

            lblIPGaussianBlurVal.Text = GaussianBlurBar.Value.ToString();

            // Even values are lowered to the next odd one, so the filter size stays odd: 8 gives
            // 7, 10 gives 9, 7 stays 7.
            Params.Blur = ((GaussianBlurBar.Value % 2) != 0) ? GaussianBlurBar.Value : (GaussianBlurBar.Value - 1);
        }


        private void btnReset_Click(object sender, EventArgs e)
        {
            InitParam();
        }

        //还原设置
        private void InitParam()
        {
            // Setting Value raises ValueChanged, which updates Params.Blur only while blur is on;
            // the label is set here because that handler returns early when blur is off.
            GaussianBlurBar.Value = 7;
            lblIPGaussianBlurVal.Text = "7";
        }

        public Font TextFont
        {
            set
            {
                label1.Font = value;
                lblGaussianBlur.Font = value;
                cbxGaussianBlur.Font = value;
                btnReset.TextFont = value;
                lblIPGaussianBlurVal.Font = value;
            }
        }



        public void Reset()
        {
            // Unchecking raises CheckedChanged only if the box was checked, which disables the
            // slider and resets the blur to 7.
            cbxGaussianBlur.Checked = false;
        }

        public void AppleStyle()
        {
            GaussianBlurBar.ElapsedInnerColor = Color.Firebrick;
            GaussianBlurBar.ElapsedOuterColor = Color.FromArgb(64, 64, 64);
        }

        public void ChangeBackColor(Color col)
        {
            this.BackColor = col;
        }

        private void cbxGaussianBlur_CheckedChanged(object sender, EventArgs e)
        {                 
            BlurArgument arg = new BlurArgument();

            if (cbxGaussianBlur.Checked)
            {
                this.GaussianBlurBar.Enabled = true;
                // The same odd rounding as the slider handler, done here because Params.IsUseBlur
                // is still false at this point when blur is being switched on.
                arg.FilterSize = ((GaussianBlurBar.Value % 2) != 0) ? GaussianBlurBar.Value : (GaussianBlurBar.Value - 1);
                Params.Blur = ((GaussianBlurBar.Value % 2) != 0) ? GaussianBlurBar.Value : (GaussianBlurBar.Value - 1);
            }
            else
            {
                this.GaussianBlurBar.Enabled = false;
                // InitParam runs while Params.IsUseBlur still holds its old value, so the slider
                // handler may also write 7; Blur is then set to 7 explicitly either way.
                InitParam();
                Params.Blur = 7;
            }

            Params.SetFilter(RenderFilters.Gaussian, cbxGaussianBlur.Checked);
            // Assigned last, so the slider handler only starts storing values after the filter has
            // been switched.
            Params.IsUseBlur = cbxGaussianBlur.Checked;
        }

        public void SetFontColor(Color co1)
        {
            this.label1.ForeColor = this.lblGaussianBlur.ForeColor = this.lblIPGaussianBlurVal.ForeColor = this.cbxGaussianBlur.ForeColor = co1;
        }
    }
}
