/*
 * Play bar item wrapping a ColorSlider. Assigning Slider changes only the typed reference, not
 * OwnedControl or its click hook.
 */
namespace Soft.Video.Windows
{
    using Soft.Controls.UC;

    public sealed class OVMediaPlayBarPositionTracker : OVMediaPlayBarItem
    {
        private ColorSlider _slider;
        
        public OVMediaPlayBarPositionTracker(ColorSlider slider) : base(slider)
        {
            this._slider = slider;
        }
        
        public ColorSlider Slider
        {
            get {return this._slider;}
            set {this._slider = value;}
        }
    }
}
