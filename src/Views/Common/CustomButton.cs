/*
 * Adds three bindable properties to Button, each with a CLR wrapper that only gets and sets the
 * stored value, so XAML can set, bind or style them.
 */
using Xamarin.Forms;

namespace Selbetra.Views.Common
{
    /// <summary>
    /// A button whose padding ("left, top, right, bottom" as text), text alignment and font file
    /// the platform renderer applies.
    /// </summary>
    public class CustomButton : Button
    {
        public enum TextAlignments
        {
            Left,
            Center,
            Right
        }

        /// <summary>
        /// The padding text is stored as given and not parsed here, so a malformed value is not
        /// caught when set; null means none is set.
        /// </summary>
        public static readonly BindableProperty CustomPaddingProperty = BindableProperty.Create(nameof(CustomPadding), typeof(string), typeof(CustomButton), null);

        /// <summary>
        /// Without a value the alignment is Center.
        /// </summary>
        public static readonly BindableProperty TextAlignmentProperty = BindableProperty.Create(nameof(TextAlignment), typeof(TextAlignments), typeof(CustomButton), TextAlignments.Center);

        /// <summary>
        /// Null by default, meaning no font file is set.
        /// </summary>
        public static readonly BindableProperty CustomFontProperty = BindableProperty.Create(nameof(CustomFont), typeof(string), typeof(CustomButton), null);

        public string CustomPadding
        {
            get { return (string)GetValue(CustomPaddingProperty); }
            set { SetValue(CustomPaddingProperty, value); }
        }

        public TextAlignments TextAlignment
        {
            get { return (TextAlignments)GetValue(TextAlignmentProperty); }
            set { SetValue(TextAlignmentProperty, value); }
        }

        public string CustomFont
        {
            get { return (string)GetValue(CustomFontProperty); }
            set { SetValue(CustomFontProperty, value); }
        }
    }
}
