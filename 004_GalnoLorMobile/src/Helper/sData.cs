/*
 * Keeps the session's shared static state: the signed-in user, the company, the login settings,
 * the number format and the open fiche. It also holds the helpers every page uses for this state.
 * The company folder, the decimal formats and the working-period check all read the current user
 * and company, so these should be set before those helpers are called. The date helpers convert
 * between the screen format and the database format. Unreadable input never throws; it falls back
 * to today.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using GalnoLor.EntityMain.Common.Company;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.LocalDB;
using GalnoLor.Mobile.Model.lorlarixProcess;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.Services;
using lorlarix.Helper;
using Newtonsoft.Json;
using Syncfusion.SfBusyIndicator.XForms;
using Xamarin.Forms;

namespace GalnoLor.Mobile.Helper
{
    /// <summary>
    /// The state of the session (signed-in user, company, login settings, open fiche) and the
    /// formats, conversions and messages shared by every page.
    /// </summary>
    public static class sData
    {
        /// <summary>
        /// These properties stay null until set, and the helpers below all check them with ?. or a
        /// null test.
        /// </summary>
        public static eUser ActiveUser { get; set; }
        public static eActiveFiche ActiveFiche { get; set; }
        public static eCompanyInfo Company { get; set; }
        public static LoginSettings LocalDb { get; set; }
        /// <summary>
        /// This format is used by both number conversions. If it is null, .NET falls back to the
        /// current culture.
        /// </summary>
        public static NumberFormatInfo numberFormat { get; set; }

        /// <summary>
        /// The company's folder, relative to the device's data folder; the platform's
        /// ISqLiteConnection and IDBFiles resolve it there.
        /// </summary>
        public static string CompanyDBPath()
        {
            // For example, company ID 3 with CompanyDatabase "DB1" gives Companies/3_DB1, using
            // the platform's path separator.
            return System.IO.Path.Combine("Companies", CompanyInfo());
        }
        public static string CompanyInfo()
        {
            // With no company set, the folder is "0", which gives Companies/0.
            return Company == null ? "0" : Company.ID + "_" + Company.CompanyDatabase;
        }

        static string DecimalFormat(Func<eGeneralSettings, int> digits)
        {
            var s = ActiveUser?.GeneralSettings;
            // This builds a .NET "N" format with group separators. With no user or no settings it
            // is "N2"; a PriceDecimal of 4 gives "N4".
            return "N" + (s == null ? 2 : digits(s));
        }
        public static string UnitDecimal() { return DecimalFormat(s => s.UnitDecimal); }
        public static string PriceDecimal() { return DecimalFormat(s => s.PriceDecimal); }
        public static string TotalDecimal() { return DecimalFormat(s => s.TotalDecimal); }
        public static string CurrencyDecimal() { return DecimalFormat(s => s.CurrencyDecimal); }

        public static string convertStringFromDouble(string format, double value)
        {
            return value.ToString(format, numberFormat);
        }
        public static double convertDoubleFromString(string text)
        {
            // Non-numeric text throws a FormatException, while null text gives 0.
            return Convert.ToDouble(text, numberFormat);
        }

        public static string DateStringFormatForScreen() { return "dd-MM-yyyy"; }
        public static string DateStringFormatForDatabase() { return "yyyy-MM-dd"; }
        public static string DateStringForDatabase(string screenDate)
        {
            return DateTimeFromScreen(screenDate).ToString(DateStringFormatForDatabase());
        }
        public static string DateStringFromDatabase(string dbDate)
        {
            return DateTimeFromDatabase(dbDate).ToString(DateStringFormatForScreen());
        }
        public static DateTime DateTimeFromDatabase(string dbDate)
        {
            return ParseDate(dbDate, DateStringFormatForDatabase());
        }
        public static DateTime DateTimeFromScreen(string screenDate)
        {
            return ParseDate(screenDate, DateStringFormatForScreen());
        }
        static DateTime ParseDate(string text, string format)
        {
            DateTime d;
            // The exact format is tried first on the trimmed text. After that comes a lenient
            // invariant-culture parse, and finally today's date, so a null or bad value quietly
            // becomes today.
            if (DateTime.TryParseExact((text ?? "").Trim(), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
            if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
            return DateTime.Now.Date;
        }

        /// <summary>
        /// Segments of the date bar: 0 today, 1 this week (from Monday), 2 this month, 3 this year.
        /// </summary>
        public static void GetDateStringForReport(int segment, out string BeginDate, out string EndDate)
        {
            DateTime today = DateTime.Now.Date;
            DateTime begin = today;
            switch (segment)
            {
                // DayOfWeek counts from Sunday = 0, so (day + 6) % 7 gives the days since Monday.
                // Sunday gives 6, Monday 0 and Wednesday (3) gives 2.
                case 1: begin = today.AddDays(-(((int)today.DayOfWeek + 6) % 7)); break;
                case 2: begin = new DateTime(today.Year, today.Month, 1); break;
                case 3: begin = new DateTime(today.Year, 1, 1); break;
            }
            // Segment 0 and any unknown segment leave the start at today. The end is always today.
            BeginDate = begin.ToString(DateStringFormatForScreen());
            EndDate = today.ToString(DateStringFormatForScreen());
        }

        public static string GUID() { return Guid.NewGuid().ToString(); }

        public static void showIndicator(SfBusyIndicator indicator)
        {
            indicator.IsVisible = true;
            indicator.IsBusy = true;
        }
        public static void hideIndicator(SfBusyIndicator indicator)
        {
            indicator.IsBusy = false;
            indicator.IsVisible = false;
        }

        public static void ShortMessage(string message)
        {
            DependencyService.Get<IMessage>().ShortAlert(message);
        }
        public static void LongMessage(string message)
        {
            DependencyService.Get<IMessage>().LongAlert(message);
        }

        /// <summary>
        /// True when the server of the login settings answers its test call.
        /// </summary>
        public static async Task<bool> isServerConnected()
        {
            return await TestAddress(HttpClientServices.ServerAddress());
        }
        public static async Task<bool> isPrinterServerConnected()
        {
            // With no login settings, or an empty printer address, the result is false without any
            // call being made.
            return await TestAddress(LocalDb?.PrinterAdress);
        }
        static async Task<bool> TestAddress(string address)
        {
            if (string.IsNullOrWhiteSpace(address)) return false;
            try
            {
                using (HttpClientServices service = new HttpClientServices())
                {
                    var client = service.GetClient();
                    // The 5-second timeout keeps an unreachable server from holding up the caller.
                    client.Timeout = TimeSpan.FromSeconds(5);
                    var response = await client.GetAsync(HttpClientServices.Combine(address, "Genel/Test"));
                    if (!response.IsSuccessStatusCode) return false;
                    var result = JsonConvert.DeserializeObject<eOperationResult<string>>(await response.Content.ReadAsStringAsync());
                    // Both an HTTP success status and IsSucceeded in the returned body are needed.
                    // Any exception, such as a timeout, a network error or bad JSON, becomes false
                    // through the catch.
                    return result != null && result.IsSucceeded;
                }
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Today must lie inside the company's working period, unless the settings allow work
        /// outside it.
        /// </summary>
        public static bool isWorkingDateCorrect(out eOperationResult<bool> result)
        {
            // The result starts out as a success, so every return path hands the caller a filled
            // result.
            result = new eOperationResult<bool>(eOperationResultType.Succeeded, "Çalışma Tarihi", "") { ReturnData = true };
            if (ActiveUser?.GeneralSettings != null && ActiveUser.GeneralSettings.OutOfPeriodProcess) return true;
            // If no company is set, or its period is incomplete, the check is skipped.
            if (Company == null || string.IsNullOrWhiteSpace(Company.PeriodBeginDate) || string.IsNullOrWhiteSpace(Company.PeriodEndDate)) return true;
            DateTime today = DateTime.Now.Date;
            // A period date that cannot be parsed turns into today, so that bound passes.
            DateTime begin = DateTimeFromDatabase(Company.PeriodBeginDate).Date;
            DateTime end = DateTimeFromDatabase(Company.PeriodEndDate).Date;
            // Both bounds are inclusive, so the first and last days of the period are allowed.
            if (today < begin || today > end)
            {
                result = new eOperationResult<bool>(eOperationResultType.Failed, "Çalışma Tarihi",
                    "Bugünün tarihi çalışma dönemi dışında (" + begin.ToString(DateStringFormatForScreen()) + " - " + end.ToString(DateStringFormatForScreen()) + ").") { ReturnData = false };
                return false;
            }
            return true;
        }

        /// <summary>
        /// Index 0 holds an empty string in all three tables, so zero digits and the lowest group
        /// add nothing. Groups reach up to trillions.
        /// </summary>
        static readonly string[] Ones = { "", "Bir", "İki", "Üç", "Dört", "Beş", "Altı", "Yedi", "Sekiz", "Dokuz" };
        static readonly string[] Tens = { "", "On", "Yirmi", "Otuz", "Kırk", "Elli", "Altmış", "Yetmiş", "Seksen", "Doksan" };
        static readonly string[] Groups = { "", "Bin", "Milyon", "Milyar", "Trilyon" };
        static string Hundreds(int n)
        {
            // A hundreds digit of 1 is written as "Yüz" and not "BirYüz". For example, 250 gives
            // "İkiYüz" + "Elli" = "İkiYüzElli".
            string s = n / 100 == 0 ? "" : (n / 100 == 1 ? "" : Ones[n / 100]) + "Yüz";
            return s + Tens[n % 100 / 10] + Ones[n % 10];
        }
        static string Words(long n)
        {
            if (n == 0) return "Sıfır";
            string s = "";
            for (int g = 0; n > 0; g++, n /= 1000)
            {
                int part = (int)(n % 1000);
                if (part == 0) continue;
                // Groups of three digits are taken from the right and put in front of the text
                // built so far. Empty groups are skipped, and a thousands group equal to 1 reads
                // "Bin" alone. For example, 1250 gives "İkiYüzElli", then part 1 becomes "Bin",
                // which yields "BinİkiYüzElli".
                s = (g == 1 && part == 1 ? "" : Hundreds(part)) + Groups[g] + s;
            }
            return s;
        }
        /// <summary>
        /// The amount in words for printed documents, e.g. 1250.5 -> "BinİkiYüzElliTL ElliKr".
        /// </summary>
        public static string NumberToText(double amount)
        {
            // The amount is rounded to whole kuruş, away from zero. For example, 1250.5 becomes
            // 125050.
            long kurus = (long)Math.Round(Math.Abs(amount) * 100, MidpointRounding.AwayFromZero);
            // The lira part is always written, so amounts under 1 read "SıfırTL". The kuruş are
            // added only when they are non-zero.
            string text = (amount < 0 ? "Eksi" : "") + Words(kurus / 100) + "TL";
            if (kurus % 100 > 0) text += " " + Words(kurus % 100) + "Kr";
            return text;
        }

        /// <summary>
        /// Removes the named pages (full type names) from the navigation stack.
        /// </summary>
        public static void RemoveNavigationPage(INavigation navigation, List<string> pageTypeNames)
        {
            // ToList takes a snapshot first, so removing pages does not change the stack while it
            // is being enumerated.
            foreach (Page page in navigation.NavigationStack.Where(p => pageTypeNames.Contains(p.GetType().FullName)).ToList())
            {
                navigation.RemovePage(page);
            }
        }

        public static void SetActiveFiche(eTempFiche fiche, eTempFicheParameters parameters)
        {
            // The whole ActiveFiche is replaced, so nothing carries over from the fiche that was
            // open before.
            ActiveFiche = new eActiveFiche
            {
                FicheID = fiche.ID,
                Source = fiche.SOURCE,
                TRCODE = fiche.TRCODE,
                InputOutput = parameters.InputOutput,
                CustomerCode = fiche.CUSTOMERCODE,
                ConditionCode = fiche.CONDITION_CODE,
                WarehouseNR = fiche.WAREHOUSE_NR
            };
        }
        public static void SetStockActiveFiche(GalnoLor.EntityMain.lorlarixProcess.Stock.eTempStockFiche fiche, eTempFicheParameters parameters)
        {
            // For stock fiches, Source comes from the parameters and the warehouse is
            // MAIN_WAREHOUSE_NR. ConditionCode is left at its default.
            ActiveFiche = new eActiveFiche
            {
                FicheID = fiche.ID,
                Source = parameters.FicheSource,
                TRCODE = fiche.TRCODE,
                InputOutput = parameters.InputOutput,
                CustomerCode = fiche.CUSTOMERCODE,
                WarehouseNR = fiche.MAIN_WAREHOUSE_NR
            };
        }
    }
}
