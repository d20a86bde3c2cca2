using System.Collections.Generic;
using System.Linq;
using DevExpress.Mobile.DataGrid;
using DevExpress.Mobile.DataGrid.Internal;
using Platform;
using Xamarin.Forms;
using Xunit;

namespace GalnoLor.Tests
{
    // The grid's theme is static and reaches every live grid, so this runs apart from the other grid tests.
    [CollectionDefinition(nameof(GridCriteriaTests), DisableParallelization = true)]
    [Collection(nameof(GridCriteriaTests))]
    public class GridCriteriaTests : System.IDisposable
    {
        readonly Phone phone = new Phone();
        public void Dispose() { phone.Dispose(); }

        public class Line
        {
            public string Code { get; set; }
            public string Name { get; set; }
            public double Amount { get; set; }
        }

        static IEnumerable<Element> Descendants(Element element)
        {
            foreach (Element child in ((IElementController)element).LogicalChildren)
            {
                yield return child;
                foreach (Element d in Descendants(child)) yield return d;
            }
        }

        static void Type(GridControl grid, string caption, string text)
        {
            ((Editor)Descendants(grid).OfType<AutoFilterCellView>().Single(c => c.Column.Caption == caption).Content).Text = text;
        }

        static string[] Codes(GridControl grid)
        {
            return Descendants(grid).OfType<RowContainer>().Where(r => r.Parent is RowsLayout && r.IsVisible).OrderBy(r => r.Y)
                .Select(r => ((Label)((ContentView)r.CellViews.First()).Content).Text).ToArray();
        }

        // The auto-filter row's values join with And: the typed number matches the double field by value, the text ignoring case.
        [Fact]
        public void AutoFilterKeepsTheRowsMatchingEveryTypedValue()
        {
            var grid = new GridControl { AutoFilterPanelVisibility = true };
            grid.Columns.Add(new TextColumn { FieldName = "Code", Caption = "Kod", AutoFilterCondition = AutoFilterCondition.Equals });
            grid.Columns.Add(new TextColumn { FieldName = "Name", Caption = "Cinsi", AutoFilterCondition = AutoFilterCondition.Equals });
            grid.Columns.Add(new NumberColumn { FieldName = "Amount", Caption = "Bakiye", AutoFilterCondition = AutoFilterCondition.Equals });
            grid.ItemsSource = new List<Line>
            {
                new Line { Code = "S1", Name = "Elma", Amount = 10 },
                new Line { Code = "S2", Name = "Armut", Amount = 10 },
                new Line { Code = "S3", Name = "Elma", Amount = 7.5 },
            };
            grid.IsPlatformEnabled = true;
            foreach (var element in Descendants(grid).OfType<VisualElement>()) element.IsPlatformEnabled = true;
            grid.Layout(new Rectangle(0, 0, 400, 600));

            Type(grid, "Bakiye", "10");
            Assert.Equal(new[] { "S1", "S2" }, Codes(grid));
            Type(grid, "Cinsi", "ELMA");
            Assert.Equal(new[] { "S1" }, Codes(grid));
            Type(grid, "Bakiye", "");
            Assert.Equal(new[] { "S1", "S3" }, Codes(grid));
        }
    }
}
