using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mobile.DataGrid;
using DevExpress.Mobile.DataGrid.Internal;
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

        // The visible data rows as the phone shows them: each cell's label text, top row first.
        static List<string[]> ShownRows(GridControl grid)
        {
            return Descendants(grid).OfType<RowContainer>().Where(r => r.RowHandle >= 0 && !(r is GroupRowContainer) && r.Parent is RowsLayout)
                .OrderBy(r => r.Y)
                .Select(r => r.CellViews.Select(c => ((Label)((CellView)c).Content).Text).ToArray()).ToList();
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
