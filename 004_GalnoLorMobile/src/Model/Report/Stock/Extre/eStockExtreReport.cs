/*
 * Data shape for a stock statement over a date range. The header holds the start and end dates and
 * the stock item. Each line is one movement, with its date, movement type, warehouse,
 * counterparty, in and out quantities, balance, net and currency prices and a reference number.
 * The [Report] settings turn each line property into a grid column.
 */
using DevExpress.Mobile.DataGrid;
using System;
using System.Collections.Generic;

namespace GalnoLor.Mobile.Model.Report.Stock.Extre
{
    public class eStockExtreHeader
    {
        public DateTime BaslangicTarihi { get; set; }
        public DateTime BitisTarihi { get; set; }
        public string StokKodu { get; set; }
        public string StokCinsi { get; set; }
    }

    public class eStockExtreLines
    {
        /// <summary>
        /// The date column is pinned to the near edge. It uses a plain date pattern (day, month and
        /// four-digit year joined by hyphens), while the numeric columns below use the composite
        /// form {0:N2}.
        /// </summary>
        [Report(Caption = "Tarih", FixedStyle = DevExpress.Mobile.DataGrid.FixedStyle.Near, DisplayFormat = "dd-MM-yyyy")]
        public DateTime Tarih { get; set; }
        [Report(Caption = "İ", Width = 40)]
        public string IslemTipi { get; set; }
        [Report(Caption = "Depo")]
        public string DepoKodu { get; set; }
        [Report(Caption = "Cari Ünvan", Width = 250)]
        public string CariUnvan { get; set; }
        [Report(Caption = "Giriş", DisplayFormat = "{0:N2}")]
        public double Giris { get; set; }
        [Report(Caption = "Çıkış", DisplayFormat = "{0:N2}")]
        public double Cikis { get; set; }
        /// <summary>
        /// Bakiye has no IsTotalSummary here, so, unlike the balance reports, this grid shows no
        /// total for it.
        /// </summary>
        [Report(Caption = "Bakiye", DisplayFormat = "{0:N2}")]
        public double Bakiye { get; set; }
        [Report(Caption = "Net Fiyat", DisplayFormat = "{0:N2}")]
        public double NetFiyat { get; set; }
        [Report(Caption = "Döviz", Width = 60)]
        public string DovizKodu { get; set; }
        [Report(Caption = "Döv.Fiyat", DisplayFormat = "{0:N2}")]
        public double DovizFiyat { get; set; }
        [Report(Caption = "Ref", Width = 60)]
        public int RefNo { get; set; }
    }

    public class eStockExtreReport
    {
        public eStockExtreHeader FisBaslik { get; set; }
        public List<eStockExtreLines> Hareketler { get; set; }

    }
}
