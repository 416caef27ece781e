using System.Drawing;
using System.Drawing.Imaging;

namespace Soft.VideoBase.Motion
{
    /// <summary>
    /// Motion processing filter, which highlights motion areas with specified color.
    /// </summary>
    ///
    /// <remarks><para>The filter highlights motion areas of video frame by coloring part
    /// of its area with specified color. The motion detection code, from other side, produces
    /// amorphous motion areas, which appear to be random pixels, which differ in old and
    /// new video frames.</para>
    /// </remarks>
    ///
    public class MotionAreaHighlighting : IMotionProcessing
    {
        // highlighting color
        private Color highlightColor;

        /// <summary>
        /// Highlighting color.
        /// </summary>
        /// <value>Highlighting color for the motion area.</value>
        public Color HighlightColor
        {
            get { return highlightColor; }
            set { highlightColor = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MotionAreaHighlighting"/> class.
        /// </summary>
        ///
        /// <remarks><para>Highlighting color is initialized to <b>Red</b> by
        /// default.</para></remarks>
        ///
        public MotionAreaHighlighting()
        {
            highlightColor = Color.Red;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MotionAreaHighlighting"/> class.
        /// </summary>
        ///
        /// <param name="highlightColor">Highlighting color.</param>
        ///
        public MotionAreaHighlighting(Color highlightColor)
        {
            this.highlightColor = Color.Red;
            this.highlightColor = highlightColor;
        }

        /// <summary>
        /// Process new video and motion frames.
        /// </summary>
        ///
        /// <param name="videoFrame">Original unmanaged video frame to highlight.</param>
        /// <param name="motionFrame">Unmanaged motion frame provided by motion detection algorithm.</param>
        ///
        /// <remarks><para>The method processes new video frame by coloring areas, specified by the
        /// motion frame, and passes processed video frame in the highlighted form.</para>
        ///
        /// <para><note>Keep in mind that the method ignores provided motion frame, if its size does not
        /// equal to video frame size. In this case original video frame is picked up as a processing result
        /// without any further processing.</note></para>
        /// </remarks>
        ///
        public unsafe void ProcessFrame(AForge.Imaging.UnmanagedImage videoFrame, AForge.Imaging.UnmanagedImage motionFrame)
        {
            // motion frame shoud be a grayscale one
            if (motionFrame.PixelFormat != PixelFormat.Format8bppIndexed)
            {
                // The motion loop advances one byte per pixel and tests that byte for non-zero, so
                // it needs an 8-bit motion frame.
                throw new AForge.Imaging.InvalidImagePropertiesException("Motion frame is expected to be grayscale image.");
            }

            // it is not possible to highlight motion using indexed video frame
            if ((videoFrame.PixelFormat != PixelFormat.Format8bppIndexed) &&
                (videoFrame.PixelFormat != PixelFormat.Format24bppRgb) &&
                (videoFrame.PixelFormat != PixelFormat.Format32bppRgb) &&
                (videoFrame.PixelFormat != PixelFormat.Format32bppArgb))
            {
                throw new AForge.Imaging.UnsupportedImageFormatException("Unsupported pixel format of the source image.");
            }

            int width = videoFrame.Width;
            int height = videoFrame.Height;
            // Bytes per video pixel: 8bpp gives 1, 24bpp gives 3, 32bpp gives 4.
            int pixelSize = (System.Drawing.Image.GetPixelFormatSize(videoFrame.PixelFormat)) / 8;

            // do nothing if the size of video frame does not equal to the size of motion frame
            if ((motionFrame.Width != width) || (motionFrame.Height != height))
                return;

            // calculate stride offsets
            byte* src = (byte*)videoFrame.ImageData.ToPointer();
            byte* motion = (byte*)motionFrame.ImageData.ToPointer();

            // Padding at the end of each row, e.g. width 100 at 24bpp with stride 304 leaves 4
            // bytes to skip.
            int srcStrideOffset = videoFrame.Stride - width * pixelSize;
            // One byte per motion pixel, so only width is subtracted from the stride.
            int motionStrideOffset = motionFrame.Stride - width;

            // grayscale image?
            if (pixelSize == 1)
            {
                // Luma weights collapse the colour to one grey level, e.g. pure red (255,0,0)
                // gives 0.2125*255, truncated to 54.
                byte highlight = (byte)(0.2125 * highlightColor.R + 0.7154 * highlightColor.G + 0.0721 * highlightColor.B);

                // highlight motion
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++, src++, motion++)
                    {
                        // Only pixels where x+y is even are painted, a checkerboard that colours
                        // half of each motion area and leaves the original frame visible between.
                        if ((*motion != 0) && ((x + y) & 1) == 0)
                        {
                            *src = highlight;
                        }
                    }
                    // Skips row padding so src and motion both start the next row at column 0.
                    src += srcStrideOffset;
                    motion += motionStrideOffset;
                }
            }
            else
            {
                byte hr = highlightColor.R;
                byte hg = highlightColor.G;
                byte hb = highlightColor.B;

                // highlight motion
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++, src += pixelSize, motion++)
                    {
                        if ((*motion != 0) && ((x + y) & 1) == 0)
                        {
                            // AForge RGB indices follow the BGR byte order of the pixel data; in
                            // 32bpp formats the fourth byte is left unchanged.
                            src[AForge.Imaging.RGB.R] = hr;
                            src[AForge.Imaging.RGB.G] = hg;
                            src[AForge.Imaging.RGB.B] = hb;
                        }
                    }
                    src += srcStrideOffset;
                    motion += motionStrideOffset;
                }
            }
        }

        /// <summary>
        /// Reset internal state and free resources.
        /// </summary>
        ///
        /// <remarks><para>Since the filter is stateless it does not need any reseting and it
        /// implements this method to do nothing.</para></remarks>
        ///
        public void Reset()
        {
            // this filter is stateless
        }
    }
}
