/*
 * Play bar item wrapping a MACTrackBar, keeping a typed reference alongside the base class's
 * control.
 */
namespace Soft.Video.Windows
{
    using Soft.Controls.UC;

    public class OVMediaPlayBarSpeedBar : OVMediaPlayBarItem
    {
        private MACTrackBar _trackBar;

        public OVMediaPlayBarSpeedBar(MACTrackBar trackbar) : base(trackbar)
        {
            this._trackBar = trackbar;
        }
        
        public MACTrackBar TrackBar
        {
            get { return this._trackBar; }
        }
    }
}
