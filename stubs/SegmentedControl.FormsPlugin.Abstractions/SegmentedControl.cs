// Stand-in for SegmentedControl.FormsPlugin: a row of segments (Children) of which one is
// selected (SelectedSegment). Every setting of SelectedSegment, by the app or by a tap (the
// phone stand-in's "pick"), raises ValueChanged, as the pages' code expects.
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace SegmentedControl.FormsPlugin.Abstractions
{
    public class ValueChangedEventArgs : EventArgs
    {
        public int NewValue { get; set; }
    }

    public class SegmentedControlOption : View
    {
        public string Text { get; set; }
    }

    public class SegmentedControl : View
    {
        int selectedSegment;

        public IList<SegmentedControlOption> Children { get; } = new List<SegmentedControlOption>();

        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        public int SelectedSegment
        {
            get => selectedSegment;
            set
            {
                selectedSegment = value;
                OnPropertyChanged();
                ValueChanged?.Invoke(this, new ValueChangedEventArgs { NewValue = value });
            }
        }

        public Color TintColor { get; set; }
        public Color SelectedTextColor { get; set; }
        public Color SelectionIndicatorColor { get; set; }
        public Color DividerColor { get; set; }
        [TypeConverter(typeof(FontSizeConverter))]
        public double FontSize { get; set; }
        public FontAttributes FontAttributes { get; set; }
    }
}
