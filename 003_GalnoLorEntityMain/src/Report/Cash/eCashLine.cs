/*
 * Holds one row of a cash movement report: cash code and name, date, process type, fiche number, a
 * general note, a line note and the in and out amounts. Attributes from DevExpress.Mobile.DataGrid
 * give each column its caption, width and display format, and mark INPUT and OUTPUT as summed
 * totals. The constructor fills every string with an empty string, both amounts with zero and the
 * date with a fixed early value, so a new row holds no nulls.
 */
using System;

namespace GalnoLor.EntityMain.Report.Cash
{
    public class eCashLine
    {
        public eCashLine ()
        {
            CASHCODE = "";
            CASHNAME = "";
            // The fixed date replaces DateTime's default minimum, so a row with no real date still
            // prints a normal day through the dd-MM-yyyy format.
            DATE_ = new DateTime(1900, 01, 01);
            PROCESSTYPE = "";
            FICHENO = "";
            GEN_EXPLAIN = "";
            LINE_EXP = "";
            INPUT = 0;
            OUTPUT = 0;
        }

        /// <summary>
        /// Backing fields for the properties below; LINE_EXP alone is an auto-property without one.
        /// </summary>
        private String _CASHCODE;
        private String _CASHNAME;
        private DateTime _DATE;
        private String _PROCESSTYPE;
        private String _FICHENO;
        private String _GEN_EXPLAIN;
        private Double _INPUT;
        private Double _OUTPUT;
        

        [DevExpress.Mobile.DataGrid.Report(Caption = "Kasa Kodu", Width = 100)]
        

        public String CASHCODE
        {
            get
            {
                return _CASHCODE;
            }
            set
            {
                _CASHCODE = value;
            }
        }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Kasa Adı", Width = 150)]
        public String CASHNAME
        {
            get
            {
                return _CASHNAME;
            }
            set
            {
                _CASHNAME = value;
            }
        }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Tarih", FixedStyle = DevExpress.Mobile.DataGrid.FixedStyle.Left, DisplayFormat = "dd-MM-yyyy")]
        public DateTime DATE_
        {
            get
            {
                return _DATE;
            }
            set
            {
                _DATE = value;
            }
        }
        [DevExpress.Mobile.DataGrid.Report(Caption = "İşlem", Width = 120)]
        public String PROCESSTYPE
        {
            get
            {
                return _PROCESSTYPE;
            }
            set
            {
                _PROCESSTYPE = value;
            }
        }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Fiş No", Width = 100)]
        public String FICHENO
        {
            get
            {
                return _FICHENO;
            }
            set
            {
                _FICHENO = value;
            }
        }
        /// <summary>
        /// GEN_EXPLAIN and LINE_EXP are separate note columns with different captions; setting one
        /// leaves the other unchanged.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "Açıklama", Width = 200)]
        public String GEN_EXPLAIN
        {
            get
            {
                return _GEN_EXPLAIN;
            }
            set
            {
                _GEN_EXPLAIN = value;
            }
        }
        /// <summary>
        /// N2 gives two decimals with group separators, and the Sum summary adds every row's INPUT,
        /// so rows of 250 and 49.99 show a total of 299.99.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "Giriş", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public Double INPUT
        {
            get
            {
                return _INPUT;
            }
            set
            {
                _INPUT = value;
            }
        }
        /// <summary>
        /// OUTPUT is summed on its own, so the grid shows separate in and out totals, not a net of
        /// the two.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "Çıkış", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public Double OUTPUT
        {
            get
            {
                return _OUTPUT;
            }
            set
            {
                _OUTPUT = value;
            }
        }

        [DevExpress.Mobile.DataGrid.Report(Caption = "Satır Açıklaması", Width = 200)]
        public String LINE_EXP { get; set; }
    }
}
