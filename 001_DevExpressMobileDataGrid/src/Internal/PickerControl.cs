/*
 * A Picker with bindable ShowHint (default false), Font (default value) and FontColor
 * (Color.Default), each exposed through a CLR wrapper. UseFormEditorsFont is a plain auto-property
 * without change notification. No behaviour is attached to these values in this class.
 */
using DevExpress.Mobile.Core;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
    public class PickerControl : Picker {
        public static readonly BindableProperty ShowHintProperty =
            BindingUtils.CreateProperty<PickerControl, bool>(o => o.ShowHint, false);
        public static readonly BindableProperty FontProperty =
            BindingUtils.CreateProperty<PickerControl, Font>(o => o.Font, default(Font));
        public static readonly BindableProperty FontColorProperty =
            BindingUtils.CreateProperty<PickerControl, Color>(o => o.FontColor, Color.Default);
        public bool ShowHint {
            get { return (bool)GetValue(ShowHintProperty); }
            set { SetValue(ShowHintProperty, value); }
        }
        public Font Font {
            get { return (Font)GetValue(FontProperty); }
            set { SetValue(FontProperty, value); }
        }
        public Color FontColor {
            get { return (Color)GetValue(FontColorProperty); }
            set { SetValue(FontColorProperty, value); }
        }
        public bool UseFormEditorsFont { get; set; }
    }
}
