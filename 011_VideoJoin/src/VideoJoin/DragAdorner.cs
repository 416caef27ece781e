namespace VideoJoin
{
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Media;

    /// <summary>
    /// Draws a half-transparent copy of the adorned element that follows the pointer during a drag.
    /// </summary>
    public class DragAdorner : Adorner
    {
        private readonly Brush _vbrush;
        private Point _location;
        private readonly Point _offset;

        /// <summary>
        /// Initializes a new instance of the <see cref="DragAdorner"/> class.
        /// </summary>
        /// <param name="adornedElement">The adorned element.</param>
        /// <param name="offset">The offset.</param>
        public DragAdorner(UIElement adornedElement, Point offset)
            : base(adornedElement)
        {
            _offset = offset;
            // The VisualBrush paints the adorned element's live visual, so the preview matches it
            // without copying it.
            _vbrush = new VisualBrush(this.AdornedElement)
            {
                Opacity = 0.5
            };
        }

        /// <summary>
        /// Updates the position.
        /// </summary>
        /// <param name="loc">The loc.</param>
        public void UpdatePosition(Point loc)
        {
            _location = loc;
            this.InvalidateVisual();
        }

        /// <summary>
        /// When overridden in a derived class, participates in rendering operations that are directed by the layout system.
        /// </summary>
        /// <param name="dc">The drawing instructions for a specific element. This context is provided to the layout system.</param>
        protected override void OnRender(DrawingContext dc)
        {
            Point pt = _location;
            // Shifting back by the grab offset keeps the point where the element was grabbed under
            // the pointer, e.g. location (100,50) with offset (10,5) draws at (90,45).
            pt.Offset(-this._offset.X, -this._offset.Y);
            dc.DrawRectangle(_vbrush, null, new Rect(pt, this.RenderSize));
        }
    }
}
