/*
 * Looks up a named bitmap in the application's resource manager and treats it as a horizontal
 * strip of four equal-width frames. It returns a copy of the frame matching a control state:
 * normal, hover, pressed or focused, left to right. An empty or null name yields null.
 */
namespace ControlSkins
{
    using Soft.Controls.UC;
    using System.CodeDom.Compiler;
    using System.Drawing;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using ScreenCapturing.Properties;

    internal class ButtonSkinProvider
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap LoadResourceBitmap(string b)
        {
            if ((b == null) || (b == ""))
            {
                return null;
            }
            return (Bitmap) ScreenCapturing.Properties.Resources.ResourceManager.GetObject(b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap GetStateImage(string b, ControlState c)
        {
            Bitmap bitmap = LoadResourceBitmap(b);
            if (bitmap == null)
            {
                return null;
            }
            // Any state not listed in the switch keeps index 0, so it falls back to the first
            // frame.
            int num = 0;
            switch (c)
            {
                case ControlState.Normal:
                    num = 0;
                    break;

                case ControlState.Hover:
                    num = 1;
                    break;

                case ControlState.Pressed:
                    num = 2;
                    break;

                case ControlState.Focused:
                    num = 3;
                    break;
            }
            // For example, a 200-pixel strip gives 50-pixel frames, so Pressed (index 2) copies
            // columns 100 to 149. Integer division drops leftover columns.
            int num2 = bitmap.Width / 4;
            Rectangle rect = new Rectangle(num * num2, 0, num2, bitmap.Height);
            return bitmap.Clone(rect, bitmap.PixelFormat);
        }
    }
}
