// Stand-in for the FFImageLoading.Transformations package (Xamarin.FFImageLoading.Transformations),
// which no registry here serves: the two transformations the pages create, holding their settings.
using System.Globalization;
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    /// <summary>
    /// Holds only settings and a Key in this stub, unlike FFImageLoading, whose transformations
    /// redraw the decoded bitmap.
    /// </summary>
    public class CircleTransformation : ITransformation
    {
        public string Key
        {
            get { return "CircleTransformation"; }
        }
    }

    public class CropTransformation : ITransformation
    {
        public CropTransformation(double zoomFactor, double xOffset, double yOffset, double cropWidthRatio, double cropHeightRatio)
        {
            ZoomFactor = zoomFactor;
            XOffset = xOffset;
            YOffset = yOffset;
            CropWidthRatio = cropWidthRatio;
            CropHeightRatio = cropHeightRatio;
        }

        public double ZoomFactor { get; set; }
        public double XOffset { get; set; }
        public double YOffset { get; set; }
        public double CropWidthRatio { get; set; }
        public double CropHeightRatio { get; set; }

        public string Key
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "CropTransformation,zoomFactor={0},xOffset={1},yOffset={2},cropWidthRatio={3},cropHeightRatio={4}",
                    ZoomFactor, XOffset, YOffset, CropWidthRatio, CropHeightRatio);
            }
        }
    }
}
