/*
 * Supplies a fixed visual theme for message-style windows through the ISystemStyle contract:
 * constant sizes, colors, font family and flat button style, plus three DPI-scaled font sizes and
 * six images. The constructor sets the font sizes and the image folder, so every getter depends on
 * it having run. Each image getter checks the Images folder under the startup path for a named PNG
 * on every read and falls back to an embedded resource bitmap when the file is absent.
 */
namespace Soft.Utils
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using System.IO;


  public class PESystemStyle : ISystemStyle
  {
    #region ISystemStyle 成员

    public float Opacity
    {
      get { return 0.8f; }
    }

    public int ButtonWidth
    {
      get  {  return 80;  }
    }

    public int ButtonHeight
    {
      get  {  return 30;  }
    }

    public int ButtonPadding
    {
      get { return 10; }
    }

    public int ButtonBottom
    {
      get  {  return 10;  }
    }

    /// <summary>
    /// Backs FontSize only; ButtonFontSize reads the separate buttonFontSize field declared at the
    /// end of the class.
    /// </summary>
    private float fontSize;
    public float ButtonFontSize
    {
      get  {  return buttonFontSize;  }
    }

    public int IconSize
    {
      get  {  return 32;  }
    }

    public Color HintBackColor
    {
      get  {  return Color.FromArgb(59, 60, 62);  }
    }

    public Color HintForeColor
    {
      get  {  return Color.Gray;  }
    }

    public FontStyle HintFontStyle
    {
      get  {  return FontStyle.Bold;  }
    }

    private float colorFontSize;
    public float ColorFontSize
    {
      get  {  return colorFontSize;  }
    }

    public float FontSize
    {
      get  {  return fontSize;  }
    }

    public string FontFamily
    {
      get  {  return "Microsoft YaHei";  }
    }

    public FlatStyle ButtonFlatStyle
    {
      get  {  return FlatStyle.Flat;  }
    }

    public Color ButtonBackColor
    {
      get  {  return Color.FromArgb(49, 118, 179);  }
    }

    public Color ButtonOverColor
    {
      get  {  return Color.FromArgb(40, 108, 170);  }
    }

    public Color ButtonDownColor
    {
      get  {  return Color.FromArgb(31, 98, 157);  }
    }

    public Color ButtonForeColor
    {
      get  {  return Color.White;  }
    }

    public Color BodyBackColor
    {
      get  {  return Color.FromArgb(32, 32, 32);  }
    }

    public Color BodyForeColor
    {
      get  {  return Color.Gray;  }
    }

    private string imagePath;
    public Image CloseNoraml
    {
      get
      {
        // The path is the Images folder, a backslash and the file name, so a PNG placed there
        // overrides the embedded close image without a rebuild; a missing folder also makes
        // File.Exists false and leads to the resource.
        if (!File.Exists(imagePath + @"\CloseNoraml.png"))
        {
          return Soft.Utils.Properties.Resources.MsgClose_Normal;
        }
        else { return Image.FromFile(imagePath + "\\CloseNoraml.png"); }
      }
    }

    public Image CloseHover
    {
      get
      {
        if (!File.Exists(imagePath + @"\CloseHover.png"))
        {
          return Soft.Utils.Properties.Resources.MsgClose_Hover;
        }
        else { return Image.FromFile(imagePath + "\\CloseHover.png"); }
      }
    }

    public Image ClosePressed
    {
      get
      {
        if (!File.Exists(imagePath + @"\ClosePressed.png"))
        {
          return Soft.Utils.Properties.Resources.MsgClose_Pressed;
        }
        else { return Image.FromFile(imagePath + "\\ClosePressed.png"); }
      }
    }

    public int CloseWidth
    {
      get  {  return 16;  }
    }

    public int CloseHeight
    {
      get  {  return 18;  }
    }

    public Color ButtonBorderColor
    {
      get  {  return Color.FromArgb(0, 188, 82);  }
    }

    public Image IconError
    {
      get
      {
        if (!File.Exists(imagePath + @"\IconError.png"))
        {
          return Soft.Utils.Properties.Resources.Msg_Error;
        }
        else { return Image.FromFile(imagePath + "\\IconError.png"); }
      }
    }

    public Image IconInformation
    {
      get
      {
        if (!File.Exists(imagePath + @"\IconInformation.png"))
        {
          return Soft.Utils.Properties.Resources.Msg_Information;
        }
        else { return Image.FromFile(imagePath + "\\IconInformation.png"); }
      }
    }

    public Image IconWarning
    {
      get
      {
        if (!File.Exists(imagePath + @"\IconWarning.png"))
        {
          return Soft.Utils.Properties.Resources.Msg_Warning;
        }
        else { return Image.FromFile(imagePath + "\\IconWarning.png"); }
      }
    }

    public Image IconQuestion
    {
      get
      {
        if (!File.Exists(imagePath + @"\IconQuestion.png"))
        {
          return Soft.Utils.Properties.Resources.Msg_Question;
        }
        else { return Image.FromFile(imagePath + "\\IconQuestion.png"); }
      }
    }

    #endregion

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public PESystemStyle()
    {
      // All three sizes start at 10.5 and reach their final values only after the DPI scaling
      // below.
      this.buttonFontSize = 10.5f;
      this.colorFontSize = 10.5f;
      this.fontSize = 10.5f;
      // Stored without a trailing backslash; each image getter adds one before the file name.
      this.imagePath = Application.StartupPath + "\\Images";
      // A Graphics for the whole screen, used only to read its DPI; the using block releases it
      // before the constructor returns.
      using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
      {
        float num = graphics.DpiX;
        // Multiplies by 96 over the horizontal DPI: at 96 DPI the size stays 10.5, at 144 DPI it
        // becomes 96/144 × 10.5 = 7.0, so sizes shrink as DPI rises.
        this.fontSize = (96f / num) * this.fontSize;
        this.buttonFontSize = (96f / num) * this.buttonFontSize;
        this.colorFontSize = (96f / num) * this.colorFontSize;
      }
    }
    private float buttonFontSize;
  }
}
