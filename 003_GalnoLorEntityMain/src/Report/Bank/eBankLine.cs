/*
 * Holds one row of a bank movement report: bank code and name, date, process type, fiche number,
 * line note and the in and out amounts. Attributes from DevExpress.Mobile.DataGrid give each
 * column its caption, width and display format, and mark INPUT and OUTPUT as summed totals. The
 * constructor fills every string with an empty string, both amounts with zero and the date with a
 * fixed early value, so a new row holds no nulls.
 */
using System;

namespace GalnoLor.EntityMain.Report.Bank
{
    public class eBankLine
    {
        public eBankLine()
        {
            BANKCODE = "";
            BANKNAME = "";
            // A fixed date is used instead of DateTime's default minimum, so an unset row still
            // shows a real day in the dd-MM-yyyy column.
            DATE_ = new DateTime(1900, 01, 01);
            PROCESSTYPE = "";
            FICHENO = "";
            LINE_EXP = "";
            INPUT = 0;
            OUTPUT = 0;
        }

        /// <summary>
        /// Backing fields for the properties below; LINE_EXP alone is an auto-property and has
        /// none.
        /// </summary>
        private String _BANKCODE;
        private String _BANKNAME;
        private DateTime _DATE;
        private String _PROCESSTYPE;
        private String _FICHENO;
        private Double _INPUT;
        private Double _OUTPUT;
        

        [DevExpress.Mobile.DataGrid.Report(Caption = "Banka Kodu", Width = 100)]
        

        public String BANKCODE
        {
            get
            {
                return _BANKCODE;
            }
            set
            {
                _BANKCODE = value;
            }
        }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Banka Adı", Width = 150)]
        public String BANKNAME
        {
            get
            {
                return _BANKNAME;
            }
            set
            {
                _BANKNAME = value;
            }
        }
        /// <summary>
        /// The date column stays fixed on the left, and dd-MM-yyyy prints day, month and four-digit
        /// year joined by dashes.
        /// </summary>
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
        /// N2 shows two decimals with group separators, and the Sum summary totals the column: rows
        /// of 100.5 and 20 show as 100.50 and 20.00 with a total of 120.50.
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

        [DevExpress.Mobile.DataGrid.Report(Caption = "Açıklama", Width = 200)]

        public String LINE_EXP { get; set; }
    }
}
