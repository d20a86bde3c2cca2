/*
 * Forwards report, email and print requests from the mobile client to server routes and hands back
 * what the server returns. Most methods put sData.Company and the caller's parameters into one
 * anonymous object, pass it to a new ServiceObject<T> through GetData with a route string and a
 * number, and return the eOperationResult without change. DailySummary works differently: it
 * checks the server connection first, calls ReportService, and turns ReturnData from JSON into a
 * list itself. The print methods, the GPS report and UserReportsForAuthorize do not add the
 * company.
 */
using GalnoLor.EntityMain.Bank.BankCard;
using GalnoLor.EntityMain.Cash.CashCard;
using GalnoLor.EntityMain.Common.Company;
using GalnoLor.EntityMain.Report;
using GalnoLor.EntityMain.Report.Collection;
using GalnoLor.EntityMain.Report.DailySummary;
using GalnoLor.EntityMain.Report.FichePrint;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.GPS;
using GalnoLor.EntityMain.Report.Bank;
using GalnoLor.EntityMain.Report.Cash;
using GalnoLor.EntityMain.Report.Customer.Balance;
using GalnoLor.Mobile.Model.Report.Customer.CheckBond;
using GalnoLor.Mobile.Model.Report.Customer.DailyTransaction;
using GalnoLor.Mobile.Model.Report.Customer.Extre;
using GalnoLor.Mobile.Model.Report.Customer.FicheCost;
using GalnoLor.Mobile.Model.Report.Customer.NotSales;
using GalnoLor.Mobile.Model.Report.Customer.TOPSALE_BUY;
using GalnoLor.Mobile.Model.Report.Customer.TopStock;
using GalnoLor.Mobile.Model.Report.Manager;
using GalnoLor.Mobile.Model.Report.Order.Pending;
using GalnoLor.Mobile.Model.Report.Stock.Balance;
using GalnoLor.Mobile.Model.Report.Stock.Cost;
using GalnoLor.Mobile.Model.Report.Stock.StockInWarehouse;
using GalnoLor.Mobile.Model.Report.Stock.TOPSALE_BUY;
using GalnoLor.Mobile.Model.Report.Stock.WareHouseBalance;
using GalnoLor.Mobile.Services;
using GalnoLor.Mobile.Services.Report;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GalnoLor.Mobile.Worker.Reports
{
    /// <summary>
    /// Holds no fields of its own. Every method reads shared values such as the company or the
    /// active user from sData. This means each call picks up whatever company or user sData holds
    /// at that moment, and callers need no setup step beforehand.
    /// </summary>
    public class wReports : WorkerBase
    {

        //E posta ile rapor gönderme servisi
        public async Task<eOperationResult<string>> sendEmail(eReportParameter Parameters)
        {
            // The anonymous object has two properties, Company and Parameters, and this shape is
            // handed to GetData. Renaming either property changes the object the SendEmail/Email
            // route receives. The same two-property pattern appears in nearly every report method
            // below.
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            // A new ServiceObject is created on every call, so no instance or state carries over
            // between requests. The generic type string sets the type of the ReturnData that comes
            // back.
            ServiceObject<string> inner = new ServiceObject<string>();
            return await inner.GetData(100, "SendEmail/Email", parameter);
        }

        public async Task<List<eDailySummary>> DailySummary(eDailySummarySP Parameters)
        {
            // Master starts as null and stays null in both failure paths: when there is no
            // connection, and when the call does not succeed. Callers must check for null.
            List<eDailySummary> Master = null;
            eOperationResult<List<eDailySummary>> _Result = null;

            // The connection is checked before any ReportService is created, so no service request
            // is made while offline.
            if (await sData.isServerConnected())
            {
                // The using block disposes the service as soon as the call and the deserialization
                // finish, including when the call fails.
                using (ReportService service = new ReportService())
                {
                    _Result = await service.DailySummary(Parameters);
                    // A failed result only leaves Master null. Unlike the offline branch, it shows
                    // no message to the user.
                    if (_Result.IsSucceeded)
                    {
                        // ReturnData is turned back into text with ToString and parsed as a JSON
                        // array. This only works if that text is a JSON list of eDailySummary
                        // objects.
                        Master = JsonConvert.DeserializeObject<List<eDailySummary>>(_Result.ReturnData.ToString());
                    }
                }
            }
            else
            {
                // The method waits 50 ms, then shows a short Turkish message saying the server
                // connection could not be made, and falls through to return null.
                await Task.Delay(50);
                sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
            }
            // Wrapping Master in Task.FromResult and awaiting it gives the same value as returning
            // Master directly.
            return await Task.FromResult(Master);
        }

        public async Task<eOperationResult<IList<eCExtreReport>>> customerExtre(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eCExtreReport>> inner = new ServiceObject<IList<eCExtreReport>>();
            // Uses the same request shape and result type as customerExtre below. Only the route
            // differs: CariExtre here, StokluCariExtre there.
            return await inner.GetData(50, "Report/CariExtre", parameter);
        }

        public async Task<eOperationResult<IList<eCExtreReport>>> customerExtreWithStock(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eCExtreReport>> inner = new ServiceObject<IList<eCExtreReport>>();
            // The route name is the only thing that separates this account statement from the
            // plain one above.
            return await inner.GetData(40, "Report/StokluCariExtre", parameter);
        }

        public async Task<eOperationResult<IList<eCBalanceReport>>> customerBalance(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eCBalanceReport>> inner = new ServiceObject<IList<eCBalanceReport>>();
            // From here through checkBondDetail, every method follows the same steps. Only the
            // number, the route and the result type change.
            return await inner.GetData(40, "Report/CariBakiyeListe", parameter);
        }

        public async Task<eOperationResult<IList<eCNotSalesReport>>> customerNotSales(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eCNotSalesReport>> inner = new ServiceObject<IList<eCNotSalesReport>>();
            return await inner.GetData(40, "Report/HareketGormeyenCariler", parameter);
        }

        public async Task<eOperationResult<IList<eCTopSale_BuyReport>>> customerTopSales(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eCTopSale_BuyReport>> inner = new ServiceObject<IList<eCTopSale_BuyReport>>();
            // customerTopSales and customerTopBuy share eCTopSale_BuyReport as their result type.
            // Which list comes back depends only on the route.
            return await inner.GetData(40, "Report/EncokSatisYapilanCari", parameter);
        }

        public async Task<eOperationResult<IList<eCTopSale_BuyReport>>> customerTopBuy(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eCTopSale_BuyReport>> inner = new ServiceObject<IList<eCTopSale_BuyReport>>();
            return await inner.GetData(40, "Report/EncokAlimYapilanCari", parameter);
        }

        public async Task<eOperationResult<IList<eCTopStockReport>>> customerTopStocks(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eCTopStockReport>> inner = new ServiceObject<IList<eCTopStockReport>>();
            return await inner.GetData(40, "Report/CariStokTercih", parameter);
        }

        public async Task<eOperationResult<IList<eCDailyTransReport>>> customerDailyTransaction(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eCDailyTransReport>> inner = new ServiceObject<IList<eCDailyTransReport>>();
            return await inner.GetData(40, "Report/CariHareketListe", parameter);
        }

        public async Task<eOperationResult<IList<eCCheckBondReport>>> customerCheckBond(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eCCheckBondReport>> inner = new ServiceObject<IList<eCCheckBondReport>>();
            // Returns eCCheckBondReport items, the same type that checkBondDetail later receives
            // from a different route.
            return await inner.GetData(40, "Report/MusteriCekSenetListe", parameter);
        }


        public async Task<eOperationResult<IList<eCFicheCostReport>>> ficheCostReport(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eCFicheCostReport>> inner = new ServiceObject<IList<eCFicheCostReport>>();
            // Passes 160 as the first GetData argument, the largest value in this class. The other
            // methods use between 20 and 120.
            return await inner.GetData(160, "Report/FisMaliyet", parameter);
        }
        public async Task<eOperationResult<IList<eStockBalanceReport>>> stockBalance(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eStockBalanceReport>> inner = new ServiceObject<IList<eStockBalanceReport>>();
            // stockBalance and stockNotSales both return eStockBalanceReport items. Which records
            // come back depends on the route.
            return await inner.GetData(60, "Report/StokBakiye", parameter);
        }

        public async Task<eOperationResult<IList<eStockWarehouseBalanceReport>>> stockWarehouseBalance(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eStockWarehouseBalanceReport>> inner = new ServiceObject<IList<eStockWarehouseBalanceReport>>();
            // stockWarehouseBalance and stockInWarehouse use different result types and different
            // routes, even though their request shape is identical.
            return await inner.GetData(60, "Report/DepodakiUrunler", parameter);
        }

        public async Task<eOperationResult<IList<eStockInWarehouseReport>>> stockInWarehouse(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eStockInWarehouseReport>> inner = new ServiceObject<IList<eStockInWarehouseReport>>();
            return await inner.GetData(60, "Report/UrunHangiDepolarda", parameter);
        }

        public async Task<eOperationResult<IList<eStockBalanceReport>>> stockNotSales(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eStockBalanceReport>> inner = new ServiceObject<IList<eStockBalanceReport>>();
            // Reuses the eStockBalanceReport type from stockBalance. Changing that type affects
            // both reports.
            return await inner.GetData(60, "Report/HareketGormeyenStoklar", parameter);
        }

        public async Task<eOperationResult<IList<eStockTopSale_BuyReport>>> stockTopSales(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eStockTopSale_BuyReport>> inner = new ServiceObject<IList<eStockTopSale_BuyReport>>();
            // stockTopSales and stockTopBuy share eStockTopSale_BuyReport, just as the customer
            // top-sale and top-buy pair do.
            return await inner.GetData(60, "Report/EncokSatilanStok", parameter);
        }

        public async Task<eOperationResult<IList<eStockTopSale_BuyReport>>> stockTopBuy(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eStockTopSale_BuyReport>> inner = new ServiceObject<IList<eStockTopSale_BuyReport>>();
            return await inner.GetData(60, "Report/EncokAlinanStok", parameter);
        }

        public async Task<eOperationResult<IList<eStockCostReport>>> stockCost(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eStockCostReport>> inner = new ServiceObject<IList<eStockCostReport>>();
            // Uses 120 as the first argument, matching SalesmanGPSReport. Among these methods only
            // ficheCostReport uses a higher value.
            return await inner.GetData(120, "Report/StokEnvanter", parameter);
        }

        public async Task<eOperationResult<IList<eOrderPendingReport>>> PendingOrders(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eOrderPendingReport>> inner = new ServiceObject<IList<eOrderPendingReport>>();
            return await inner.GetData(40, "Report/BekleyenSiparisler", parameter);
        }

        public async Task<eOperationResult<eManagerMainReport>> ManagerMainReport(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<eManagerMainReport> inner = new ServiceObject<eManagerMainReport>();
            // This is the only report here that expects one object, eManagerMainReport, instead of
            // a list.
            return await inner.GetData(60, "Report/ManagerMainReport", parameter);
        }

        public async Task<eOperationResult<IList<eCashCard>>> cashCardList(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eCashCard>> inner = new ServiceObject<IList<eCashCard>>();
            // cashCardList and cashLineDetail, and likewise the bank pair below, send the same
            // request shape. Each pair pulls a card list and a line list from separate routes.
            return await inner.GetData(60, "Report/CashCardList", parameter);
        }

        public async Task<eOperationResult<IList<eCashLine>>> cashLineDetail(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eCashLine>> inner = new ServiceObject<IList<eCashLine>>();
            return await inner.GetData(60, "Report/CashLineDetail", parameter);
        }

        public async Task<eOperationResult<IList<eBankCard>>> bankCardList(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eBankCard>> inner = new ServiceObject<IList<eBankCard>>();
            return await inner.GetData(60, "Report/BankCardList", parameter);
        }

        public async Task<eOperationResult<IList<eBankLine>>> bankLineDetail(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eBankLine>> inner = new ServiceObject<IList<eBankLine>>();
            return await inner.GetData(60, "Report/BankLineDetail", parameter);
        }

        public async Task<eOperationResult<IList<eManagerCheckBondSummary>>> checkSummary(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eManagerCheckBondSummary>> inner = new ServiceObject<IList<eManagerCheckBondSummary>>();
            // checkSummary and bondSummary return the same eManagerCheckBondSummary type. Only the
            // route separates them.
            return await inner.GetData(60, "Report/CheckSummary", parameter);
        }

        public async Task<eOperationResult<IList<eManagerCheckBondSummary>>> bondSummary(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eManagerCheckBondSummary>> inner = new ServiceObject<IList<eManagerCheckBondSummary>>();
            return await inner.GetData(60, "Report/BondSummary", parameter);
        }

        public async Task<eOperationResult<IList<eCCheckBondReport>>> checkBondDetail(eReportParameter Parameters)
        {
            var parameter = new
            {
                Company = sData.Company,
                Parameters = Parameters
            };
            ServiceObject<IList<eCCheckBondReport>> inner = new ServiceObject<IList<eCCheckBondReport>>();
            // Returns the same item type as customerCheckBond, but from the CheckBondDetail route
            // and with the same first argument of 40.
            return await inner.GetData(40, "Report/CheckBondDetail", parameter);
        }

        public async Task<eOperationResult<eFichePrint>> PrintFiche(eFichePrint Params)
        {
            // Printing goes through PrinterService.PrintData instead of ServiceObject.GetData. The
            // fiche is passed as it is, with no company wrapper, and the result type matches the
            // input type.
            PrinterService<eFichePrint> inner = new PrinterService<eFichePrint>();
            return await inner.PrintData(20, "Printer/PrintFiche", Params);
        }

        public async Task<eOperationResult<eCollectionPrint>> PrintCollection(eCollectionPrint Params)
        {
            // Works the same way as PrintFiche, with eCollectionPrint and the PrintCollection
            // route, and the same first argument of 20.
            PrinterService<eCollectionPrint> inner = new PrinterService<eCollectionPrint>();
            return await inner.PrintData(20, "Printer/PrintCollection", Params);
        }

        //E Mail Gönderme
        public async Task<eOperationResult<eFichePrint>> EmailFiche(eFichePrint Params)
        {
            // Here the second property is named Params, not Parameters as in the report methods,
            // so the receiving route sees a different property name.
            var parameter = new
            {
                Company = sData.Company,
                Params = Params
            };
            ServiceObject<eFichePrint> inner = new ServiceObject<eFichePrint>();
            // The result type is eFichePrint, the same type that was sent in.
            return await inner.GetData(40, "SendEmail/SendFicheEmail", parameter);
        }

        public async Task<eOperationResult<eCollectionPrint>> EmailCollection(eCollectionPrint Params)
        {
            var parameter = new
            {
                Company = sData.Company,
                Params = Params
            };
            // Mirrors EmailFiche, using the collection type and the SendCollectionEmail route.
            ServiceObject<eCollectionPrint> inner = new ServiceObject<eCollectionPrint>();
            return await inner.GetData(40, "SendEmail/SendCollectionEmail", parameter);
        }

        public async Task<eOperationResult<IList<eGpsTrack>>> SalesmanGPSReport(eReportParameter Parameters)
        {
            // The parameters are passed directly without a Company wrapper, and the call goes to a
            // route under User rather than Report.
            ServiceObject<IList<eGpsTrack>> inner = new ServiceObject<IList<eGpsTrack>>();
            return await inner.GetData(120, "User/GpsTrackingList", Parameters);
        }

        /// <summary>
        /// Builds the list of report names that the active user may open, taken from one
        /// comma-separated string on the user's details.
        /// </summary>
        public List<string> UserReportsForAuthorize()
        {
            // With no active user, the method returns null rather than an empty list.
            if(sData.ActiveUser != null)
            {
                // Split keeps empty and untrimmed parts. For example, "A,B" gives ["A","B"], "A,
                // B" gives ["A"," B"] with a leading space, and an empty string gives one empty
                // entry [""].
                var _Reports = sData.ActiveUser.UserDetail.Reports.Split(',');
                if (_Reports != null)
                {
                    // ToList copies the split array into a new list, so changes the caller makes
                    // to the list do not touch the user's Reports string.
                    return _Reports.ToList();
                }
                return null;
            }
            else
            {
                return null;
            }
        }
    }
}
