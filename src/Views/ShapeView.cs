using Xamarin.Forms;

namespace Selbetra.Views
{
    /// <summary>
    /// A shape the platform renderer draws over its area: a box with rounded corners, a circle or a
    /// circle indicator, stroked with StrokeColor.
    /// </summary>
    public class ShapeView : ContentView
    {
        public ShapeType ShapeType { get; set; }

        public Color StrokeColor { get; set; }

        public float CornerRadius { get; set; }

        public float StrokeWidth { get; set; }
    }
}
