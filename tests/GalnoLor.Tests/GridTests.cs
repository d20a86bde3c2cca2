/*
 * Drives a DevExpress GridControl through the Xamarin.Forms element tree the way touches on a
 * phone would, then checks what ends up in the laid-out views. Descendants walks LogicalChildren
 * depth first, and ShownRows, Headers, Totals and Cells read label texts off the RowContainer,
 * header and TotalSummaryView elements it finds, so most checks are on displayed text rather than
 * on grid state. Tap and Choose fire gesture recognizers and adorner buttons, then call Settle,
 * which has the phone run "show" and fails on any "[error]" in its output. Two tests use small
 * in-memory lists; the report tests open the customer transaction report after an online sign-in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Mobile.DataGrid;
using DevExpress.Mobile.DataGrid.Internal;
using GalnoLor.EntityMain.Report;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model.Report.Customer.DailyTransaction;
using GalnoLor.Mobile.Views.Report;
using Platform;
using Xamarin.Forms;
using Xunit;

namespace GalnoLor.Tests
{
    /// <summary>
    /// xUnit runs test classes of one collection one at a time, so these tests never run in
    /// parallel with LocalDbTests, which also sets the static sData.
    /// </summary>
    [Collection("sData")]
    public class GridTests
    {
        /// <summary>
        /// The column FieldName strings in Grid() and in GridMaterializesTheRowsItIsScrolledTo must
        /// match these property names.
        /// </summary>
        public class Line
        {
            public string Name { get; set; }
            public decimal Amount { get; set; }
            public DateTime Date { get; set; }
        }

        /// <summary>
        /// Shared by Grid(); list order is the row order GridShowsEachCellFormattedAsItsColumnSays
        /// expects, with Armut second, and the two Elma rows share a day.
        /// </summary>
        static readonly List<Line> Lines = new List<Line>
        {
            new Line { Name = "Elma", Amount = 1234.5m, Date = new DateTime(2024, 1, 5) },
            new Line { Name = "Armut", Amount = 10m, Date = new DateTime(2024, 2, 1) },
            new Line { Name = "Elma", Amount = 100.25m, Date = new DateTime(2024, 1, 5) },
        };

        static GridControl Grid()
        {
            var grid = new GridControl();
            grid.Columns.Add(new TextColumn { FieldName = "Name", Caption = "Ad" });
            grid.Columns.Add(new NumberColumn { FieldName = "Amount", Caption = "Tutar", DisplayFormat = "{0:N2}" });
            grid.Columns.Add(new DateColumn { FieldName = "Date", Caption = "Tarih", DisplayFormat = "dd-MM-yyyy" });
            // Items are set after the columns, and the grid is laid out before it is returned so
            // callers can read shown rows straight away.
            grid.ItemsSource = Lines;
            Show(grid);
            return grid;
        }

        // Lays the grid out on a 400x600 screen, as the phone's renderers would.
        static void Show(GridControl grid)
        {
            grid.IsPlatformEnabled = true;
            // Descendants is walked here, before grid.Layout runs, so this loop covers only the
            // elements that exist at that point.
            foreach (var element in Descendants(grid).OfType<VisualElement>()) element.IsPlatformEnabled = true;
            grid.Layout(new Rectangle(0, 0, 400, 600));
        }

        static IEnumerable<Element> Descendants(Element element)
        {
            // Pre-order and lazy: each child is yielded before its own descendants, and the tree
            // is walked again on every call, so each read reflects the state after the latest tap.
            foreach (Element child in ((IElementController)element).LogicalChildren)
            {
                yield return child;
                foreach (Element d in Descendants(child)) yield return d;
            }
        }

        [Fact]
        public void GridMaterializesTheRowsItIsScrolledTo()
        {
            using var phone = new Phone();
            var grid = new GridControl();
            grid.Columns.Add(new TextColumn { FieldName = "Name" });
            // Forty rows named R0 to R39 with only the Name column, far more than the 600-high
            // layout can show at once.
            grid.ItemsSource = Enumerable.Range(0, 40).Select(i => new Line { Name = "R" + i }).ToList();
            Show(grid);
            Assert.Contains("R0", ShownRows(grid).Select(r => r[0]));
            Assert.DoesNotContain("R39", ShownRows(grid).Select(r => r[0]));
            // Moves the grid's only ScrollView to y = 40 * 40 - 560 = 1040; Single throws if there
            // is no ScrollView or more than one.
            Descendants(grid).OfType<ScrollView>().Single().SetScrolledPosition(0, 40 * 40 - 560);
            var shown = ShownRows(grid).Select(r => r[0]).ToList();
            Assert.Contains("R39", shown);
            // ShownRows skips invisible containers, so a row scrolled out of view no longer counts
            // even if its container still exists.
            Assert.DoesNotContain("R0", shown);
        }

        // The visible rows as the phone shows them: each cell's label text (a group row's one text), top row first.
        static List<string[]> ShownRows(GridControl grid)
        {
            // Only visible containers whose parent is a RowsLayout count, and ordering by Y gives
            // top-to-bottom order; every cell view must be a ContentView holding a Label, or the
            // casts throw.
            return Descendants(grid).OfType<RowContainer>().Where(r => r.Parent is RowsLayout && r.IsVisible)
                .OrderBy(r => r.Y)
                .Select(r => r.CellViews.Select(c => ((Label)((ContentView)c).Content).Text).ToArray()).ToList();
        }

        // The customer transaction list as the report pages open it: ReportPage over the seed's movements.
        static GridControl Report(Phone phone)
        {
            // Date2 is DateTime.Today, so the range grows with the clock; the expected totals rely
            // on the seeded movements falling inside it.
            var parameters = new eReportParameter { ReportName = "CariHareketListe", Date1 = new DateTime(2026, 1, 1), Date2 = DateTime.Today };
            return ReportTests.Open(phone, parameters, new eCDailyTransLines());
        }

        /// <summary>
        /// Uses the current culture, so expected texts such as N2(1440) follow the running
        /// machine's group and decimal separators.
        /// </summary>
        static string N2(double value) { return string.Format("{0:N2}", value); }

        static Label Header(GridControl grid, string caption)
        {
            // Matches on GridColumn.Caption, not on the label text, so a header is still found
            // after a sort arrow is added to its label; Single throws on zero or several matches.
            return Headers(grid).Single(l => ((GridColumn)l.BindingContext).Caption == caption);
        }

        static List<Label> Headers(GridControl grid)
        {
            // Header labels are told apart from other labels bound to a GridColumn by having
            // exactly two gesture recognizers; the tests tap headers both once and twice.
            return Descendants(grid).OfType<Label>().Where(l => l.BindingContext is GridColumn && l.GestureRecognizers.Count == 2).ToList();
        }

        static string[] Captions(GridControl grid)
        {
            return Headers(grid).Select(l => l.Text).ToArray();
        }

        // A touch, then the phone runs the app to rest and lays the page out again, as after each touch.
        static void Tap(Phone phone, View view, int taps = 1)
        {
            // Single throws if the view has no recognizer for that tap count; taps = 2 opens the
            // menus that Choose then picks from.
            view.GestureRecognizers.OfType<TapGestureRecognizer>().Single(g => g.NumberOfTapsRequired == taps).SendTapped(view);
            Settle(phone);
        }

        static void Choose(Phone phone, GridControl grid, string item)
        {
            ((IButtonController)Descendants(grid.Adorner).OfType<Button>().Single(b => b.Text == item && b.IsVisible)).SendClicked();
            // Exactly one visible button with that text must exist in the grid's Adorner, or
            // Single throws; hidden buttons with the same text are ignored.
            Settle(phone);
        }

        static void Settle(Phone phone)
        {
            // Only the output of "show" is checked, and only for "[error]".
            Assert.DoesNotContain("[error]", phone.Run("show"));
        }

        static List<TotalSummaryView> TotalViews(GridControl grid)
        {
            return Descendants(grid).OfType<TotalSummaryView>().ToList();
        }

        static string[] Totals(GridControl grid)
        {
            // Empty texts are dropped, so only columns that have a total appear; the report shows
            // two, Borç then Alacak.
            return TotalViews(grid).Select(v => ((Label)v.Content).Text).Where(t => !string.IsNullOrEmpty(t)).ToArray();
        }

        // The shown rows' cells under a header (a group row's one text).
        static string[] Cells(GridControl grid, string caption)
        {
            int index = Captions(grid).ToList().FindIndex(c => c.StartsWith(caption));
            // A group row has one text and is returned whole, so results can mix group captions
            // with cell values.
            return ShownRows(grid).Select(r => r.Length == 1 ? r[0] : r[index]).ToArray();
        }

        static void Type(Phone phone, GridControl grid, string caption, string text)
        {
            ((Editor)Descendants(grid).OfType<AutoFilterCellView>().Single(c => c.Column.Caption == caption).Content).Text = text;
            // The filter cell is found by Column.Caption; setting the Editor's Text stands for
            // typing, and an empty string clears that column's filter.
            Settle(phone);
        }

        [Fact]
        public async Task ReportPageMenusRowTapAndSettingsActOnItsGrid()
        {
            using var device = new TestDevice();
            await device.SignIn(UsageType.Online);
            using (var phone = new Phone())
            {
                var grid = Report(phone);
                var all = new[] { "Tarih", "Cari Kodu", "Ünvan", "İ", "Fiş Tipi", "Evrak No", "Açıklama", "Borç", "Alacak" };
                // Nine columns before any change, with totals of 1440 under Borç and 5500 under
                // Alacak.
                Assert.Equal(all, Captions(grid));
                Assert.Equal(new[] { N2(1440), N2(5500) }, Totals(grid));

                // The page's own header item pins the column.
                Tap(phone, Header(grid, "Borç"), 2);
                Choose(phone, grid, "Sol Tarafa Sabitle");
                // After pinning, Tarih stays first and Borç moves right after it, ahead of Cari
                // Kodu; the first row's cells follow the same order.
                Assert.Equal(new[] { "Tarih", "Borç", "Cari Kodu" }, Captions(grid).Take(3));
                Assert.Equal(new[] { "02-11-2026", N2(1440), "120.01.001" }, ShownRows(grid)[0].Take(3));

                object tapped = null;
                // The handler reads the tapped item through the row handle the event reports, not
                // through the view.
                grid.RowTap += (s, e) => tapped = grid.GetRow(e.RowHandle).DataObject;
                // A single tap on the third row from the top; only RowsLayout children count,
                // ordered by Y as in ShownRows.
                Tap(phone, Descendants(grid).OfType<RowContainer>().Where(r => r.Parent is RowsLayout).OrderBy(r => r.Y).ElementAt(2));
                Assert.Equal("TAH000001", ((eCDailyTransLines)tapped).EvrakNo);
                Tap(phone, Descendants(grid).OfType<RowContainer>().Where(r => r.Parent is RowsLayout).OrderBy(r => r.Y).First(), 2);
                Choose(phone, grid, "Azalan Sırala");
                // The exact reverse of the order checked after the reset at the end of this test.
                Assert.Equal(new[] { "SNT000001", "CEK000001", "TAH000001", "ABC100000001002", "ABC100000001001" }, Cells(grid, "Evrak No"));

                // The total of the last column, past the phone's width, opens its own menu.
                var alacak = TotalViews(grid).Last();
                // The totals row reaches past the display width, yet the off-screen view still
                // takes the double tap.
                Assert.True(alacak.X > Phone.Display.Width);
                Tap(phone, alacak, 2);
                Choose(phone, grid, "En Büyük");
                // The Alacak total changes from 5500 to 3000 while Borç stays 1440.
                Assert.Equal(new[] { N2(1440), N2(3000) }, Totals(grid));

                Tap(phone, Header(grid, "Cari Kodu"), 2);
                Choose(phone, grid, "Kolon Seçimi");
                Assert.Contains(Descendants(grid.Adorner).OfType<Label>(), l => l.Text == "Kolonlar");
                // The column chooser lives in the adorner; Ünvan's CheckEdit is cleared there and
                // takes effect only after the confirm button.
                Descendants(grid.Adorner).OfType<CheckEdit>().Single(c => ((GridColumn)c.BindingContext).Caption == "Ünvan").IsChecked = false;
                Settle(phone);
                Choose(phone, grid, "Tamam");
                Assert.DoesNotContain("Ünvan", Captions(grid));
                // Every shown row has as many cells as there are captions, so the hidden column is
                // left out of rows and headers alike.
                Assert.All(ShownRows(grid), r => Assert.Equal(Captions(grid).Length, r.Length));
                // The row's data object still holds the value while no shown cell contains it, so
                // hiding a column changes only what is displayed.
                Assert.Equal("Anadolu Gıda Bayi", ((eCDailyTransLines)grid.GetRow(3).DataObject).CariUnvan);
                Assert.DoesNotContain("Anadolu Gıda Bayi", ShownRows(grid).SelectMany(r => r));

                // "Ayarları Sıfırla" restores the layout the page built.
                phone.Run("answer Ayarları Sıfırla");
                // Both answers are queued before the tap on imgSettings.
                phone.Run("answer Tamam");
                phone.Run("tap imgSettings");
                Assert.Equal(all, Captions(grid));
                Assert.Equal(new[] { N2(1440), N2(5500) }, Totals(grid));
                // The ascending order, the reverse of the one checked after the earlier sort.
                Assert.Equal(new[] { "ABC100000001001", "ABC100000001002", "TAH000001", "CEK000001", "SNT000001" }, Cells(grid, "Evrak No"));
            }
        }

        [Fact]
        public async Task ReportPageSortsGroupsFiltersAndTotalsThroughTheGridsCommands()
        {
            using var device = new TestDevice();
            await device.SignIn(UsageType.Online);
            using (var phone = new Phone())
            {
                var grid = Report(phone);
                Assert.Equal(Color.FromRgb(41, 70, 138), Header(grid, "Borç").BackgroundColor);

                Tap(phone, Header(grid, "Alacak"));
                // The first tap on the Alacak header gives this order; the second tap gives the
                // exact reverse and adds the arrow to its caption.
                Assert.Equal(new[] { "ABC100000001001", "TAH000001", "CEK000001", "SNT000001", "ABC100000001002" }, Cells(grid, "Evrak No"));
                Tap(phone, Header(grid, "Alacak"));
                Assert.Equal(new[] { "ABC100000001002", "SNT000001", "CEK000001", "TAH000001", "ABC100000001001" }, Cells(grid, "Evrak No"));
                Assert.Equal("Alacak \u25BC", Captions(grid).Last());

                // Grouped by a column: the headers and the rows' cells leave it out alike.
                Tap(phone, Header(grid, "Cari Kodu"), 2);
                Choose(phone, grid, "Bu Kolona Göre Grupla");
                // Grouping removes Cari Kodu from the headers, leaving eight.
                Assert.Equal(new[] { "Tarih", "Ünvan", "İ", "Fiş Tipi", "Evrak No", "Açıklama", "Borç", "Alacak \u25BC" }, Captions(grid));
                // Each group row reads arrow, column, value and row count; 4 + 1 = 5 rows, and
                // inside the first group the order from the Alacak sort is kept.
                Assert.Equal(new[] { "\u25BC Cari Kodu: 120.01.001 (4)", "SNT000001", "CEK000001", "TAH000001", "ABC100000001001", "\u25BC Cari Kodu: 120.02.001 (1)", "ABC100000001002" }, Cells(grid, "Evrak No"));
                Assert.All(ShownRows(grid).Where(r => r.Length > 1), r => Assert.Equal(8, r.Length));
                // The menu is opened from a data row, so group rows are excluded before taking the
                // top one.
                Tap(phone, Descendants(grid).OfType<RowContainer>().Where(r => r.Parent is RowsLayout && !(r is GroupRowContainer)).OrderBy(r => r.Y).First(), 2);
                Choose(phone, grid, "Tüm Grupları Kapat");
                // Collapsed groups show the right-pointing arrow and none of their data rows.
                Assert.Equal(new[] { "\u25B6 Cari Kodu: 120.01.001 (4)", "\u25B6 Cari Kodu: 120.02.001 (1)" }, Cells(grid, "Evrak No"));
                // A single tap on the last group row expands only that group.
                Tap(phone, Descendants(grid).OfType<GroupRowContainer>().Where(r => r.Parent is RowsLayout && r.IsVisible).OrderBy(r => r.Y).Last());
                Assert.Equal(new[] { "\u25B6 Cari Kodu: 120.01.001 (4)", "\u25BC Cari Kodu: 120.02.001 (1)", "ABC100000001002" }, Cells(grid, "Evrak No"));
                Tap(phone, Header(grid, "Tarih"), 2);
                Choose(phone, grid, "Gruplamayı Kaldır");
                Assert.Equal(9, Captions(grid).Length);
                // All nine columns and all five rows are back once grouping is removed.
                Assert.Equal(5, Cells(grid, "Evrak No").Length);

                // The auto-filter row's values join with And: the text ignoring case, the typed number by value.
                Type(phone, grid, "Cari Kodu", "120.01.001");
                Assert.Equal(new[] { "SNT000001", "CEK000001", "TAH000001", "ABC100000001001" }, Cells(grid, "Evrak No"));
                Type(phone, grid, "İ", "t");
                // The second filter narrows the four rows to three instead of replacing the first
                // filter.
                Assert.Equal(new[] { "SNT000001", "CEK000001", "TAH000001" }, Cells(grid, "Evrak No"));
                Type(phone, grid, "Alacak", "750");
                Assert.Equal(new[] { "CEK000001" }, Cells(grid, "Evrak No"));
                // Totals follow the filter: with only the matching row left, Borç sums to 0 and
                // Alacak to 750.
                Assert.Equal(new[] { N2(0), N2(750) }, Totals(grid));
                Type(phone, grid, "Cari Kodu", "");
                Type(phone, grid, "İ", "");
                Type(phone, grid, "Alacak", "");
                // Clearing all three filters restores the unfiltered totals.
                Assert.Equal(new[] { N2(1440), N2(5500) }, Totals(grid));
            }
        }

        [Fact]
        public void GridShowsEachCellFormattedAsItsColumnSays()
        {
            using var phone = new Phone();
            var grid = Grid();
            Assert.Equal(3, grid.RowCount);
            // Rows keep list order, and GetRow returns the very instance from Lines, not a copy.
            Assert.Same(Lines[1], grid.GetRow(1).DataObject);
            var rows = ShownRows(grid);
            // All three rows fit in the 400x600 layout, so none is left out.
            Assert.Equal(3, rows.Count);
            // Amount goes through "{0:N2}" in the current culture, and Date is shown day first, as
            // dd-MM-yyyy sets.
            Assert.Equal(new[] { "Elma", string.Format("{0:N2}", 1234.5m), "05-01-2024" }, rows[0]);
            Assert.Equal(new[] { "Armut", string.Format("{0:N2}", 10m), "01-02-2024" }, rows[1]);
        }
    }
}
