/*
 * Declares four bindable properties once in ControlLook, with View as their declaring type, and
 * gives Entry, Editor, Picker, DatePicker and TimePicker subclasses CLR wrappers that read and
 * write those same property objects. Because every control shares the same BindableProperty
 * instances, a value is stored and read the same way whichever control holds it. Entry and Editor
 * get padding and background only; the three pickers also get font and centred text. Only
 * CustomEntry re-exposes properties as its own static fields.
 */
using Xamarin.Forms;

namespace Selbetra.Views.Common
{
    /// <summary>
    /// The input controls' common look: a font file, centred text, text padding ("left, top, right,
    /// bottom") and a background image resource, applied by the platform renderers.
    /// </summary>
    public static class ControlLook
    {
        /// <summary>
        /// The string properties default to null.
        /// </summary>
        public static readonly BindableProperty CustomFontProperty = BindableProperty.Create("CustomFont", typeof(string), typeof(View), null);

        /// <summary>
        /// A bool default of false keeps the (bool) casts in the wrappers from ever unboxing null.
        /// </summary>
        public static readonly BindableProperty CenterTextProperty = BindableProperty.Create("CenterText", typeof(bool), typeof(View), false);

        public static readonly BindableProperty CustomPaddingProperty = BindableProperty.Create("CustomPadding", typeof(string), typeof(View), null);

        public static readonly BindableProperty BackgroundResourceProperty = BindableProperty.Create("BackgroundResource", typeof(string), typeof(View), null);
    }

    public class CustomEntry : Entry
    {
        /// <summary>
        /// These fields are the ControlLook objects themselves, not new properties, so a value set
        /// through CustomEntry.CustomPaddingProperty is the same one the wrappers read.
        /// </summary>
        public static readonly BindableProperty CustomPaddingProperty = ControlLook.CustomPaddingProperty;
        public static readonly BindableProperty BackgroundResourceProperty = ControlLook.BackgroundResourceProperty;

        public string CustomPadding { get { return (string)GetValue(ControlLook.CustomPaddingProperty); } set { SetValue(ControlLook.CustomPaddingProperty, value); } }
        public string BackgroundResource { get { return (string)GetValue(ControlLook.BackgroundResourceProperty); } set { SetValue(ControlLook.BackgroundResourceProperty, value); } }
    }

    /// <summary>
    /// Declares no static property fields of its own; its wrappers go straight to the ControlLook
    /// properties, like those of the pickers below.
    /// </summary>
    public class CustomEditor : Editor
    {
        public string CustomPadding { get { return (string)GetValue(ControlLook.CustomPaddingProperty); } set { SetValue(ControlLook.CustomPaddingProperty, value); } }
        public string BackgroundResource { get { return (string)GetValue(ControlLook.BackgroundResourceProperty); } set { SetValue(ControlLook.BackgroundResourceProperty, value); } }
    }

    /// <summary>
    /// The three picker subclasses carry the same four wrappers over the same properties.
    /// </summary>
    public class CustomPicker : Picker
    {
        public string CustomFont { get { return (string)GetValue(ControlLook.CustomFontProperty); } set { SetValue(ControlLook.CustomFontProperty, value); } }
        public bool CenterText { get { return (bool)GetValue(ControlLook.CenterTextProperty); } set { SetValue(ControlLook.CenterTextProperty, value); } }
        public string CustomPadding { get { return (string)GetValue(ControlLook.CustomPaddingProperty); } set { SetValue(ControlLook.CustomPaddingProperty, value); } }
        public string BackgroundResource { get { return (string)GetValue(ControlLook.BackgroundResourceProperty); } set { SetValue(ControlLook.BackgroundResourceProperty, value); } }
    }

    public class CustomDatePicker : DatePicker
    {
        public string CustomFont { get { return (string)GetValue(ControlLook.CustomFontProperty); } set { SetValue(ControlLook.CustomFontProperty, value); } }
        public bool CenterText { get { return (bool)GetValue(ControlLook.CenterTextProperty); } set { SetValue(ControlLook.CenterTextProperty, value); } }
        public string CustomPadding { get { return (string)GetValue(ControlLook.CustomPaddingProperty); } set { SetValue(ControlLook.CustomPaddingProperty, value); } }
        public string BackgroundResource { get { return (string)GetValue(ControlLook.BackgroundResourceProperty); } set { SetValue(ControlLook.BackgroundResourceProperty, value); } }
    }

    public class CustomTimePicker : TimePicker
    {
        public string CustomFont { get { return (string)GetValue(ControlLook.CustomFontProperty); } set { SetValue(ControlLook.CustomFontProperty, value); } }
        public bool CenterText { get { return (bool)GetValue(ControlLook.CenterTextProperty); } set { SetValue(ControlLook.CenterTextProperty, value); } }
        public string CustomPadding { get { return (string)GetValue(ControlLook.CustomPaddingProperty); } set { SetValue(ControlLook.CustomPaddingProperty, value); } }
        public string BackgroundResource { get { return (string)GetValue(ControlLook.BackgroundResourceProperty); } set { SetValue(ControlLook.BackgroundResourceProperty, value); } }
    }
}
