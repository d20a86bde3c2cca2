// Stand-in for the back-office server's file services: the module database files the app
// downloads (built with sqlite-net from the 003 entity classes), rendered PDF files, e-mail into
// an outbox folder, network print jobs into files, and the e-invoice registry lookup.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GalnoLor.EntityMain.Common.Condition;
using GalnoLor.EntityMain.Common.Contract;
using GalnoLor.EntityMain.CreateSQLITE;
using GalnoLor.EntityMain.Report;
using GalnoLor.EntityMain.Stock;
using Newtonsoft.Json.Linq;
using SQLite;
using static GalnoLor.Server.UserRoutes;

namespace GalnoLor.Server
{
    /// <summary>
    /// Registers the transfer, download, e-mail, print and e-invoice routes, using its own
    /// ReportRoutes instance to reach the report functions. Transfer checks the modules, company
    /// and user, then has Build write each module's SQLite files into a per-company folder and
    /// returns them as base64. Db deletes any earlier file and fills the new one in one
    /// transaction. Reports, fiches and collections are flattened to text lines by Text and drawn
    /// into a plain PDF by PdfFile. Pdf, Mail and Print write into the pdf, outbox and print
    /// folders, naming each file by the current time and the jobNo counter they share.
    /// </summary>
    public class FileRoutes
    {
        readonly Store store;
        ReportRoutes reports;
        int jobNo;
        public FileRoutes(Store store) { this.store = store; }

        public void Add(Dictionary<string, Func<JToken, object>> r)
        {
            reports = new ReportRoutes(store);
            reports.Add(new Dictionary<string, Func<JToken, object>>());
            r["DataTransfer/TransferDatabase"] = b => Transfer(b.ToObject<eDataTransfer>());
            r["Download/Report"] = b => Pdf(ReportText(b["Parameters"].ToObject<eReportParameter>()), b["Parameters"]?["ReportName"]);
            r["Download/Fiche"] = b => Pdf(Text(b["Params"]), b["Params"]?["Parameters"]?["ReportName"]);
            r["Download/Collection"] = b => Pdf(Text(b["Params"]), b["Params"]?["Parameters"]?["ReportName"]);
            r["SendEmail/Email"] = b => Mail(b["Parameters"], ReportText(b["Parameters"].ToObject<eReportParameter>()));
            r["SendEmail/SendFicheEmail"] = b => Mail(b["Params"]?["Parameters"], Text(b["Params"]));
            r["SendEmail/SendCollectionEmail"] = b => Mail(b["Params"]?["Parameters"], Text(b["Params"]));
            r["Printer/PrintFiche"] = b => Print(b, "Fiche");
            r["Printer/PrintCollection"] = b => Print(b, "Collection");
            // The e-invoice registry answers with its own envelope (eMainInvoice), not eOperationResult.
            r["eInvoice/GetUser"] = b =>
            {
                string tax = ((string)b["TaxNumber"] ?? "").Trim();
                var user = store.Data.EInvoiceUsers.FirstOrDefault(u => (string)u["TaxNumber"] == tax);
                return new
                {
                    OperationResult = new { IsSucceeded = user != null, Title = user != null ? "Bildiri !" : "Hata !", Message = user != null ? "E-fatura mükellefi." : tax + " e-fatura mükellefi değil." },
                    EInvoiceUser = user == null ? null : new { Header = new { Title = (string)user["Title"] }, Aliases = user["Aliases"] }
                };
            };
        }

        // ---- module databases ----

        object Transfer(eDataTransfer t)
        {
            if (t?.ModuleName == null || t.ModuleName.Count == 0) return Fail("Aktarılacak modül seçilmedi.");
            int company = t.Company?.ID ?? 0;
            if (!store.Data.Companies.Any(c => c.ID == company)) return Fail("Firma bulunamadı.");
            string dir = store.Folder(Path.Combine("db", company.ToString()));
            var files = new List<object>();
            foreach (var module in t.ModuleName)
            {
                if (module == "lorlarix" && !store.Data.Users.Any(u => u.User.SysUser.Code == t.User?.SysUser?.Code)) return Fail("Kullanıcı bulunamadı.");
                var names = Build(dir, module, t);
                if (names == null) return Fail(module + " modülü bulunamadı.");
                foreach (var name in names)
                    files.Add(new { ModuleName = module, FileName = name, Content = Convert.ToBase64String(File.ReadAllBytes(Path.Combine(dir, name))) });
            }
            return Ok(files, "Veriler hazırlandı.");
        }

        /// <summary>Writes one module's database file(s) into dir and returns their names.</summary>
        public string[] Build(string dir, string module, eDataTransfer t)
        {
            var d = store.Data;
            switch (module)
            {
                case "General":
                    Db(dir, "General.db3", db =>
                    {
                        Table(db, d.Branches); Table(db, d.Departments); Table(db, d.Warehouses); Table(db, d.StockGroups); Table(db, d.PayPlans); Table(db, d.Salesmen);
                        Table(db, d.Projects); Table(db, d.Conditions); Table(db, d.Contracts); Table(db, d.KosulMaster);
                        Table(db, d.KosulGenel); Table(db, d.KosulDetay); Table(db, d.Barcodes);
                        Table(db, d.VisitTypes); Table(db, d.VisitDepartments); Table(db, d.VisitCustomerTypes);
                    });
                    return new[] { "General.db3" };
                case "Customer":
                    Db(dir, "Customer.db3", db => { Table(db, d.Customers.Select(store.CustomerNow).ToList()); Table(db, d.Specodes); });
                    return new[] { "Customer.db3" };
                case "Stock":
                    Db(dir, "Stock.db3", db =>
                    {
                        var list = d.Stocks.Select(s => store.StockForList(s, true, false)).ToList();
                        Table(db, list);
                        PlainTable(db, d.Stocks.Zip(list, (s, b) =>
                        {
                            var c = JObject.FromObject(s).ToObject<eStockCard>();
                            c.BALANCE = b.BALANCE; c.RESERVED = b.RESERVED; c.AVAILABLE_BALANCE = b.AVAILABLE_BALANCE;
                            return c;
                        }).ToList());
                        Table(db, Store.WithGeneralRows(store.StockBalances())); Table(db, d.SpecialPrices);
                    });
                    Db(dir, "Picture.db3", db => Table(db, d.Stocks.Where(s => !string.IsNullOrEmpty(s.PICTURE)).Select(s => new eStockPicture { STOCKCODE = s.CODE, PICTURE = s.PICTURE, ORDERNR = 1 }).ToList()));
                    return new[] { "Stock.db3", "Picture.db3" };
                case "Currency":
                    Db(dir, "Currency.db3", db => { Table(db, d.CurrencyCodes); Table(db, d.CurrencyRates); });
                    return new[] { "Currency.db3" };
                case "lorlarix":
                    var rec = d.Users.First(u => u.User.SysUser.Code == t.User?.SysUser?.Code);
                    Db(dir, "lorlarix.db3", db =>
                    {
                        Table(db, d.Companies); Table(db, new[] { rec.User.GeneralSettings }.ToList()); Table(db, d.Users.Select(u => u.User.AuthorizationDetail).ToList());
                        Table(db, d.Printers); Table(db, d.Designs); Table(db, d.BluetoothDesigns);
                    });
                    return new[] { "lorlarix.db3" };
                case "Bank":
                    Db(dir, "Bank.db3", db => Table(db, d.BankCards));
                    return new[] { "Bank.db3" };
                case "Cash":
                    Db(dir, "Cash.db3", db => Table(db, ((List<GalnoLor.EntityMain.Cash.CashCard.eCashCard>)((GalnoLor.EntityMain.Common.eOperationResult)reports.Reports["CashCardList"](new eReportParameter())).ReturnData)));
                    return new[] { "Cash.db3" };
                case "Rota":
                    Db(dir, "Rota.db3", db => Table(db, d.Routes));
                    return new[] { "Rota.db3" };
                default:
                    return null;
            }
        }

        static void Db(string dir, string name, Action<SQLiteConnection> fill)
        {
            string path = Path.Combine(dir, name);
            if (File.Exists(path)) File.Delete(path);
            using (var db = new SQLiteConnection(path)) db.RunInTransaction(() => fill(db));
        }

        /// <summary>A table named after the entity class, made and filled by sqlite-net.</summary>
        static void Table<T>(SQLiteConnection db, List<T> rows)
        {
            db.CreateTable<T>();
            db.InsertAll(rows, false);
        }

        /// <summary>
        /// eStockCard, which the app reads from Stock.db3 with sqlite-net, also holds lists (units, prices,
        /// balances…) that sqlite-net's CreateTable and Insert refuse, so its table is written here: a column
        /// per plain property, as CreateTable makes them, and no column for a list.
        /// </summary>
        static void PlainTable<T>(SQLiteConnection db, List<T> rows)
        {
            var props = typeof(T).GetProperties().Where(p => p.CanRead && p.CanWrite && SqlType(p.PropertyType) != null).ToList();
            db.Execute("CREATE TABLE \"" + typeof(T).Name + "\" (" + string.Join(", ", props.Select(p => "\"" + p.Name + "\" " + SqlType(p.PropertyType))) + ")");
            string insert = "INSERT INTO \"" + typeof(T).Name + "\" (" + string.Join(", ", props.Select(p => "\"" + p.Name + "\"")) + ") VALUES (" + string.Join(", ", props.Select(p => "?")) + ")";
            foreach (var row in rows) db.Execute(insert, props.Select(p => p.GetValue(row)).ToArray());
        }

        static string SqlType(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (t == typeof(string)) return "varchar";
            if (t == typeof(int) || t == typeof(bool) || t == typeof(byte) || t.IsEnum) return "integer";
            if (t == typeof(long) || t == typeof(DateTime)) return "bigint";
            if (t == typeof(double) || t == typeof(float) || t == typeof(decimal)) return "float";
            if (t == typeof(byte[])) return "blob";
            return null;
        }

        // ---- documents: text, PDF, e-mail, print ----

        List<string> ReportText(eReportParameter p)
        {
            if (p == null) return null;
            var result = reports.Reports.TryGetValue(p.ReportName ?? "", out var report) ? report(p) : ListReport(p);
            if (result == null) return null;
            var lines = new List<string> { p.ReportName + "  " + p.Date1.ToString("dd.MM.yyyy") + " - " + p.Date2.ToString("dd.MM.yyyy") };
            lines.AddRange(Text(JToken.FromObject(result is GalnoLor.EntityMain.Common.eOperationResult o ? o.ReturnData ?? o.Message : result)));
            return lines;
        }

        /// <summary>The reports the app lists itself (fiche, visit and GPS lists), for their PDF and e-mail.</summary>
        object ListReport(eReportParameter p)
        {
            int source = p.ReportName == "FaturaListesi" ? 1 : p.ReportName == "IrsaliyeListesi" ? 2 : p.ReportName == "SiparisListesi" ? 3 : 0;
            if (source != 0)
                return new FicheRoutes(store).FicheList(new GalnoLor.EntityMain.lorlarixProcess.Fiche.eTempFicheParameters { FicheSource = source, InputOutput = p.GCFlaq,
                    BeginDate = p.Date1.ToString("yyyy-MM-dd"), EndDate = p.Date2.ToString("yyyy-MM-dd"), CustomerCode = p.CustomerCode, CustomerCode2 = p.CustomerCode2 });
            if (p.ReportName == "ZiyaretListesi")
                return store.Data.Visits.Where(v => Store.In(Store.Day((string)v["StartDate"]), p.Date1, p.Date2) && Store.Like((string)v["CustomerCode"], p.CustomerCode)).ToList();
            if (p.ReportName == "SaticiGPSRapor")
                return store.Data.GpsTracks.Where(g => Store.Like(g.UserName, p.SalesmanCode) && Store.In(g.TrackDate, p.Date1, p.Date2)).ToList();
            return null;
        }

        /// <summary>Plain text of a JSON document: one line of scalar fields per object, nested lists below it.</summary>
        static List<string> Text(JToken t, string indent = "")
        {
            var lines = new List<string>();
            if (t is JArray a) foreach (var item in a) lines.AddRange(Text(item, indent));
            else if (t is JObject o)
            {
                var scalars = o.Properties().Where(p => p.Value is JValue v && v.Type != JTokenType.Null && v.ToString() != "").Select(p => p.Name + ": " + p.Value);
                string line = string.Join(" | ", scalars);
                for (int i = 0; i < line.Length; i += 110) lines.Add(indent + line.Substring(i, Math.Min(110, line.Length - i)));
                foreach (var p in o.Properties().Where(p => p.Value is JContainer c && c.HasValues))
                {
                    lines.Add(indent + "[" + p.Name + "]");
                    lines.AddRange(Text(p.Value, indent + "  "));
                }
            }
            else if (t != null && t.Type != JTokenType.Null) lines.Add(indent + t);
            return lines;
        }

        object Pdf(List<string> lines, JToken reportName)
        {
            if (lines == null) return Fail("Rapor bulunamadı.");
            string name = ((string)reportName ?? "Belge") + ".pdf";
            byte[] pdf = PdfFile(lines);
            File.WriteAllBytes(Path.Combine(store.Folder("pdf"), DateTime.Now.ToString("yyyyMMdd-HHmmss-") + (++jobNo) + "-" + name), pdf);
            return Ok(Convert.ToBase64String(pdf), name);
        }

        object Mail(JToken parameters, List<string> lines)
        {
            string to = (string)parameters?["EmailAddress"];
            if (string.IsNullOrWhiteSpace(to)) return Fail("E-posta adresi boş bırakılamaz.");
            if (lines == null) return Fail("Rapor bulunamadı.");
            string name = ((string)parameters["ReportName"] ?? "Belge");
            string boundary = "----=" + Guid.NewGuid().ToString("N");
            var eml = new StringBuilder()
                .Append("To: ").Append(to).Append("\r\n")
                .Append(string.IsNullOrWhiteSpace((string)parameters["InfoEmailAddress"]) ? "" : "Cc: " + parameters["InfoEmailAddress"] + "\r\n")
                .Append("Subject: ").Append(name).Append("\r\nMIME-Version: 1.0\r\nContent-Type: multipart/mixed; boundary=\"").Append(boundary).Append("\"\r\n\r\n")
                .Append("--").Append(boundary).Append("\r\nContent-Type: text/plain; charset=utf-8\r\n\r\n").Append((string)parameters["EmailNote"] ?? "").Append("\r\n")
                .Append("--").Append(boundary).Append("\r\nContent-Type: application/pdf; name=\"").Append(name).Append(".pdf\"\r\nContent-Transfer-Encoding: base64\r\nContent-Disposition: attachment; filename=\"").Append(name).Append(".pdf\"\r\n\r\n")
                .Append(Convert.ToBase64String(PdfFile(lines), Base64FormattingOptions.InsertLineBreaks)).Append("\r\n--").Append(boundary).Append("--\r\n");
            string file = Path.Combine(store.Folder("outbox"), DateTime.Now.ToString("yyyyMMdd-HHmmss-") + (++jobNo) + "-" + name + ".eml");
            File.WriteAllText(file, eml.ToString());
            return Ok(file, "E-posta gönderildi.");
        }

        /// <summary>A print job: the printer's line, then the document under key (the fiche's or the receipt's content).</summary>
        object Print(JToken b, string key)
        {
            var p = b["Parameters"];
            string printer = (string)p?["PrinterName"];
            if (string.IsNullOrWhiteSpace(printer)) return Fail("Yazıcı seçilmedi.");
            var lines = new List<string> { "Yazıcı: " + printer + "  Dizayn: " + p["DesignName"] + "  Adet: " + p["PrinterCount"] };
            lines.AddRange(Text(b[key]));
            string file = Path.Combine(store.Folder("print"), DateTime.Now.ToString("yyyyMMdd-HHmmss-") + (++jobNo) + "-" + string.Concat(printer.Split(Path.GetInvalidFileNameChars())) + ".txt");
            File.WriteAllLines(file, lines);
            return Ok(null, "Yazdırma işlemi tamamlandı.");
        }

        /// <summary>A plain PDF: Courier text lines, 60 to an A4 page.</summary>
        static byte[] PdfFile(List<string> lines)
        {
            var latin = Encoding.Latin1;
            var pages = lines.Select(l => l.Replace('ğ', 'g').Replace('Ğ', 'G').Replace('ş', 's').Replace('Ş', 'S').Replace('ı', 'i').Replace('İ', 'I'))
                .Select(l => l.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Chunk(60).ToList();
            if (pages.Count == 0) pages.Add(new string[0]);
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((_, i) => (4 + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Courier /Encoding /WinAnsiEncoding >>"
            };
            for (int i = 0; i < pages.Count; i++)
            {
                string content = "BT /F1 8 Tf 10 TL 25 820 Td " + string.Concat(pages[i].Select(l => "(" + l + ") ' ")) + "ET";
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * i) + " 0 R >>");
                objects.Add("<< /Length " + latin.GetByteCount(content) + " >>\nstream\n" + content + "\nendstream");
            }
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++) { offsets.Add(latin.GetByteCount(pdf.ToString())); pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n"); }
            int xref = latin.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (var o in offsets) pdf.Append(o.ToString("0000000000")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return latin.GetBytes(pdf.ToString());
        }
    }
}
