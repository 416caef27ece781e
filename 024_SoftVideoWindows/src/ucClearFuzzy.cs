/*
 * Hosts the deblurring panel: one checkbox turns the ClearFuzzy render filter on or off and
 * records the choice as IsUseClearFuzzy on the shared RenderParams object. Assigning Params copies
 * that flag into the checkbox, and the checkbox handler writes back into the same object. Label
 * and checkbox texts come from the language singleton and are refreshed on every language change.
 */
using Soft.VideoBase;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Soft.Video.Windows
{
    /// <summary>
    /// Keeps the control out of the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public class ucClearFuzzy : UserControl
    {
        public ucClearFuzzy()
        {
            InitializeComponent();
            LanguageCom.GetInstance().LanguageChanged += new EventHandler(ucClearFuzzy_LanguageChanged);
            LanguageChanged();
        }

        void ucClearFuzzy_LanguageChanged(object sender, EventArgs e)
        {
            LanguageChanged();
        }
        private void LanguageChanged()
        {
            this.label1.Text = LanguageCom.GetText("VideoPra32");
            cbxClearBlock.Text = LanguageCom.GetText("VideoPra33");
        }
        /// <summary>
        /// 设置与获取参数的关联类
        /// </summary>
        public RenderParams Params
        {
            get { return _params; }
            set
            {
                _params = value;
                // Null is replaced by a fresh RenderParams, so the handlers can use Params without
                // checks.
                if (this._params == null)
                {
                    this._params = new RenderParams();
                }
                ValueChangeNotice();
            }
        }
        private RenderParams _params = new RenderParams();

        /// <summary>
        /// 值改变通知
        /// </summary>
        private void ValueChangeNotice()
        {
            // Setting Checked raises CheckedChanged only when the value actually changes, and that
            // handler then writes the filter state back into the new Params.
            this.cbxClearBlock.Checked = this.Params.IsUseClearFuzzy;
        }

        /// <summary>
        /// 文本的字体
        /// </summary>
        public Font TextFont
        {
            set
            {
                this.label1.Font = value;
                this.cbxClearBlock.Font = value;
            }
        }

        #region 主板处理

        private void cbxClearBlock_CheckedChanged(object sender, EventArgs e)
        {
            // The filter switch and the IsUseClearFuzzy flag are both taken from the checkbox, so
            // they agree after every toggle.
            this.Params.SetFilter(RenderFilters.ClearFuzzy, this.cbxClearBlock.Checked);
            this.Params.IsUseClearFuzzy = this.cbxClearBlock.Checked;
        }
        public void Reset()
        {
            this.cbxClearBlock.Checked = false;
            // Clears the filter explicitly, since unchecking an already clear box raises no event;
            // in that case IsUseClearFuzzy is left as it was.
            this.Params.SetFilter(RenderFilters.ClearFuzzy, false);
        }
        #endregion
        public void ChangeBackColor(Color col)
        {
            this.BackColor = col;
        }
        public void SetFontColor(Color co1)
        {
            // One chained assignment gives the title, the value label and the checkbox the same
            // colour.
            this.label1.ForeColor = lblIPGaussianBlurVal.ForeColor = cbxClearBlock.ForeColor = co1;
        }

        private Label label1;
        private CheckBox cbxClearBlock;
        private Label lblIPGaussianBlurVal;
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.cbxClearBlock = new CheckBox();
            this.lblIPGaussianBlurVal = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("宋体", 10F, FontStyle.Bold);
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(5, 11);
            this.label1.Name = "label1";
            this.label1.Size = new Size(52, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "去模糊";
            // 
            // cbxClearBlock
            // 
            this.cbxClearBlock.AutoSize = true;
            this.cbxClearBlock.Font = new Font("宋体", 9F);
            this.cbxClearBlock.ForeColor = Color.White;
            this.cbxClearBlock.Location = new Point(8, 51);
            this.cbxClearBlock.Name = "cbxClearBlock";
            this.cbxClearBlock.Size = new Size(84, 16);
            this.cbxClearBlock.TabIndex = 3;
            this.cbxClearBlock.Text = "启用去模糊";
            this.cbxClearBlock.UseVisualStyleBackColor = true;
            this.cbxClearBlock.CheckedChanged += new EventHandler(this.cbxClearBlock_CheckedChanged);
            // 
            // lblIPGaussianBlurVal
            // 
            this.lblIPGaussianBlurVal.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lblIPGaussianBlurVal.ForeColor = Color.White;
            this.lblIPGaussianBlurVal.Location = new Point(298, 47);
            this.lblIPGaussianBlurVal.Name = "lblIPGaussianBlurVal";
            this.lblIPGaussianBlurVal.Size = new Size(50, 20);
            this.lblIPGaussianBlurVal.TabIndex = 30;
            this.lblIPGaussianBlurVal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // ucClearFuzzy
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(19, 23, 25);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblIPGaussianBlurVal);
            this.Controls.Add(this.cbxClearBlock);
            this.Name = "ucClearFuzzy";
            this.Size = new Size(415, 300);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
