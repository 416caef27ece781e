/*
 * Collects bitmaps into an animated GIF written to a file path. Init must run first: it opens the
 * encoder on the path, sets frame timing, looping and quality, and picks the frame size from the
 * configured resolution. AddGIFPic then scales each bitmap to that size and appends it, and
 * FinishBuildGif closes the encoder.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Gif.Components;
using System.Diagnostics;


namespace BraviVel.ViewModel
{
    public class BuildGIFOperator : ViewModelBase
    {
        private string _targetFilePath;
        private AnimatedGifEncoder _gifEncoder;
        /// <summary>
        /// Frame size used by GetResizeImage: 320 by 240 until Init reads a recognised resolution
        /// setting, and kept from the last Init when the setting matches no case.
        /// </summary>
        private int _newW = 320;
        private int _newH = 240;
        private Stopwatch timer;


        /// <summary>
        /// Stretches the whole source onto a new bitmap of exactly _newW by _newH, so the aspect
        /// ratio is not kept: 1280 by 720 becomes 320 by 240. Returns null on any failure, and the
        /// caller owns and disposes the result.
        /// </summary>
        private Bitmap GetResizeImage(Bitmap bmp)
        {
            try
            {
                var btm = new System.Drawing.Bitmap(_newW, _newH);
                var g = System.Drawing.Graphics.FromImage(btm);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;


                g.DrawImage(bmp, new System.Drawing.Rectangle(0, 0, _newW, _newH), new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height), System.Drawing.GraphicsUnit.Pixel);
                g.Dispose();
                return btm;
            }
            catch
            {
                return null;
            }
        }

        public void Init(string gifFilePath)
        {
            //create an animated gif encoder with the specified file 
            _targetFilePath = gifFilePath;
            _gifEncoder = new AnimatedGifEncoder();
            _gifEncoder.Start(_targetFilePath);
            //set the delay between each frame  
            _gifEncoder.SetDelay(100);
            //start the gif with infinity repeat  
            _gifEncoder.SetRepeat(0);
            _gifEncoder.SetQuality(500);
            string resolution = GlobalConfig.NomalConfig[GlobalConfig.ResolutionConvert, false];
            switch (resolution)
            {
                case "320*240":
                    _newW = 320;
                    _newH = 240;
                    break;
                case "400*360":
                    _newW = 400;
                    _newH = 360;
                    break;
                case "480*320":
                    _newW = 480;
                    _newH = 320;
                    break;
                case "480*360":
                    _newW = 480;
                    _newH = 360;
                    break;
            }

        }

        private void StartTimer()
        {
            if (timer == null)
            {
                timer = new Stopwatch();
            }
            timer.Reset();
            timer.Start();
        }

        private double GetTime()
        {
            timer.Stop();
            double elapsedTime = timer.Elapsed.TotalMilliseconds;
            return elapsedTime;
        }

        public void AddGIFPic(Bitmap bmp)
        {
            if (_gifEncoder == null || bmp == null) return;

            Bitmap newBmp = GetResizeImage(bmp);
            if (newBmp == null) return;

            // Times only the AddFrame call and writes the milliseconds to debug output; GetTime
            // needs StartTimer to have run first.
            StartTimer();

            _gifEncoder.AddFrame(newBmp); //add the frame to the Gif file  


            Debug.WriteLine(GetTime());
            newBmp.Dispose();
        }

        public void FinishBuildGif()
        {
            // After this, AddGIFPic returns at once until Init starts a new file.
            _gifEncoder.Finish();
            _gifEncoder = null;
        }

    }


}
