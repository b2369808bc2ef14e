/*
 * Font names: the first three are font file names, the last two family names without the
 * extension.
 */
namespace Selbetra.Resources
{
    public static class FontResources
    {
        public static readonly string RegularFont = "Lato-Regular.ttf";
        public static readonly string LightFont = "Lato-Light.ttf";
        public static readonly string BoldFont = "Lato-Bold.ttf";

        public static readonly string TFFontFamily = "Lato-Regular";
        public static readonly string LightFontFamily = "Lato-Light";
    }
}
