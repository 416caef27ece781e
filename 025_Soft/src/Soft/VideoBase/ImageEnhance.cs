/*
 * Holds image adjustment values in which each field's sentinel marks it as unset: -1000 for light,
 * contrast and Saturation, and -1 for hue and gray. The constructor and Reset both write those
 * sentinels. CheckNeedSave reports whether any field is above its sentinel, and Clone copies all
 * five values into a new instance.
 */
using System.Runtime.CompilerServices;
namespace Soft.VideoBase
{
    public class ImageEnhance
    {
        public int light;
        public double contrast;
        public int hue;
        public double Saturation;
        public int gray;
        /// <summary>
        /// Any value above its sentinel counts, so light at -500 returns true even though
        /// ApplayToImage only applies light from -100 up.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckNeedSave()
        {
            if (light > -1000)
            {
                return true;
            }
            if (contrast > -1000)
            {
                return true;
            }
            if (this.Saturation > -1000)
            {
                return true;
            }
            if (this.hue > -1)
            {
                return true;
            }

            if (this.gray > -1)
            {
                return true;
            }
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            light = -1000;
            contrast = -1000;
            hue = -1;
            Saturation = -1000;
            gray = -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageEnhance Clone()
        {
            return new ImageEnhance()
            {
                light = light,
                contrast = contrast,
                Saturation = Saturation,
                hue = hue,
                gray = gray

            };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageEnhance()
        {
            light = -1000;
            contrast = -1000;
            hue = -1;
            Saturation = -1000;
            gray = -1;
        }
        
    }
}
