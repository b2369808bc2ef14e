/*
 * Shared colours and sizes for the views, held in static readonly fields.
 */
using Xamarin.Forms;

namespace Selbetra.Resources
{
    public static class LayoutResources
    {
        /// <summary>
        /// Each colour comes from an RGB hex string.
        /// </summary>
        public static readonly Color BackgroundColor = Color.FromHex("#232222");
        public static readonly Color LightBackgroundColor = Color.FromHex("#3A3838");
        public static readonly Color LightColor = Color.FromHex("#4A4747");
        public static readonly Color TextColor = Color.White;
        /// <summary>
        /// Same white as TextColor; likewise ThemeTextColor and StrongColor share one hex value, so
        /// changing one does not change the other.
        /// </summary>
        public static readonly Color WhiteTextColor = Color.White;
        public static readonly Color DarkTextColor = Color.FromHex("#2E2C2C");
        public static readonly Color ThemeColor = Color.FromHex("#B5762D");
        public static readonly Color ThemeTextColor = Color.FromHex("#E0A458");
        public static readonly Color StrongColor = Color.FromHex("#E0A458");
        public static readonly Color OrangeHelpPage = Color.FromHex("#F29A2E");
        public static readonly Color SeparatorColor = Color.FromHex("#5C5959");
        public static readonly Color FacebookColor = Color.FromHex("#3B5998");

        /// <summary>
        /// Sizes in Xamarin.Forms device-independent units; the wrapper is 20 taller than the base
        /// bar (64 − 44).
        /// </summary>
        public static readonly double AppBarBaseHeight = 44;
        public static readonly double AppBarWrapperHeight = 64;
        public static readonly double DetailImageHeight = 240;
    }
}
