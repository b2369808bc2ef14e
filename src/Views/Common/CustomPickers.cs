using Xamarin.Forms;

namespace Selbetra.Views.Common
{
    /// <summary>
    /// The pickers' common look: a font file, centred text, text padding and a background image
    /// resource.
    /// </summary>
    public static class PickerLook
    {
        public static readonly BindableProperty CustomFontProperty = BindableProperty.Create("CustomFont", typeof(string), typeof(View), null);

        public static readonly BindableProperty CenterTextProperty = BindableProperty.Create("CenterText", typeof(bool), typeof(View), false);

        public static readonly BindableProperty CustomPaddingProperty = BindableProperty.Create("CustomPadding", typeof(string), typeof(View), null);

        public static readonly BindableProperty BackgroundResourceProperty = BindableProperty.Create("BackgroundResource", typeof(string), typeof(View), null);
    }

    public class CustomPicker : Picker
    {
        public string CustomFont { get { return (string)GetValue(PickerLook.CustomFontProperty); } set { SetValue(PickerLook.CustomFontProperty, value); } }
        public bool CenterText { get { return (bool)GetValue(PickerLook.CenterTextProperty); } set { SetValue(PickerLook.CenterTextProperty, value); } }
        public string CustomPadding { get { return (string)GetValue(PickerLook.CustomPaddingProperty); } set { SetValue(PickerLook.CustomPaddingProperty, value); } }
        public string BackgroundResource { get { return (string)GetValue(PickerLook.BackgroundResourceProperty); } set { SetValue(PickerLook.BackgroundResourceProperty, value); } }
    }

    public class CustomDatePicker : DatePicker
    {
        public string CustomFont { get { return (string)GetValue(PickerLook.CustomFontProperty); } set { SetValue(PickerLook.CustomFontProperty, value); } }
        public bool CenterText { get { return (bool)GetValue(PickerLook.CenterTextProperty); } set { SetValue(PickerLook.CenterTextProperty, value); } }
        public string CustomPadding { get { return (string)GetValue(PickerLook.CustomPaddingProperty); } set { SetValue(PickerLook.CustomPaddingProperty, value); } }
        public string BackgroundResource { get { return (string)GetValue(PickerLook.BackgroundResourceProperty); } set { SetValue(PickerLook.BackgroundResourceProperty, value); } }
    }

    public class CustomTimePicker : TimePicker
    {
        public string CustomFont { get { return (string)GetValue(PickerLook.CustomFontProperty); } set { SetValue(PickerLook.CustomFontProperty, value); } }
        public bool CenterText { get { return (bool)GetValue(PickerLook.CenterTextProperty); } set { SetValue(PickerLook.CenterTextProperty, value); } }
        public string CustomPadding { get { return (string)GetValue(PickerLook.CustomPaddingProperty); } set { SetValue(PickerLook.CustomPaddingProperty, value); } }
        public string BackgroundResource { get { return (string)GetValue(PickerLook.BackgroundResourceProperty); } set { SetValue(PickerLook.BackgroundResourceProperty, value); } }
    }
}
