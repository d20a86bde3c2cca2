/*
 * Gathers everything needed to print a locally stored fiche, share it as a file or send it by
 * email, and handles a tap that pulls files from the server. getLocalPrintData checks the fiche
 * and the picker selections for the chosen mode. When the document number is blank, it reloads the
 * header from the local database. It then fills a single eTempFichePrintReport from HeaderInfo,
 * Lines and VatTotals. Each mode adds its own report parameters: a printer path and copy count for
 * printing, or a report name and header word for file sharing and mail. Every failure is returned
 * as a Failed eOperationResult with a message and null ReturnData, not as an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.EntityMain.Report;
using GalnoLor.EntityMain.Report.FichePrint;
using GalnoLor.EntityMain.Report.Order.TempFichePrint;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.Model.lorlarixProcess.ItemLine;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.SQLiteManager.General;
using Xamarin.Forms;

namespace GalnoLor.Mobile.Views.Fiche
{
    public partial class PrintFiche : CustomControls.mCntPage
    {
        /// <summary>
        /// The mode is chosen by the flags: Printing takes priority over FileShare, and when both
        /// are false the mail path runs. The method reads the page's pickers and txtPrinterCount
        /// and may write to txtPrinterCount, so it depends on the current state of the page.
        /// </summary>
        private async Task<eOperationResult<eFichePrint>> getLocalPrintData(FICHE Fiche, bool Printing = false, bool FileShare = false)
        {
            // The local fiche database manager is disposed when the method leaves, including on
            // each early return below.
            using (var lFfManager = new FicheLocalDB())
            {
                eFichePrint Data = null;

                // This check runs before any other use of Fiche, so a null fiche fails without
                // touching the pickers or the database.
                if (Fiche == null)
                {
                    return new eOperationResult<eFichePrint>(eOperationResultType.Failed, "", "Yazdırılacak fiş bilgisine ulaşılamadı.")
                    {
                        ReturnData = null
                    };
                }

                // A picker with no selection becomes an empty string, so the mode checks below can
                // treat "no selection" and "blank" the same way.
                string LocalDesignText = PickerLocalDesignList.SelectedItem == null ? "" : PickerLocalDesignList.SelectedItem.ToString();
                string LocalPrinterText = PickerLocalPrinterList.SelectedItem == null ? "" : PickerLocalPrinterList.SelectedItem.ToString();
                string PickerMailDesignText = PickerEmailDesignList.SelectedItem == null ? "" : PickerEmailDesignList.SelectedItem.ToString();

                var lines = Fiche.FicheLines;

                if (lines == null)
                {

                    return new eOperationResult<eFichePrint>(eOperationResultType.Failed, "", "Ürün kalemlerine ulaşılamadı.")
                    {
                        ReturnData = null
                    };
                }

                // Printing needs both a local design and a printer, file sharing needs only the
                // local design, and mail needs only the email design.
                if (Printing)
                {
                    if (string.IsNullOrWhiteSpace(LocalDesignText))
                    {

                        return new eOperationResult<eFichePrint>(eOperationResultType.Failed, "", "Dizayn seçimi yapınız.")
                        {
                            ReturnData = null
                        };
                    }

                    if (string.IsNullOrWhiteSpace(LocalPrinterText))
                    {
                        return new eOperationResult<eFichePrint>(eOperationResultType.Failed, "", "Printer seçimi yapınız.")
                        {
                            ReturnData = null
                        };
                    }
                }
                else if (FileShare)
                {
                    if (string.IsNullOrWhiteSpace(LocalDesignText))
                    {

                        return new eOperationResult<eFichePrint>(eOperationResultType.Failed, "", "Dizayn seçimi yapınız.")
                        {
                            ReturnData = null
                        };
                    }
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(PickerMailDesignText))
                    {
                        return new eOperationResult<eFichePrint>(eOperationResultType.Failed, "", "Dizayn seçimi yapınız.")
                        {
                            ReturnData = null
                        };
                    }
                }

                // A header with a blank document number but a nonzero ID is reloaded from the
                // local database, and only when SHIPPED_TYPE is 0. If the lookup returns null, the
                // in-memory header is kept. Assigning the result replaces the header on the Fiche
                // object the caller passed in.
                if (string.IsNullOrWhiteSpace(Fiche.FicheHeader.DOCUMENT_NUMBER) && Fiche.FicheHeader.ID != 0)
                {
                    eTempFiche HeaderTable = null;

                    if (Fiche.FicheHeader.SHIPPED_TYPE == 0)
                    {
                        HeaderTable = lFfManager.GetFicheLocalDB(Fiche.FicheHeader.SOURCE, Fiche.FicheHeader.ID);
                    }

                    if (HeaderTable != null)
                    {
                        Fiche.FicheHeader = HeaderTable;
                    }
                }

                // One report object is built and then wrapped in a list, because eFichePrint.Fiche
                // holds a list.
                eTempFichePrintReport TempFichePrint = new eTempFichePrintReport();

                // HeaderInfo is awaited because it fetches the customer card asynchronously before
                // the balances can be filled in.
                TempFichePrint.FisBaslik = await HeaderInfo(Fiche.FicheHeader);
                TempFichePrint.Hareketler = Lines(lines, Fiche.FicheHeader.SALESMAN_CODE);
                TempFichePrint.KdvToplam = VatTotals(lines);

                var TempFichePrintList = new List<eTempFichePrintReport>();
                TempFichePrintList.Add(TempFichePrint);

                var ParamaterInfo = new eReportParameter();

                if (Printing)
                {
                    ParamaterInfo.DesignName = LocalDesignText;

                    // The selected printer is matched by its display name in LocalPrinterList, but
                    // it is the matched entry's PrinterPath that goes into the parameters. A name
                    // with no match fails here, after the report data has already been built.
                    var PrinterPath = LocalPrinterList.FirstOrDefault(p => p.PrinterName == LocalPrinterText);

                    if (PrinterPath == null)
                    {
                        return new eOperationResult<eFichePrint>(eOperationResultType.Failed, "", "Printer bulunamadı.")
                        {
                            ReturnData = null
                        };

                    }

                    ParamaterInfo.PrinterName = PrinterPath.PrinterPath;

                    try
                    {
                        // A blank field means one copy. Text that Convert.ToInt32 rejects, such as
                        // "abc" or a value too large for int, makes the catch set the count to 1
                        // and write "1" back into the field. Numeric values such as "0" or "-2"
                        // pass through unchanged.
                        ParamaterInfo.PrinterCount = string.IsNullOrWhiteSpace(txtPrinterCount.Text) ? 1 : Convert.ToInt32(txtPrinterCount.Text);
                    }
                    catch (Exception)
                    {
                        ParamaterInfo.PrinterCount = 1;
                        txtPrinterCount.Text = "1";
                    }
                }
                else if (FileShare)
                {
                    try
                    {
                        // The report name is the design text up to its first dot, so
                        // "Invoice.repx" becomes "Invoice", and a name with no dot is used whole.
                        ParamaterInfo.ReportName = LocalDesignText.Split('.')[0];
                        // SOURCE 1, 3 and 5 each map to their own header word, and any other
                        // SOURCE value gets IRSALIYE.
                        ParamaterInfo.ReportHeader = _Fiche.FicheHeader.SOURCE == 1 ? "FATURA" : _Fiche.FicheHeader.SOURCE == 3 ? "SIPARIS" : _Fiche.FicheHeader.SOURCE == 5 ? "TEKLIF" : "IRSALIYE";
                    }
                    catch (Exception)
                    {
                        return new eOperationResult<eFichePrint>(eOperationResultType.Failed, "", "Dizayn dosyası doğru formatta değil.")
                        {
                            ReturnData = null
                        };
                    }
                }
                else
                {
                    try
                    {
                        // This mirrors the file-share branch, but takes the name from the email
                        // design picker, so "Mail.repx" gives "Mail".
                        ParamaterInfo.ReportName = PickerMailDesignText.Split('.')[0];
                        ParamaterInfo.ReportHeader = _Fiche.FicheHeader.SOURCE == 1 ? "FATURA" : _Fiche.FicheHeader.SOURCE == 3 ? "SIPARIS" : _Fiche.FicheHeader.SOURCE == 5 ? "TEKLIF" : "IRSALIYE";
                    }
                    catch (Exception)
                    {
                        return new eOperationResult<eFichePrint>(eOperationResultType.Failed, "", "Dizayn dosyası doğru formatta değil.")
                        {
                            ReturnData = null
                        };
                    }
                }

                // The result is assembled only after every validation and parameter step has
                // succeeded.
                Data = new eFichePrint();
                Data.Fiche = TempFichePrintList;
                Data.Parameters = ParamaterInfo;

                return new eOperationResult<eFichePrint>(eOperationResultType.Succeeded, "", "Yazdırma verileri hazırlandı..")
                {
                    ReturnData = Data
                };
            }
        }

        /// <summary>
        /// Maps a fiche header onto the report header, then adds the total in words, the salesman
        /// and the customer balances. Both managers are disposed when the method returns.
        /// </summary>
        private async Task<eTempFicheHeader> HeaderInfo(eTempFiche fiche)
        {
            using (var lGeneralManager = new GeneralLocalDB())
            using (var cm = new Worker.Customer.wCustomerManager())
            {

                // The currency date, fiche date and delivery date are all taken from fiche.DATE.
                // Adres3, OzelKod2, OzelKod3 and both NakliYekun fields are fixed to blank or
                // zero.
                eTempFicheHeader FicheHeader = new eTempFicheHeader
                {
                    Aciklama1 = fiche.GEN_EXPL1,
                    Aciklama2 = fiche.GEN_EXPL2,
                    Aciklama3 = fiche.GEN_EXPL3,
                    Adres1 = fiche.ADDRESS,
                    Adres3 = "",
                    AraToplam = fiche.SUBTOTAL,
                    CariKodu = fiche.CUSTOMERCODE,
                    CariUnvan = fiche.CUSTOMERNAME,
                    DovizKodu = fiche.CURRENCY_CODE,
                    DovizKuru = fiche.CURRENCY_CURR,
                    DovizTarihi = sData.DateTimeFromDatabase(fiche.DATE),
                    DovizTutar = fiche.CURRENCY_TOTAL,
                    EvrakNo = fiche.DOCUMENT_NUMBER,
                    FisSaati = fiche.TIME,
                    FisTarihi = sData.DateTimeFromDatabase(fiche.DATE),
                    GenelToplam = fiche.GENERAL_TOTAL,
                    IL = fiche.CITY,
                    Ilce = fiche.TOWN,
                    IskontolarToplam = fiche.TOTAL_DISCOUNTS,
                    KalemIskontoToplam = fiche.LINE_DISCOUNTS,
                    KdvOran = fiche.VAT_RATE,
                    KdvTutar = fiche.VAT_TOTAL,
                    MalToplam = fiche.BRUT_TOTAL,
                    NakliYekunToplam = 0,
                    NakliYekunTutar = 0,
                    OzelKod1 = fiche.SPECODE1,
                    OzelKod2 = "",
                    OzelKod3 = "",
                    TCKNo = fiche.TCKNUMBER,
                    TeslimTarihi = sData.DateTimeFromDatabase(fiche.DATE),
                    Ulke = fiche.COUNTRY,
                    VergiDairesi = fiche.TAXOFFICE,
                    VergiNo = fiche.TAXNUMBER
                };

                // This must come after the initializer, because it converts the GenelToplam value
                // that was just copied from GENERAL_TOTAL.
                FicheHeader.GenelToplamYazi = sData.NumberToText(FicheHeader.GenelToplam);
                // If no salesman matches the fiche's code, SaticiKodu and SaticiAdi are left
                // unset.
                eSalesman Salesman = lGeneralManager.GetSalesman(fiche.SALESMAN_CODE);

                if (Salesman != null)
                {
                    FicheHeader.SaticiKodu = Salesman.CODE;
                    FicheHeader.SaticiAdi = Salesman.DEFINITION_;
                }

                eCustomerCardDefination CardDefination = null;

                // The card BALANCE is read differently per source. For SOURCE 1 it is taken as the
                // balance after the fiche: with BALANCE 1000, GenelToplam 200 and TRCODE 1, the
                // previous balance is 800; with any other TRCODE it is 1200. For SOURCE 3 it is
                // the balance before the fiche: TRCODE 6 gives a new balance of 1200, and any
                // other TRCODE gives 800. Other sources set only OncekiBakiye. With no card,
                // neither balance is set.
                var Card = await cm.customerCardDetail(fiche.CUSTOMERCODE);

                if (Card != null)
                {
                    CardDefination = Card.CardDefination;

                    if (fiche.SOURCE == 1)
                    {
                        FicheHeader.YeniBakiye = CardDefination.BALANCE;

                        if (fiche.TRCODE == 1)
                        {
                            FicheHeader.OncekiBakiye = FicheHeader.YeniBakiye - FicheHeader.GenelToplam;
                        }
                        else
                        {
                            FicheHeader.OncekiBakiye = FicheHeader.YeniBakiye + FicheHeader.GenelToplam;
                        }
                    }
                    else if (fiche.SOURCE == 3)
                    {
                        FicheHeader.OncekiBakiye = CardDefination.BALANCE;

                        if (fiche.TRCODE == 6)
                        {
                            FicheHeader.YeniBakiye = FicheHeader.OncekiBakiye + FicheHeader.GenelToplam;
                        }
                        else
                        {
                            FicheHeader.YeniBakiye = FicheHeader.OncekiBakiye - FicheHeader.GenelToplam;
                        }
                    }
                    else
                    {
                        FicheHeader.OncekiBakiye = CardDefination.BALANCE;
                    }
                }

                return FicheHeader;
            }


        }

        /// <summary>
        /// Produces one report line per item, in input order, with SiraNo numbered from 1. The
        /// salesman is looked up again for every line using the same code, so every line gets the
        /// same SaticiKodu, or none if the lookup returns null.
        /// </summary>
        private List<eTempFicheLines> Lines(List<eTempItemLine> Lines, string SalesmanCode)
        {
            using (var lGeneralManager = new GeneralLocalDB())
            {
                List<eTempFicheLines> FicheLines = new List<eTempFicheLines>();
                eTempFicheLines TmpFicheLines = null;

                for (int i = 0; i < Lines.Count; i++)
                {
                    var item = Lines[i];

                    TmpFicheLines = new eTempFicheLines();

                    TmpFicheLines.Aciklama = item.LINEEXP;
                    TmpFicheLines.Agirlik = item.ITEM_WEIGHT;
                    TmpFicheLines.BarkodKodu = item.BARCODE;
                    TmpFicheLines.Birim = item.UNIT1_NAME;
                    TmpFicheLines.DepoKodu = item.WAREHOUSE_NAME;
                    TmpFicheLines.Fiyat = item.PRICE;
                    TmpFicheLines.GenelIskontoTutar = item.GEN_DISC_TOTAL;
                    TmpFicheLines.Hacim = item.ITEM_SIZE;
                    TmpFicheLines.Isk1Oran = item.DISC1_RATE;
                    TmpFicheLines.Isk1Tutar = item.DISC1_TOTAL;
                    TmpFicheLines.Isk2Oran = item.DISC2_RATE;
                    TmpFicheLines.Isk2Tutar = item.DISC2_TOTAL;
                    TmpFicheLines.Isk3Oran = item.DISC3_RATE;
                    TmpFicheLines.Isk3Tutar = item.DISC3_TOTAL;
                    // The discount total adds the three line discounts and the line's share of the
                    // general discount: 5 + 3 + 0 + 2 gives 10.
                    TmpFicheLines.IskontoToplam = item.DISC1_TOTAL + item.DISC2_TOTAL + item.DISC3_TOTAL + item.GEN_DISC_TOTAL;
                    TmpFicheLines.KdvMatrah = item.VATMATRAH;
                    TmpFicheLines.KdvOran = item.VATRATE;
                    TmpFicheLines.KdvTutar = item.VATAMNT;
                    TmpFicheLines.Miktar = item.AMOUNT;
                    // The second quantity scales the amount by UNIT3_MULTIPLE, so an amount of 4
                    // with a multiple of 12 gives 48.
                    TmpFicheLines.Miktar2 = TmpFicheLines.Miktar * item.UNIT3_MULTIPLE;
                    TmpFicheLines.NetFiyat = item.NET_PRICE;
                    // NetTutar and SatirToplam, set further down, both carry the item's
                    // GENERAL_TOTAL.
                    TmpFicheLines.NetTutar = item.GENERAL_TOTAL;
                    TmpFicheLines.DovizKodu = item.CURRENCY_CODE;
                    TmpFicheLines.DovizKuru = item.CURRENCY_CURR;
                    TmpFicheLines.DovizFiyat = item.CURRENCY_PRICE;
                    // The currency amount is calculated here rather than copied from the item: a
                    // currency price of 2.5 times an amount of 4 gives 10.
                    TmpFicheLines.DovizTutar = TmpFicheLines.DovizFiyat * TmpFicheLines.Miktar;
                    eSalesman Salesman = lGeneralManager.GetSalesman(SalesmanCode);

                    if (Salesman != null)
                    {
                        TmpFicheLines.SaticiKodu = Salesman.CODE;
                    }

                    TmpFicheLines.SatirToplam = item.GENERAL_TOTAL;
                    TmpFicheLines.SiraNo = (i + 1);
                    TmpFicheLines.StokCinsi = item.STOCK_NAME;
                    TmpFicheLines.StokKodu = item.STOCK_CODE;
                    // The delivery date goes through the same database date conversion as the
                    // header dates.
                    TmpFicheLines.TeslimTarihi = sData.DateTimeFromDatabase(item.DELIVERY_DATE);
                    TmpFicheLines.Tutar = item.TOTAL;
                    TmpFicheLines.RafKodu = item.SHELFCODE;
                    FicheLines.Add(TmpFicheLines);
                }

                return FicheLines;
            }

        }

        /// <summary>
        /// Builds one VAT summary row per distinct VATRATE, in the order each rate first appears in
        /// the lines. An empty line list gives no groups, so the method returns null instead of an
        /// empty list. For example, lines with rates 18, 8 and 18 and bases 100, 50 and 200 give
        /// two rows: rate 18 with base 300, and rate 8 with base 50.
        /// </summary>
        private List<eTempFicheVatTotals> VatTotals(List<eTempItemLine> Lines)
        {
            List<eTempFicheVatTotals> FicheVatTotal = null;

            var VatRates = Lines.GroupBy(f => f.VATRATE).ToArray();

            if (VatRates != null && VatRates.Length > 0)
            {
                FicheVatTotal = new List<eTempFicheVatTotals>();
                eTempFicheVatTotals VatTotal = null;

                for (int i = 0; i < VatRates.Length; i++)
                {
                    VatTotal = new eTempFicheVatTotals();

                    // The label joins a fixed prefix with the rate, so a rate of 18 gives "Kdv %
                    // 18".
                    VatTotal.Aciklama = "Kdv % " + VatRates[i].Key;
                    VatTotal.KdvOran = VatRates[i].Key;
                    // Each sum runs straight away inside the loop iteration, so the lambda's
                    // captured i still points to the current group. The result equals the sum over
                    // that group's own elements.
                    VatTotal.Matrah = Lines.Where(c => c.VATRATE == VatRates[i].Key).Sum(g => g.VATMATRAH);
                    VatTotal.Tutar = Lines.Where(c => c.VATRATE == VatRates[i].Key).Sum(g => g.VATAMNT);

                    FicheVatTotal.Add(VatTotal);
                }

            }

            return FicheVatTotal;
        }

        /// <summary>
        /// As an async void event handler, nothing awaits it, so its exceptions are not returned to
        /// any caller. When the server check fails, nothing happens. Otherwise the indicator is
        /// shown while FileTransfer runs with a single fixed name and false, and is then hidden.
        /// </summary>
        private async void imgUpdate_Tapped(object sender, EventArgs e)
        {
            using (var fsm = new Worker.Fiche.wFicheManager())
            {
                if (await sData.isServerConnected())
                {
                    sData.showIndicator(indicator);
                    await fsm.FileTransfer(new List<string> { "lorlarix" }, false);
                    sData.hideIndicator(indicator);
                }
            }
        }
    }
}
