/*
 * Attribute that holds one grid column's display settings: caption, display format, visibility,
 * width, fixed position and an optional total summary. The report model classes put it on their
 * properties as [Report(...)]. Because it is declared in the DevExpress.Mobile.DataGrid namespace,
 * any file that imports that namespace can use it without another using. The FieldName, Caption
 * and DisplayFormat getters never return null, so code reading them can compare or format them
 * directly.
 */
using DevExpress.Mobile.DataGrid;
using System;

namespace DevExpress.Mobile.DataGrid
{
    public class ReportAttribute : Attribute
    {
        private string _FieldName;
        private string _Caption;
        private string _DisplayFormat;
        private bool _isVisible;
        private double _Width;
        private FixedStyle _FixedStyle;
        private bool _isTotalSummary;
        private SummaryType _SummaryType;

        /// <summary>
        /// Defaults: a column is visible, has width 0, no fixed position and no summary, with empty
        /// field name, caption and format. Named arguments in [Report(...)] then override only the
        /// values they set.
        /// </summary>
        public ReportAttribute()
        {
            _FieldName = "";
            _Caption = "";
            _DisplayFormat = "";
            _isVisible = true;
            _Width = 0;
            FixedStyle = FixedStyle.Undefined;
            _isTotalSummary = false;
            SummaryType = SummaryType.Undefined;
        }
        public string FieldName
        {
            // Returns "" when the field was set to null. Caption and DisplayFormat follow the same
            // rule.
            get {
                if (_FieldName != null)
                {
                    return _FieldName;
                }
                return "";
            }
            set { _FieldName = value; }
        }

        public string Caption
        {
            get {
                if (_Caption != null)
                {
                    return _Caption;
                }
                return "";
            }
            set { _Caption = value; }
        }

        public string DisplayFormat
        {
            get {
                if (_DisplayFormat != null)
                {
                    return _DisplayFormat;
                }
                return "";
            }
            set { _DisplayFormat = value; }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; }
        }

        public double Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        public FixedStyle FixedStyle
        {
            get { return _FixedStyle; }
            set { _FixedStyle = value; }
        }

        public bool IsTotalSummary
        {
            get { return _isTotalSummary; }
            set { _isTotalSummary = value; }
        }

        public SummaryType SummaryType
        {
            get { return _SummaryType; }
            set { _SummaryType = value; }
        }

        /// <summary>
        /// Unlike the other strings, FieldType has no default and no null guard, so it stays null
        /// unless it is set.
        /// </summary>
        public string FieldType { get; set; }
    }
}
