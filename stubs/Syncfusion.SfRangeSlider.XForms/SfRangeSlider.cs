// Stand-in for Syncfusion's SfRangeSlider (Xamarin.Forms): a slider between Minimum and
// Maximum whose Value changes are told through ValueChanging; the look the camera page's XAML
// sets is kept.
using System;
using Xamarin.Forms;

namespace Syncfusion.SfRangeSlider.XForms
{
    public enum Orientation { Horizontal, Vertical }
    public enum LabelPlacement { TopLeft }
    public enum ValuePlacement { TopLeft }
    public enum TickPlacement { None }
    public enum ToolTipPlacement { None }
    public enum SnapsTo { None }

    public class ValueEventArgs : EventArgs
    {
        public double Value { get; }
        public ValueEventArgs(double value) { Value = value; }
    }

    /// <summary>
    /// The Syncfusion control draws a track and knob and exposes these settings as bindable
    /// properties; this stub draws nothing and keeps Value and the look settings as plain
    /// properties, so none of them can be data-bound.
    /// </summary>
    public class SfRangeSlider : View
    {
        double value;

        public event EventHandler<ValueEventArgs> ValueChanging;

        public double Minimum { get; set; }
        public double Maximum { get; set; } = 100;
        public double StepFrequency { get; set; }
        public double TickFrequency { get; set; }
        public double TrackThickness { get; set; }

        public double Value
        {
            get => value;
            set
            {
                var v = Math.Max(Minimum, Math.Min(Maximum, value));
                if (v == this.value) return;
                this.value = v;
                ValueChanging?.Invoke(this, new ValueEventArgs(v));
            }
        }

        public Orientation Orientation { get; set; }
        public LabelPlacement LabelPlacement { get; set; }
        public ValuePlacement ValuePlacement { get; set; }
        public TickPlacement TickPlacement { get; set; }
        public ToolTipPlacement ToolTipPlacement { get; set; }
        public SnapsTo SnapsTo { get; set; }
        public bool ShowValueLabel { get; set; }
        public bool ShowRange { get; set; }
        public bool ShowCustomLabel { get; set; }
        public Color TrackSelectionColor { get; set; }
        public Color TrackColor { get; set; }
        public Color LabelColor { get; set; }
        public Color KnobColor { get; set; }
    }
}
