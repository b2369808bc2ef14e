/*
 * Adds three bindable properties to Label, a font name and top and bottom margins, each with a CLR
 * wrapper that only stores the value.
 */
using Xamarin.Forms;

namespace Selbetra.Views.Common
{
    /// <summary>
    /// A label drawn with a font file, with extra space above and below its text.
    /// </summary>
    public class CustomLabel : Label
    {
        public static readonly BindableProperty CustomFontProperty = BindableProperty.Create(nameof(CustomFont), typeof(string), typeof(CustomLabel), null);

        /// <summary>
        /// The default is written 0d so it has the declared double type; Create rejects a default
        /// value of another type, such as an int 0.
        /// </summary>
        public static readonly BindableProperty TopMarginProperty = BindableProperty.Create(nameof(TopMargin), typeof(double), typeof(CustomLabel), 0d);

        public static readonly BindableProperty BottomMarginProperty = BindableProperty.Create(nameof(BottomMargin), typeof(double), typeof(CustomLabel), 0d);

        public string CustomFont
        {
            get { return (string)GetValue(CustomFontProperty); }
            set { SetValue(CustomFontProperty, value); }
        }

        /// <summary>
        /// These margins are separate from View.Margin.
        /// </summary>
        public double TopMargin
        {
            get { return (double)GetValue(TopMarginProperty); }
            set { SetValue(TopMarginProperty, value); }
        }

        public double BottomMargin
        {
            get { return (double)GetValue(BottomMarginProperty); }
            set { SetValue(BottomMarginProperty, value); }
        }
    }
}
