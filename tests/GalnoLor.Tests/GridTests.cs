using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.Data;
using DevExpress.Mobile.Core;
using DevExpress.Mobile.DataGrid;
using DevExpress.Mobile.DataGrid.Commands;
using DevExpress.Mobile.DataGrid.Internal;
using DevExpress.Mobile.DataGrid.Localization;
using DevExpress.Mobile.DataGrid.Theme;
using GalnoLor.Mobile.Model.Report.Stock.Balance;
using Platform;
using Xamarin.Forms;
using Xunit;

namespace GalnoLor.Tests
{
    public class GridTests : IDisposable
    {
        readonly Phone phone = new Phone();
        public void Dispose() { phone.Dispose(); }

        public class Line
        {
            public string Name { get; set; }
            public decimal Amount { get; set; }
            public DateTime Date { get; set; }
        }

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
            grid.ItemsSource = Lines;
            Show(grid);
            return grid;
        }

        // Lays the grid out on a 400x600 screen, as the phone's renderers would.
        static void Show(GridControl grid)
        {
            grid.IsPlatformEnabled = true;
            foreach (var element in Descendants(grid).OfType<VisualElement>()) element.IsPlatformEnabled = true;
            grid.Layout(new Rectangle(0, 0, 400, 600));
        }

        static IEnumerable<Element> Descendants(Element element)
        {
            foreach (Element child in ((IElementController)element).LogicalChildren)
            {
                yield return child;
                foreach (Element d in Descendants(child)) yield return d;
            }
        }

        [Fact]
        public void GridMaterializesTheRowsItIsScrolledTo()
        {
            var grid = new GridControl();
            grid.Columns.Add(new TextColumn { FieldName = "Name" });
            grid.ItemsSource = Enumerable.Range(0, 40).Select(i => new Line { Name = "R" + i }).ToList();
            Show(grid);
            Assert.Contains("R0", ShownRows(grid).Select(r => r[0]));
            Assert.DoesNotContain("R39", ShownRows(grid).Select(r => r[0]));
            Descendants(grid).OfType<ScrollView>().Single().SetScrolledPosition(0, 40 * 40 - 560);
            var shown = ShownRows(grid).Select(r => r[0]).ToList();
            Assert.Contains("R39", shown);
            Assert.DoesNotContain("R0", shown);
        }

        // The visible rows as the phone shows them: each cell's label text (a group row's one text), top row first.
        static List<string[]> ShownRows(GridControl grid)
        {
            return Descendants(grid).OfType<RowContainer>().Where(r => r.Parent is RowsLayout && r.IsVisible)
                .OrderBy(r => r.Y)
                .Select(r => r.CellViews.Select(c => ((Label)((ContentView)c).Content).Text).ToArray()).ToList();
        }

        // The report grid as ReportPage builds it: its theme, a column per visible Report mark, a Sum total
        // for marked numbers, then the rows.
        static GridControl ReportGrid(IList<eStockBalanceLines> lines)
        {
            GridLocalizer.SetResource("GalnoLor.Mobile.Localization.GridLocalizationRes", typeof(ReportAttribute).Assembly);
            ThemeManager.ThemeName = "Light";
            ThemeManager.Theme.HeaderCustomizer.BackgroundColor = Color.FromRgb(41, 70, 138);
            ThemeManager.Theme.TotalSummaryCustomizer.Font = new ThemeFontAttributes("Tahoma", ThemeFontAttributes.FontSizeFromNamedSize(NamedSize.Default), FontAttributes.None, Color.White);
            var grid = new GridControl { AutoFilterPanelVisibility = true, TotalSummaryVisibility = GridElementVisibility.Always, IsTotalSummaryMenuEnabled = true };
            ThemeManager.RefreshTheme();
            foreach (var property in typeof(eStockBalanceLines).GetProperties())
            {
                var mark = property.GetCustomAttribute<ReportAttribute>();
                GridColumn column = property.PropertyType == typeof(string) ? new TextColumn() : (GridColumn)new NumberColumn();
                column.FieldName = property.Name;
                column.Caption = mark.Caption;
                column.FixedStyle = mark.FixedStyle;
                column.DisplayFormat = mark.DisplayFormat;
                column.AutoFilterCondition = AutoFilterCondition.Equals;
                if (mark.Width != 0) column.Width = mark.Width;
                grid.Columns.Add(column);
                if (mark.IsTotalSummary)
                    grid.TotalSummaries.Add(new GridColumnSummary { FieldName = property.Name, DisplayFormat = mark.DisplayFormat, IgnoreNullValues = true, Type = mark.SummaryType });
            }
            grid.ItemsSource = lines;
            Show(grid);
            return grid;
        }

        static readonly List<eStockBalanceLines> Stock = new List<eStockBalanceLines>
        {
            new eStockBalanceLines { StokKodu = "S1", StokCinsi = "Elma", Bakiye = 5 },
            new eStockBalanceLines { StokKodu = "S2", StokCinsi = "Armut", Bakiye = 12.5 },
            new eStockBalanceLines { StokKodu = "S3", StokCinsi = "Elma", Bakiye = 2.25 },
            new eStockBalanceLines { StokKodu = "S4", StokCinsi = "Ayva", Bakiye = 7 },
        };

        static string N2(double value) { return string.Format("{0:N2}", value); }

        static Label Header(GridControl grid, string caption)
        {
            return Descendants(grid).OfType<Label>().Single(l => l.BindingContext is GridColumn c && c.Caption == caption && l.GestureRecognizers.Count == 2);
        }

        static void Tap(View view, int taps = 1)
        {
            view.GestureRecognizers.OfType<TapGestureRecognizer>().Single(g => g.NumberOfTapsRequired == taps).SendTapped(view);
        }

        static void Choose(GridControl grid, string item)
        {
            ((IButtonController)Descendants(grid.Adorner).OfType<Button>().Single(b => b.Text == item && b.IsVisible)).SendClicked();
        }

        static string Total(GridControl grid)
        {
            return Descendants(grid).OfType<TotalSummaryView>().Select(v => ((Label)v.Content).Text).Single(t => !string.IsNullOrEmpty(t));
        }

        static string[] Codes(GridControl grid)
        {
            return ShownRows(grid).Select(r => r[0]).ToArray();
        }

        [Fact]
        public void ReportGridMenusRowTapAndLayoutActAsReportPageUsesThem()
        {
            var grid = ReportGrid(Stock.ToList());
            string original = grid.SaveLayoutToXml();
            GridColumn active = null;
            grid.PopupMenuCustomization += (s, e) =>
            {
                if (e.MenuType != GridPopupMenuType.ColumnHeader) return;
                active = e.Column;
                var item = new PopupMenuItem { Caption = "Sol Tarafa Sabitle" };
                item.Click += (o, a) => active.FixedStyle = FixedStyle.Left;
                e.Menu.Items.Add(item);
            };
            Tap(Header(grid, "Bakiye"), 2);
            Choose(grid, "Sol Tarafa Sabitle");
            Assert.Equal(FixedStyle.Left, active.FixedStyle);
            Assert.Equal(new[] { N2(5), "S1", "Elma" }, ShownRows(grid)[0]);

            object tapped = null;
            grid.RowTap += (s, e) => tapped = grid.GetRow(e.RowHandle).DataObject;
            Tap(Descendants(grid).OfType<RowContainer>().Where(r => r.Parent is RowsLayout).OrderBy(r => r.Y).ElementAt(1));
            Assert.Same(grid.ItemsSource is IList<eStockBalanceLines> list ? list[1] : null, tapped);
            Tap(Descendants(grid).OfType<RowContainer>().Where(r => r.Parent is RowsLayout).OrderBy(r => r.Y).First(), 2);
            Choose(grid, "Sort Descending");
            Assert.Equal(new[] { N2(12.5), "S2", "Armut" }, ShownRows(grid)[0]);

            Tap(Descendants(grid).OfType<TotalSummaryView>().Single(v => !string.IsNullOrEmpty(((Label)v.Content).Text)), 2);
            Choose(grid, "Max");
            Assert.Equal(N2(12.5), Total(grid));

            Tap(Header(grid, "Kod"), 2);
            Choose(grid, "Column Chooser");
            Descendants(grid.Adorner).OfType<CheckEdit>().Single(c => ((GridColumn)c.BindingContext).Caption == "Cinsi").IsChecked = false;
            Choose(grid, "OK");
            Assert.Equal(new[] { "Bakiye", "Kod" }, grid.VisibleColumns.Select(c => c.Caption));

            grid.RestoreLayoutFromXml(original);
            Assert.Equal(FixedStyle.None, active.FixedStyle);
            Assert.Equal(N2(26.75), Total(grid));
            Assert.Equal(new[] { "S1", "Elma", N2(5) }, ShownRows(grid)[0]);
        }

        [Fact]
        public void ReportGridSortsGroupsFiltersAndTotalsThroughItsOwnCommands()
        {
            var grid = ReportGrid(Stock.ToList());
            Assert.Equal(Color.FromRgb(41, 70, 138), Header(grid, "Bakiye").BackgroundColor);
            Assert.Equal(N2(26.75), Total(grid));

            Tap(Header(grid, "Bakiye"));
            Assert.Equal(new[] { "S3", "S1", "S4", "S2" }, Codes(grid));
            Tap(Header(grid, "Bakiye"));
            Assert.Equal(new[] { "S2", "S4", "S1", "S3" }, Codes(grid));

            Tap(Header(grid, "Cinsi"), 2);
            Choose(grid, "Group By This Column");
            Assert.Equal(new[] { "\u25BC Cinsi: Armut (1)", "S2", "\u25BC Cinsi: Ayva (1)", "S4", "\u25BC Cinsi: Elma (2)", "S1", "S3" }, Codes(grid));
            grid.ExecuteCommand(null, GridCommandId.GroupsCollapseAll);
            Assert.Equal(new[] { "\u25B6 Cinsi: Armut (1)", "\u25B6 Cinsi: Ayva (1)", "\u25B6 Cinsi: Elma (2)" }, Codes(grid));
            Tap(Descendants(grid).OfType<GroupRowContainer>().Where(r => r.Parent is RowsLayout && r.IsVisible).OrderBy(r => r.Y).Last());
            Assert.Equal(new[] { "\u25B6 Cinsi: Armut (1)", "\u25B6 Cinsi: Ayva (1)", "\u25BC Cinsi: Elma (2)", "S1", "S3" }, Codes(grid));
            Tap(Header(grid, "Kod"), 2);
            Choose(grid, "Ungroup");
            Assert.Equal(4, Codes(grid).Length);

            var filter = Descendants(grid).OfType<AutoFilterCellView>().Single(c => c.Column.Caption == "Cinsi");
            ((Editor)filter.Content).Text = "elma";
            Assert.Equal(new[] { "S1", "S3" }, Codes(grid));
            Assert.Equal(N2(7.25), Total(grid));
            ((Editor)filter.Content).Text = "";
            Assert.Equal(N2(26.75), Total(grid));
        }

        [Fact]
        public void GridShowsEachCellFormattedAsItsColumnSays()
        {
            var grid = Grid();
            Assert.Equal(3, grid.RowCount);
            Assert.Same(Lines[1], grid.GetRow(1).DataObject);
            var rows = ShownRows(grid);
            Assert.Equal(3, rows.Count);
            Assert.Equal(new[] { "Elma", string.Format("{0:N2}", 1234.5m), "05-01-2024" }, rows[0]);
            Assert.Equal(new[] { "Armut", string.Format("{0:N2}", 10m), "01-02-2024" }, rows[1]);
        }
    }
}
