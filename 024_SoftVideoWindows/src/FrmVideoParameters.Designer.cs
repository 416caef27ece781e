namespace Soft.Video.Windows
{
    partial class frmVideoParameters
    {
        private System.Windows.Forms.Panel panel1;
        private Soft.Controls.UC.SkinButton btnEnhance;
        private Soft.Controls.UC.SkinButton btnInverseColor;
        private Soft.Controls.UC.SkinButton btnColorBanlance;
        private Soft.Controls.UC.SkinButton btnBlur;
        private Soft.Controls.UC.SkinButton btnReFog;
        private ucEnhance ucEnhance1;
        private Soft.Controls.UC.SkinButton btnOK;
        private Soft.Controls.UC.SkinButton btnInitAllArgs;
        private ucReFog ucReFog1;
        private ucBlur ucBlur1;
        private ucInverseColor ucInverseColor1;
        private ucColorBanlance ucColorBanlance1;
        private Soft.Controls.UC.SkinButton btnClearNoise;
        private Soft.Controls.UC.SkinButton btnClearFuzzy;
        private Soft.Controls.UC.SkinButton btnUndistor;
        private Soft.Controls.UC.SkinButton btnClearBlock;
        private Soft.Controls.UC.SkinButton skinButtonExit;
        private ucUndistor ucUndistor1;
        private ucClearFuzzy ucClearFuzzy1;
        private ucClearBlock ucClearBlock1;
        private ucClearNoise ucClearNoise1;
        private Soft.Controls.UC.SkinButton btnSharp;
        private ucSharper ucSharper1;

        private System.ComponentModel.IContainer components = null;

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
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat2 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat3 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat4 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat5 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat6 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat7 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat8 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat9 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat10 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat11 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat12 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat13 = new System.Drawing.StringFormat();
            Soft.VideoBase.RenderParams renderParams1 = new Soft.VideoBase.RenderParams();
            Soft.VideoBase.RenderParams renderParams2 = new Soft.VideoBase.RenderParams();
            Soft.VideoBase.RenderParams renderParams3 = new Soft.VideoBase.RenderParams();
            Soft.VideoBase.RenderParams renderParams4 = new Soft.VideoBase.RenderParams();
            Soft.VideoBase.RenderParams renderParams5 = new Soft.VideoBase.RenderParams();
            Soft.VideoBase.RenderParams renderParams6 = new Soft.VideoBase.RenderParams();
            Soft.VideoBase.RenderParams renderParams7 = new Soft.VideoBase.RenderParams();
            Soft.VideoBase.RenderParams renderParams8 = new Soft.VideoBase.RenderParams();
            Soft.VideoBase.RenderParams renderParams9 = new Soft.VideoBase.RenderParams();
            Soft.VideoBase.RenderParams renderParams10 = new Soft.VideoBase.RenderParams();
            this.skinButtonExit = new Soft.Controls.UC.SkinButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSharp = new Soft.Controls.UC.SkinButton();
            this.btnClearNoise = new Soft.Controls.UC.SkinButton();
            this.btnClearFuzzy = new Soft.Controls.UC.SkinButton();
            this.btnUndistor = new Soft.Controls.UC.SkinButton();
            this.btnClearBlock = new Soft.Controls.UC.SkinButton();
            this.btnInverseColor = new Soft.Controls.UC.SkinButton();
            this.btnColorBanlance = new Soft.Controls.UC.SkinButton();
            this.btnBlur = new Soft.Controls.UC.SkinButton();
            this.btnReFog = new Soft.Controls.UC.SkinButton();
            this.btnEnhance = new Soft.Controls.UC.SkinButton();
            this.btnInitAllArgs = new Soft.Controls.UC.SkinButton();
            this.btnOK = new Soft.Controls.UC.SkinButton();
            this.ucEnhance1 = new ucEnhance();
            this.ucClearNoise1 = new ucClearNoise();
            this.ucClearBlock1 = new ucClearBlock();
            this.ucClearFuzzy1 = new ucClearFuzzy();
            this.ucUndistor1 = new ucUndistor();
            this.ucColorBanlance1 = new ucColorBanlance();
            this.ucInverseColor1 = new ucInverseColor();
            this.ucBlur1 = new ucBlur();
            this.ucReFog1 = new ucReFog();
            this.ucSharper1 = new ucSharper();
            ((System.ComponentModel.ISupportInitialize)(this.skinButtonExit)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnSharp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClearNoise)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClearFuzzy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnUndistor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClearBlock)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnInverseColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnColorBanlance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnBlur)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnReFog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEnhance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnInitAllArgs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOK)).BeginInit();
            this.SuspendLayout();
            // 
            // skinButtonExit
            // 
            this.skinButtonExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.skinButtonExit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(49)))), ((int)(((byte)(49)))));
            this.skinButtonExit.Caption = "";
            this.skinButtonExit.DialogResult = System.Windows.Forms.DialogResult.None;
            this.skinButtonExit.Disable = global::Soft.Video.Windows.Properties.Resources.ExitSec_disable;
            this.skinButtonExit.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinButtonExit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.skinButtonExit.Hover = global::Soft.Video.Windows.Properties.Resources.ExitSec_hover;
            this.skinButtonExit.Image = global::Soft.Video.Windows.Properties.Resources.ExitSec_normal;
            this.skinButtonExit.Location = new System.Drawing.Point(434, 6);
            this.skinButtonExit.Name = "skinButtonExit";
            this.skinButtonExit.Normal = global::Soft.Video.Windows.Properties.Resources.ExitSec_normal;
            this.skinButtonExit.PressButton = false;
            this.skinButtonExit.Pressed = global::Soft.Video.Windows.Properties.Resources.ExitSec_press;
            this.skinButtonExit.PressedFlag = false;
            this.skinButtonExit.Size = new System.Drawing.Size(45, 22);
            this.skinButtonExit.TabIndex = 31;
            this.skinButtonExit.TabStop = false;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat1.Trimming = System.Drawing.StringTrimming.Character;
            this.skinButtonExit.TextAlignment = stringFormat1;
            this.skinButtonExit.TextColor = System.Drawing.SystemColors.ControlText;
            this.skinButtonExit.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinButtonExit.Click += new System.EventHandler(this.skinButtonExit_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.btnSharp);
            this.panel1.Controls.Add(this.btnClearNoise);
            this.panel1.Controls.Add(this.btnClearFuzzy);
            this.panel1.Controls.Add(this.btnUndistor);
            this.panel1.Controls.Add(this.btnClearBlock);
            this.panel1.Controls.Add(this.btnInverseColor);
            this.panel1.Controls.Add(this.btnColorBanlance);
            this.panel1.Controls.Add(this.btnBlur);
            this.panel1.Controls.Add(this.btnReFog);
            this.panel1.Controls.Add(this.btnEnhance);
            this.panel1.Location = new System.Drawing.Point(9, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(106, 332);
            this.panel1.TabIndex = 34;
            // 
            // btnSharp
            // 
            this.btnSharp.BackColor = System.Drawing.Color.Transparent;
            this.btnSharp.Caption = "锐    化";
            this.btnSharp.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSharp.Disable = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnSharp.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSharp.ForeColor = System.Drawing.Color.White;
            this.btnSharp.Hover = global::Soft.Video.Windows.Properties.Resources.button_hover_new;
            this.btnSharp.Image = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnSharp.Location = new System.Drawing.Point(3, 294);
            this.btnSharp.Name = "btnSharp";
            this.btnSharp.Normal = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnSharp.PressButton = false;
            this.btnSharp.Pressed = global::Soft.Video.Windows.Properties.Resources.button_pressed_new;
            this.btnSharp.PressedFlag = false;
            this.btnSharp.Size = new System.Drawing.Size(97, 31);
            this.btnSharp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnSharp.TabIndex = 22;
            this.btnSharp.TabStop = false;
            this.btnSharp.Text = "锐    化";
            stringFormat2.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat2.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat2.Trimming = System.Drawing.StringTrimming.Character;
            this.btnSharp.TextAlignment = stringFormat2;
            this.btnSharp.TextColor = System.Drawing.Color.White;
            this.btnSharp.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSharp.Click += new System.EventHandler(this.btnSharp_Click);
            // 
            // btnClearNoise
            // 
            this.btnClearNoise.BackColor = System.Drawing.Color.Transparent;
            this.btnClearNoise.Caption = "去    噪";
            this.btnClearNoise.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnClearNoise.Disable = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnClearNoise.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnClearNoise.ForeColor = System.Drawing.Color.White;
            this.btnClearNoise.Hover = global::Soft.Video.Windows.Properties.Resources.button_hover_new;
            this.btnClearNoise.Image = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnClearNoise.Location = new System.Drawing.Point(3, 262);
            this.btnClearNoise.Name = "btnClearNoise";
            this.btnClearNoise.Normal = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnClearNoise.PressButton = false;
            this.btnClearNoise.Pressed = global::Soft.Video.Windows.Properties.Resources.button_pressed_new;
            this.btnClearNoise.PressedFlag = false;
            this.btnClearNoise.Size = new System.Drawing.Size(97, 31);
            this.btnClearNoise.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnClearNoise.TabIndex = 21;
            this.btnClearNoise.TabStop = false;
            this.btnClearNoise.Text = "去    噪";
            stringFormat3.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat3.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat3.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat3.Trimming = System.Drawing.StringTrimming.Character;
            this.btnClearNoise.TextAlignment = stringFormat3;
            this.btnClearNoise.TextColor = System.Drawing.Color.White;
            this.btnClearNoise.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnClearNoise.Click += new System.EventHandler(this.btnClearNoise_Click);
            // 
            // btnClearFuzzy
            // 
            this.btnClearFuzzy.BackColor = System.Drawing.Color.Transparent;
            this.btnClearFuzzy.Caption = "去除模糊";
            this.btnClearFuzzy.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnClearFuzzy.Disable = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnClearFuzzy.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnClearFuzzy.ForeColor = System.Drawing.Color.White;
            this.btnClearFuzzy.Hover = global::Soft.Video.Windows.Properties.Resources.button_hover_new;
            this.btnClearFuzzy.Image = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnClearFuzzy.Location = new System.Drawing.Point(3, 230);
            this.btnClearFuzzy.Name = "btnClearFuzzy";
            this.btnClearFuzzy.Normal = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnClearFuzzy.PressButton = false;
            this.btnClearFuzzy.Pressed = global::Soft.Video.Windows.Properties.Resources.button_pressed_new;
            this.btnClearFuzzy.PressedFlag = false;
            this.btnClearFuzzy.Size = new System.Drawing.Size(97, 31);
            this.btnClearFuzzy.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnClearFuzzy.TabIndex = 20;
            this.btnClearFuzzy.TabStop = false;
            this.btnClearFuzzy.Text = "去除模糊";
            stringFormat4.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat4.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat4.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat4.Trimming = System.Drawing.StringTrimming.Character;
            this.btnClearFuzzy.TextAlignment = stringFormat4;
            this.btnClearFuzzy.TextColor = System.Drawing.Color.White;
            this.btnClearFuzzy.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnClearFuzzy.Click += new System.EventHandler(this.btnClearFuzzy_Click);
            // 
            // btnUndistor
            // 
            this.btnUndistor.BackColor = System.Drawing.Color.Transparent;
            this.btnUndistor.Caption = "变形校正";
            this.btnUndistor.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnUndistor.Disable = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnUndistor.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnUndistor.ForeColor = System.Drawing.Color.White;
            this.btnUndistor.Hover = global::Soft.Video.Windows.Properties.Resources.button_hover_new;
            this.btnUndistor.Image = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnUndistor.Location = new System.Drawing.Point(3, 198);
            this.btnUndistor.Name = "btnUndistor";
            this.btnUndistor.Normal = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnUndistor.PressButton = false;
            this.btnUndistor.Pressed = global::Soft.Video.Windows.Properties.Resources.button_pressed_new;
            this.btnUndistor.PressedFlag = false;
            this.btnUndistor.Size = new System.Drawing.Size(97, 31);
            this.btnUndistor.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnUndistor.TabIndex = 19;
            this.btnUndistor.TabStop = false;
            this.btnUndistor.Text = "变形校正";
            stringFormat5.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat5.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat5.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat5.Trimming = System.Drawing.StringTrimming.Character;
            this.btnUndistor.TextAlignment = stringFormat5;
            this.btnUndistor.TextColor = System.Drawing.Color.White;
            this.btnUndistor.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnUndistor.Click += new System.EventHandler(this.btnUndistor_Click);
            // 
            // btnClearBlock
            // 
            this.btnClearBlock.BackColor = System.Drawing.Color.Transparent;
            this.btnClearBlock.Caption = "去    块";
            this.btnClearBlock.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnClearBlock.Disable = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnClearBlock.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnClearBlock.ForeColor = System.Drawing.Color.White;
            this.btnClearBlock.Hover = global::Soft.Video.Windows.Properties.Resources.button_hover_new;
            this.btnClearBlock.Image = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnClearBlock.Location = new System.Drawing.Point(4, 166);
            this.btnClearBlock.Name = "btnClearBlock";
            this.btnClearBlock.Normal = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnClearBlock.PressButton = false;
            this.btnClearBlock.Pressed = global::Soft.Video.Windows.Properties.Resources.button_pressed_new;
            this.btnClearBlock.PressedFlag = false;
            this.btnClearBlock.Size = new System.Drawing.Size(97, 31);
            this.btnClearBlock.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnClearBlock.TabIndex = 18;
            this.btnClearBlock.TabStop = false;
            this.btnClearBlock.Text = "去    块";
            stringFormat6.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat6.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat6.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat6.Trimming = System.Drawing.StringTrimming.Character;
            this.btnClearBlock.TextAlignment = stringFormat6;
            this.btnClearBlock.TextColor = System.Drawing.Color.White;
            this.btnClearBlock.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnClearBlock.Click += new System.EventHandler(this.btnClearBlock_Click);
            // 
            // btnInverseColor
            // 
            this.btnInverseColor.BackColor = System.Drawing.Color.Transparent;
            this.btnInverseColor.Caption = "反    色";
            this.btnInverseColor.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnInverseColor.Disable = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnInverseColor.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnInverseColor.ForeColor = System.Drawing.Color.White;
            this.btnInverseColor.Hover = global::Soft.Video.Windows.Properties.Resources.button_hover_new;
            this.btnInverseColor.Image = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnInverseColor.Location = new System.Drawing.Point(4, 134);
            this.btnInverseColor.Name = "btnInverseColor";
            this.btnInverseColor.Normal = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnInverseColor.PressButton = false;
            this.btnInverseColor.Pressed = global::Soft.Video.Windows.Properties.Resources.button_pressed_new;
            this.btnInverseColor.PressedFlag = false;
            this.btnInverseColor.Size = new System.Drawing.Size(97, 31);
            this.btnInverseColor.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnInverseColor.TabIndex = 16;
            this.btnInverseColor.TabStop = false;
            this.btnInverseColor.Text = "反    色";
            stringFormat7.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat7.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat7.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat7.Trimming = System.Drawing.StringTrimming.Character;
            this.btnInverseColor.TextAlignment = stringFormat7;
            this.btnInverseColor.TextColor = System.Drawing.Color.White;
            this.btnInverseColor.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnInverseColor.Click += new System.EventHandler(this.btnInverseColor_Click);
            // 
            // btnColorBanlance
            // 
            this.btnColorBanlance.BackColor = System.Drawing.Color.Transparent;
            this.btnColorBanlance.Caption = "色偏恢复";
            this.btnColorBanlance.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnColorBanlance.Disable = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnColorBanlance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnColorBanlance.ForeColor = System.Drawing.Color.White;
            this.btnColorBanlance.Hover = global::Soft.Video.Windows.Properties.Resources.button_hover_new;
            this.btnColorBanlance.Image = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnColorBanlance.Location = new System.Drawing.Point(4, 102);
            this.btnColorBanlance.Name = "btnColorBanlance";
            this.btnColorBanlance.Normal = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnColorBanlance.PressButton = false;
            this.btnColorBanlance.Pressed = global::Soft.Video.Windows.Properties.Resources.button_pressed_new;
            this.btnColorBanlance.PressedFlag = false;
            this.btnColorBanlance.Size = new System.Drawing.Size(97, 31);
            this.btnColorBanlance.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnColorBanlance.TabIndex = 15;
            this.btnColorBanlance.TabStop = false;
            this.btnColorBanlance.Text = "色偏恢复";
            stringFormat8.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat8.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat8.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat8.Trimming = System.Drawing.StringTrimming.Character;
            this.btnColorBanlance.TextAlignment = stringFormat8;
            this.btnColorBanlance.TextColor = System.Drawing.Color.White;
            this.btnColorBanlance.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnColorBanlance.Click += new System.EventHandler(this.btnColorBanlance_Click);
            // 
            // btnBlur
            // 
            this.btnBlur.BackColor = System.Drawing.Color.Transparent;
            this.btnBlur.Caption = "光    滑";
            this.btnBlur.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnBlur.Disable = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnBlur.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnBlur.ForeColor = System.Drawing.Color.White;
            this.btnBlur.Hover = global::Soft.Video.Windows.Properties.Resources.button_hover_new;
            this.btnBlur.Image = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnBlur.Location = new System.Drawing.Point(4, 70);
            this.btnBlur.Name = "btnBlur";
            this.btnBlur.Normal = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnBlur.PressButton = false;
            this.btnBlur.Pressed = global::Soft.Video.Windows.Properties.Resources.button_pressed_new;
            this.btnBlur.PressedFlag = false;
            this.btnBlur.Size = new System.Drawing.Size(97, 31);
            this.btnBlur.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnBlur.TabIndex = 14;
            this.btnBlur.TabStop = false;
            this.btnBlur.Text = "光    滑";
            stringFormat9.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat9.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat9.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat9.Trimming = System.Drawing.StringTrimming.Character;
            this.btnBlur.TextAlignment = stringFormat9;
            this.btnBlur.TextColor = System.Drawing.Color.White;
            this.btnBlur.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnBlur.Click += new System.EventHandler(this.btnBlur_Click);
            // 
            // btnReFog
            // 
            this.btnReFog.BackColor = System.Drawing.Color.Transparent;
            this.btnReFog.Caption = "去    雾";
            this.btnReFog.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnReFog.Disable = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnReFog.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReFog.ForeColor = System.Drawing.Color.White;
            this.btnReFog.Hover = global::Soft.Video.Windows.Properties.Resources.button_hover_new;
            this.btnReFog.Image = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnReFog.Location = new System.Drawing.Point(4, 38);
            this.btnReFog.Name = "btnReFog";
            this.btnReFog.Normal = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnReFog.PressButton = false;
            this.btnReFog.Pressed = global::Soft.Video.Windows.Properties.Resources.button_pressed_new;
            this.btnReFog.PressedFlag = false;
            this.btnReFog.Size = new System.Drawing.Size(97, 31);
            this.btnReFog.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnReFog.TabIndex = 13;
            this.btnReFog.TabStop = false;
            this.btnReFog.Text = "去    雾";
            stringFormat10.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat10.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat10.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat10.Trimming = System.Drawing.StringTrimming.Character;
            this.btnReFog.TextAlignment = stringFormat10;
            this.btnReFog.TextColor = System.Drawing.Color.White;
            this.btnReFog.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReFog.Click += new System.EventHandler(this.btnReFog_Click);
            // 
            // btnEnhance
            // 
            this.btnEnhance.BackColor = System.Drawing.Color.Transparent;
            this.btnEnhance.Caption = "视频增强";
            this.btnEnhance.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEnhance.Disable = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnEnhance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnEnhance.ForeColor = System.Drawing.Color.White;
            this.btnEnhance.Hover = global::Soft.Video.Windows.Properties.Resources.button_hover_new;
            this.btnEnhance.Image = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnEnhance.Location = new System.Drawing.Point(4, 6);
            this.btnEnhance.Name = "btnEnhance";
            this.btnEnhance.Normal = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnEnhance.PressButton = false;
            this.btnEnhance.Pressed = global::Soft.Video.Windows.Properties.Resources.button_pressed_new;
            this.btnEnhance.PressedFlag = false;
            this.btnEnhance.Size = new System.Drawing.Size(97, 31);
            this.btnEnhance.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnEnhance.TabIndex = 12;
            this.btnEnhance.TabStop = false;
            this.btnEnhance.Text = "视频增强";
            stringFormat11.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat11.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat11.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat11.Trimming = System.Drawing.StringTrimming.Character;
            this.btnEnhance.TextAlignment = stringFormat11;
            this.btnEnhance.TextColor = System.Drawing.Color.White;
            this.btnEnhance.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnEnhance.Click += new System.EventHandler(this.btnEnhance_Click);
            // 
            // btnInitAllArgs
            // 
            this.btnInitAllArgs.BackColor = System.Drawing.Color.Transparent;
            this.btnInitAllArgs.Caption = "全部参数初始化";
            this.btnInitAllArgs.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnInitAllArgs.Disable = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnInitAllArgs.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnInitAllArgs.ForeColor = System.Drawing.Color.White;
            this.btnInitAllArgs.Hover = global::Soft.Video.Windows.Properties.Resources.button_hover_new;
            this.btnInitAllArgs.Image = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnInitAllArgs.Location = new System.Drawing.Point(272, 382);
            this.btnInitAllArgs.Name = "btnInitAllArgs";
            this.btnInitAllArgs.Normal = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnInitAllArgs.PressButton = false;
            this.btnInitAllArgs.Pressed = global::Soft.Video.Windows.Properties.Resources.button_pressed_new;
            this.btnInitAllArgs.PressedFlag = false;
            this.btnInitAllArgs.Size = new System.Drawing.Size(97, 31);
            this.btnInitAllArgs.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnInitAllArgs.TabIndex = 37;
            this.btnInitAllArgs.TabStop = false;
            this.btnInitAllArgs.Text = "全部参数初始化";
            stringFormat12.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat12.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat12.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat12.Trimming = System.Drawing.StringTrimming.Character;
            this.btnInitAllArgs.TextAlignment = stringFormat12;
            this.btnInitAllArgs.TextColor = System.Drawing.Color.White;
            this.btnInitAllArgs.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnInitAllArgs.Click += new System.EventHandler(this.btnInitAllArgs_Click);
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.Caption = "确定";
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOK.Disable = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnOK.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOK.ForeColor = System.Drawing.Color.White;
            this.btnOK.Hover = global::Soft.Video.Windows.Properties.Resources.button_hover_new;
            this.btnOK.Image = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnOK.Location = new System.Drawing.Point(375, 382);
            this.btnOK.Name = "btnOK";
            this.btnOK.Normal = global::Soft.Video.Windows.Properties.Resources.button_normal_new;
            this.btnOK.PressButton = false;
            this.btnOK.Pressed = global::Soft.Video.Windows.Properties.Resources.button_pressed_new;
            this.btnOK.PressedFlag = false;
            this.btnOK.Size = new System.Drawing.Size(97, 31);
            this.btnOK.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnOK.TabIndex = 36;
            this.btnOK.TabStop = false;
            this.btnOK.Text = "确定";
            stringFormat13.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat13.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat13.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat13.Trimming = System.Drawing.StringTrimming.Character;
            this.btnOK.TextAlignment = stringFormat13;
            this.btnOK.TextColor = System.Drawing.Color.White;
            this.btnOK.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // ucEnhance1
            // 
            this.ucEnhance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(23)))), ((int)(((byte)(25)))));
            this.ucEnhance1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucEnhance1.Location = new System.Drawing.Point(120, 40);
            this.ucEnhance1.Name = "ucEnhance1";
            renderParams1.BlockDegree = 0;
            renderParams1.Blur = 7;
            renderParams1.ColorBalance = 0;
            renderParams1.Contrast = 10;
            renderParams1.Gray = -1;
            renderParams1.Hue = 0;
            renderParams1.IgnoreFogDegree = 0;
            renderParams1.IgnoreNoiseDegree = 0;
            renderParams1.K1 = 0D;
            renderParams1.K2 = 0D;
            renderParams1.Light = 0;
            renderParams1.P1 = 0D;
            renderParams1.P2 = 0D;
            renderParams1.RatioX = 1D;
            renderParams1.RatioY = 1D;
            renderParams1.RotateAngle = 0D;
            renderParams1.Saturation = 0;
            renderParams1.SharpSigma = 0D;
            renderParams1.SharpSize = 0;
            this.ucEnhance1.Params = renderParams1;
            this.ucEnhance1.Size = new System.Drawing.Size(354, 332);
            this.ucEnhance1.TabIndex = 35;
            // 
            // ucClearNoise1
            // 
            this.ucClearNoise1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(23)))), ((int)(((byte)(25)))));
            this.ucClearNoise1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucClearNoise1.Location = new System.Drawing.Point(120, 40);
            this.ucClearNoise1.Name = "ucClearNoise1";
            renderParams2.BlockDegree = 0;
            renderParams2.Blur = 7;
            renderParams2.ColorBalance = 140;
            renderParams2.Contrast = 10;
            renderParams2.Gray = 0;
            renderParams2.Hue = 0;
            renderParams2.IgnoreFogDegree = 200;
            renderParams2.IgnoreNoiseDegree = 0;
            renderParams2.K1 = 0D;
            renderParams2.K2 = 0D;
            renderParams2.Light = 0;
            renderParams2.P1 = 0D;
            renderParams2.P2 = 0D;
            renderParams2.RatioX = 0.5D;
            renderParams2.RatioY = 0.5D;
            renderParams2.RotateAngle = 0D;
            renderParams2.Saturation = 0;
            renderParams2.SharpSigma = 0D;
            renderParams2.SharpSize = 0;
            this.ucClearNoise1.Params = renderParams2;
            this.ucClearNoise1.Size = new System.Drawing.Size(354, 332);
            this.ucClearNoise1.TabIndex = 45;
            // 
            // ucClearBlock1
            // 
            this.ucClearBlock1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(23)))), ((int)(((byte)(25)))));
            this.ucClearBlock1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucClearBlock1.Location = new System.Drawing.Point(120, 40);
            this.ucClearBlock1.Name = "ucClearBlock1";
            renderParams3.BlockDegree = 0;
            renderParams3.Blur = 7;
            renderParams3.ColorBalance = 140;
            renderParams3.Contrast = 10;
            renderParams3.Gray = 0;
            renderParams3.Hue = 0;
            renderParams3.IgnoreFogDegree = 200;
            renderParams3.IgnoreNoiseDegree = 0;
            renderParams3.K1 = 0D;
            renderParams3.K2 = 0D;
            renderParams3.Light = 0;
            renderParams3.P1 = 0D;
            renderParams3.P2 = 0D;
            renderParams3.RatioX = 0.5D;
            renderParams3.RatioY = 0.5D;
            renderParams3.RotateAngle = 0D;
            renderParams3.Saturation = 0;
            renderParams3.SharpSigma = 0D;
            renderParams3.SharpSize = 0;
            this.ucClearBlock1.Params = renderParams3;
            this.ucClearBlock1.Size = new System.Drawing.Size(354, 332);
            this.ucClearBlock1.TabIndex = 44;
            // 
            // ucClearFuzzy1
            // 
            this.ucClearFuzzy1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(23)))), ((int)(((byte)(25)))));
            this.ucClearFuzzy1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucClearFuzzy1.Location = new System.Drawing.Point(120, 40);
            this.ucClearFuzzy1.Name = "ucClearFuzzy1";
            renderParams4.BlockDegree = 0;
            renderParams4.Blur = 7;
            renderParams4.ColorBalance = 140;
            renderParams4.Contrast = 10;
            renderParams4.Gray = 0;
            renderParams4.Hue = 0;
            renderParams4.IgnoreFogDegree = 200;
            renderParams4.IgnoreNoiseDegree = 0;
            renderParams4.K1 = 0D;
            renderParams4.K2 = 0D;
            renderParams4.Light = 0;
            renderParams4.P1 = 0D;
            renderParams4.P2 = 0D;
            renderParams4.RatioX = 0.5D;
            renderParams4.RatioY = 0.5D;
            renderParams4.RotateAngle = 0D;
            renderParams4.Saturation = 0;
            renderParams4.SharpSigma = 0D;
            renderParams4.SharpSize = 0;
            this.ucClearFuzzy1.Params = renderParams4;
            this.ucClearFuzzy1.Size = new System.Drawing.Size(354, 332);
            this.ucClearFuzzy1.TabIndex = 43;
            // 
            // ucUndistor1
            // 
            this.ucUndistor1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(23)))), ((int)(((byte)(25)))));
            this.ucUndistor1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucUndistor1.Location = new System.Drawing.Point(120, 40);
            this.ucUndistor1.Name = "ucUndistor1";
            renderParams5.BlockDegree = 0;
            renderParams5.Blur = 7;
            renderParams5.ColorBalance = 140;
            renderParams5.Contrast = 10;
            renderParams5.Gray = 0;
            renderParams5.Hue = 0;
            renderParams5.IgnoreFogDegree = 200;
            renderParams5.IgnoreNoiseDegree = 0;
            renderParams5.K1 = 0D;
            renderParams5.K2 = 0D;
            renderParams5.Light = 0;
            renderParams5.P1 = 0D;
            renderParams5.P2 = 0D;
            renderParams5.RatioX = 0.5D;
            renderParams5.RatioY = 0.5D;
            renderParams5.RotateAngle = 0D;
            renderParams5.Saturation = 0;
            renderParams5.SharpSigma = 0D;
            renderParams5.SharpSize = 0;
            this.ucUndistor1.Params = renderParams5;
            this.ucUndistor1.RotateAngle = 0D;
            this.ucUndistor1.Size = new System.Drawing.Size(354, 332);
            this.ucUndistor1.TabIndex = 42;
            // 
            // ucColorBanlance1
            // 
            this.ucColorBanlance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(23)))), ((int)(((byte)(25)))));
            this.ucColorBanlance1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucColorBanlance1.Location = new System.Drawing.Point(120, 40);
            this.ucColorBanlance1.Name = "ucColorBanlance1";
            renderParams6.BlockDegree = 0;
            renderParams6.Blur = 7;
            renderParams6.ColorBalance = 140;
            renderParams6.Contrast = 10;
            renderParams6.Gray = 0;
            renderParams6.Hue = 0;
            renderParams6.IgnoreFogDegree = 200;
            renderParams6.IgnoreNoiseDegree = 0;
            renderParams6.K1 = 0D;
            renderParams6.K2 = 0D;
            renderParams6.Light = 0;
            renderParams6.P1 = 0D;
            renderParams6.P2 = 0D;
            renderParams6.RatioX = 0.5D;
            renderParams6.RatioY = 0.5D;
            renderParams6.RotateAngle = 0D;
            renderParams6.Saturation = 0;
            renderParams6.SharpSigma = 0D;
            renderParams6.SharpSize = 0;
            this.ucColorBanlance1.Params = renderParams6;
            this.ucColorBanlance1.Size = new System.Drawing.Size(354, 332);
            this.ucColorBanlance1.TabIndex = 41;
            // 
            // ucInverseColor1
            // 
            this.ucInverseColor1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(23)))), ((int)(((byte)(25)))));
            this.ucInverseColor1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucInverseColor1.Location = new System.Drawing.Point(120, 40);
            this.ucInverseColor1.Name = "ucInverseColor1";
            renderParams7.BlockDegree = 0;
            renderParams7.Blur = 7;
            renderParams7.ColorBalance = 140;
            renderParams7.Contrast = 10;
            renderParams7.Gray = 0;
            renderParams7.Hue = 0;
            renderParams7.IgnoreFogDegree = 200;
            renderParams7.IgnoreNoiseDegree = 0;
            renderParams7.K1 = 0D;
            renderParams7.K2 = 0D;
            renderParams7.Light = 0;
            renderParams7.P1 = 0D;
            renderParams7.P2 = 0D;
            renderParams7.RatioX = 0.5D;
            renderParams7.RatioY = 0.5D;
            renderParams7.RotateAngle = 0D;
            renderParams7.Saturation = 0;
            renderParams7.SharpSigma = 0D;
            renderParams7.SharpSize = 0;
            this.ucInverseColor1.Params = renderParams7;
            this.ucInverseColor1.Size = new System.Drawing.Size(354, 332);
            this.ucInverseColor1.TabIndex = 40;
            // 
            // ucBlur1
            // 
            this.ucBlur1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(23)))), ((int)(((byte)(25)))));
            this.ucBlur1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucBlur1.Location = new System.Drawing.Point(120, 40);
            this.ucBlur1.Name = "ucBlur1";
            renderParams8.BlockDegree = 0;
            renderParams8.Blur = 7;
            renderParams8.ColorBalance = 140;
            renderParams8.Contrast = 10;
            renderParams8.Gray = 0;
            renderParams8.Hue = 0;
            renderParams8.IgnoreFogDegree = 200;
            renderParams8.IgnoreNoiseDegree = 0;
            renderParams8.K1 = 0D;
            renderParams8.K2 = 0D;
            renderParams8.Light = 0;
            renderParams8.P1 = 0D;
            renderParams8.P2 = 0D;
            renderParams8.RatioX = 0.5D;
            renderParams8.RatioY = 0.5D;
            renderParams8.RotateAngle = 0D;
            renderParams8.Saturation = 0;
            renderParams8.SharpSigma = 0D;
            renderParams8.SharpSize = 0;
            this.ucBlur1.Params = renderParams8;
            this.ucBlur1.Size = new System.Drawing.Size(354, 332);
            this.ucBlur1.TabIndex = 39;
            // 
            // ucReFog1
            // 
            this.ucReFog1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(23)))), ((int)(((byte)(25)))));
            this.ucReFog1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucReFog1.Location = new System.Drawing.Point(120, 40);
            this.ucReFog1.Name = "ucReFog1";
            renderParams9.BlockDegree = 0;
            renderParams9.Blur = 7;
            renderParams9.ColorBalance = 140;
            renderParams9.Contrast = 10;
            renderParams9.Gray = 0;
            renderParams9.Hue = 0;
            renderParams9.IgnoreFogDegree = 200;
            renderParams9.IgnoreNoiseDegree = 0;
            renderParams9.K1 = 0D;
            renderParams9.K2 = 0D;
            renderParams9.Light = 0;
            renderParams9.P1 = 0D;
            renderParams9.P2 = 0D;
            renderParams9.RatioX = 0.5D;
            renderParams9.RatioY = 0.5D;
            renderParams9.RotateAngle = 0D;
            renderParams9.Saturation = 0;
            renderParams9.SharpSigma = 0D;
            renderParams9.SharpSize = 0;
            this.ucReFog1.Params = renderParams9;
            this.ucReFog1.Size = new System.Drawing.Size(354, 332);
            this.ucReFog1.TabIndex = 38;
            // 
            // ucSharper1
            // 
            this.ucSharper1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(23)))), ((int)(((byte)(25)))));
            this.ucSharper1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucSharper1.Location = new System.Drawing.Point(120, 40);
            this.ucSharper1.Name = "ucSharper1";
            renderParams10.BlockDegree = 0;
            renderParams10.Blur = 7;
            renderParams10.ColorBalance = 140;
            renderParams10.Contrast = 10;
            renderParams10.Gray = 0;
            renderParams10.Hue = 0;
            renderParams10.IgnoreFogDegree = 200;
            renderParams10.IgnoreNoiseDegree = 0;
            renderParams10.K1 = 0D;
            renderParams10.K2 = 0D;
            renderParams10.Light = 0;
            renderParams10.P1 = 0D;
            renderParams10.P2 = 0D;
            renderParams10.RatioX = 0.5D;
            renderParams10.RatioY = 0.5D;
            renderParams10.RotateAngle = 0D;
            renderParams10.Saturation = 0;
            renderParams10.SharpSigma = 0D;
            renderParams10.SharpSize = 0;
            this.ucSharper1.Params = renderParams10;
            this.ucSharper1.Size = new System.Drawing.Size(354, 332);
            this.ucSharper1.TabIndex = 46;
            // 
            // frmVideoParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(23)))), ((int)(((byte)(25)))));
            this.BackgroundImage = global::Soft.Video.Windows.Properties.Resources.VideoPar_bg;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(484, 425);
            this.Controls.Add(this.skinButtonExit);
            this.Controls.Add(this.ucEnhance1);
            this.Controls.Add(this.ucClearNoise1);
            this.Controls.Add(this.ucClearBlock1);
            this.Controls.Add(this.ucClearFuzzy1);
            this.Controls.Add(this.ucUndistor1);
            this.Controls.Add(this.ucColorBanlance1);
            this.Controls.Add(this.ucInverseColor1);
            this.Controls.Add(this.ucBlur1);
            this.Controls.Add(this.ucReFog1);
            this.Controls.Add(this.btnInitAllArgs);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ucSharper1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmVideoParameters";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmVideoParameters";
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmVideoParameters_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.skinButtonExit)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnSharp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClearNoise)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClearFuzzy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnUndistor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClearBlock)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnInverseColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnColorBanlance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnBlur)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnReFog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEnhance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnInitAllArgs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOK)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
