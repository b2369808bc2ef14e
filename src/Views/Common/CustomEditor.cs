using Xamarin.Forms;

namespace Selbetra.Views.Common
{
    /// <summary>
    /// An editor with text padding ("left, top, right, bottom") and a background image resource.
    /// </summary>
    public class CustomEditor : Editor
    {
        public static readonly BindableProperty CustomPaddingProperty = BindableProperty.Create(nameof(CustomPadding), typeof(string), typeof(CustomEditor), null);

        public static readonly BindableProperty BackgroundResourceProperty = BindableProperty.Create(nameof(BackgroundResource), typeof(string), typeof(CustomEditor), null);

        public string CustomPadding
        {
            get { return (string)GetValue(CustomPaddingProperty); }
            set { SetValue(CustomPaddingProperty, value); }
        }

        public string BackgroundResource
        {
            get { return (string)GetValue(BackgroundResourceProperty); }
            set { SetValue(BackgroundResourceProperty, value); }
        }
    }
}
