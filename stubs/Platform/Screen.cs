// Stand-in for the phone's screen: the text view of what the renderers would draw, element by element.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Segments = SegmentedControl.FormsPlugin.Abstractions.SegmentedControl;
using Syncfusion.SfBusyIndicator.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Platform
{
    public partial class Phone
    {
        /// <summary>
        /// A fixed row count stands in for what the screen would show: only the first 50 rows of
        /// each list are printed and have their cells appear, where Android's list shows the rows
        /// that fit and more as the user scrolls.
        /// </summary>
        const int MaxRows = 50;

        /// <summary>The text view of the top popup or the current page: each visible element in order, as "name kind value" (a view without a name by its handle "#N").</summary>
        public string View()
        {
            var text = new StringBuilder();
            var reachable = Reachable();
            var handles = new Dictionary<Element, string>();
            // In a list's rows the template's names repeat on every row, so the handle is shown there.
            for (int i = 0; i < reachable.Count; i++) handles[reachable[i]] = reachable[i].StyleId == null || InCell(reachable[i]) ? "#" + i : reachable[i].StyleId;
            string handle(Element e) => handles.TryGetValue(e, out var h) ? h : e.StyleId ?? "-";
            var page = Screen();
            if (page == null) return "(no page)" + Environment.NewLine;
            var popups = Popups();
            text.AppendLine($"== {Title(page)}{(popups.Count > 0 ? " (popup over " + Title(CurrentPage()) + ")" : "")}{(page.IsBusy ? " [busy]" : "")} ==");
            if (popups.Count == 0)
            {
                foreach (var container in ScreenPath())
                {
                    if (container is FlyoutPage flyout && !flyout.IsPresented) text.AppendLine("- Menu (tap menu)");
                    if (container is TabbedPage tabs)
                        text.AppendLine("- Tabs " + string.Join(" | ", tabs.Children.Select(c => c == tabs.CurrentPage ? "[" + c.Title + "]" : c.Title)));
                }
                foreach (var item in ToolbarItems())
                    text.AppendLine($"{handle(item)} ToolbarItem {TextOf(item)}");
            }
            var covered = new HashSet<Element>();
            foreach (var element in Elements(page))
            {
                if (covered.Contains(element)) continue;
                var line = Line(element);
                if (line != null) text.AppendLine($"{handle(element)} {line}");
                // What a tappable container shows is on its own line.
                if (line != null && line.StartsWith("Tap"))
                    covered.UnionWith(Elements(element).Where(e => (e is Label || e is Image) && !Tappable(e)));
                if (element is ListView list) Rows(list, text, handle);
                if (element is Map map)
                {
                    foreach (var pin in map.Pins) text.AppendLine($"    pin {pin.Label} {Place(pin.Position)}");
                    if (map.Pins.Count == 0) text.AppendLine("    (no pins)");
                }
            }
            return text.ToString();
        }

        static string Title(Page page) => page == null ? "" : string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title + " (" + page.GetType().Name + ")";

        IEnumerable<ToolbarItem> ToolbarItems() => ScreenPath().SelectMany(p => p.ToolbarItems);

        /// <summary>The visible elements under root, in drawing order; lists and controls are not entered.</summary>
        static IEnumerable<Element> Elements(Element root)
        {
            if (root == null || root is VisualElement visual && !visual.IsVisible) yield break;
            yield return root;
            if (root is ListView || root is InputView || root is Picker || root is Button || root is Segments) yield break;
            foreach (var child in ((IElementController)root).LogicalChildren.ToList())
                foreach (var element in Elements(child)) yield return element;
        }


        static string Source(ImageSource source) => (source as FileImageSource)?.File ?? (source == null ? "" : "image");

        static bool Tappable(Element e) => e is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        static string Place(Position position) => string.Format(CultureInfo.InvariantCulture, "({0}, {1})", position.Latitude, position.Longitude);

        static string Quote(string s) => "\"" + (s ?? "") + "\"";

        /// <summary>"kind value" for an element the screen shows, or null for one that shows nothing to read.</summary>
        static string Line(Element e)
        {
            string kind = null, value = null;
            switch (e)
            {
                case Label label: kind = "Label"; value = label.FormattedText?.ToString() ?? label.Text; break;
                case Entry entry:
                    kind = "Entry";
                    value = Quote(entry.IsPassword ? new string('*', (entry.Text ?? "").Length) : entry.Text);
                    if (string.IsNullOrEmpty(entry.Text) && !string.IsNullOrEmpty(entry.Placeholder)) value += " (" + entry.Placeholder + ")";
                    break;
                case SearchBar search: kind = "Search"; value = Quote(search.Text) + (string.IsNullOrEmpty(search.Text) ? " (" + search.Placeholder + ")" : ""); break;
                case Editor editor: kind = "Editor"; value = Quote(editor.Text); break;
                case Button button: kind = "Button"; value = button.Text; break;
                case ImageButton imageButton: kind = "ImageButton"; value = Source(imageButton.Source); break;
                case Switch toggle: kind = "Switch"; value = toggle.IsToggled ? "on" : "off"; break;
                case CheckBox check: kind = "CheckBox"; value = check.IsChecked ? "on" : "off"; break;
                case DevExpress.Mobile.DataGrid.Internal.CheckEdit check: kind = "CheckBox"; value = check.IsChecked == true ? "on" : "off"; break;
                case Map map:
                    kind = "Map";
                    value = map.VisibleRegion == null ? "" : "region " + Place(map.VisibleRegion.Center) + " radius " + map.VisibleRegion.Radius.Meters.ToString(CultureInfo.InvariantCulture) + " m";
                    break;
                case Picker picker:
                    kind = "Picker";
                    value = (picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "(" + picker.Title + ")")
                        + " of [" + string.Join(" | ", picker.Items.Take(12)) + (picker.Items.Count > 12 ? " | ..." : "") + "]";
                    break;
                case DatePicker date: kind = "Date"; value = date.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); break;
                case TimePicker time: kind = "Time"; value = time.Time.ToString(@"hh\:mm"); break;
                case Slider slider: kind = "Slider"; value = slider.Value.ToString(CultureInfo.InvariantCulture); break;
                case Stepper stepper: kind = "Stepper"; value = stepper.Value.ToString(CultureInfo.InvariantCulture); break;
                case ActivityIndicator activity: if (!activity.IsRunning) return null; kind = "Busy"; break;
                case ListView list: kind = "List"; break;
                case MB.BarcodeScanner.BarcodeScanner scanner: kind = "Scanner"; break;
                case SfBusyIndicator busy: if (!busy.IsBusy) return null; kind = "Busy"; value = busy.Title; break;
                case Segments segments:
                    kind = "Segments";
                    value = string.Join(" | ", segments.Children.Select((s, i) => i == segments.SelectedSegment ? "[" + s.Text + "]" : s.Text));
                    break;
                case Image image: if (!Tappable(image)) return null; kind = "Image"; value = Source(image.Source); break;
                default:
                    if (e is DevExpress.Mobile.DataGrid.GridControl grid)
                    {
                        // The columns with a width of their own, as their headers are drawn.
                        kind = "Grid";
                        value = string.Join(" | ", grid.Columns.Where(c => c.IsVisible && !double.IsNaN(c.Width)).Select(c => c.ActualCaption + " " + c.Width.ToString(CultureInfo.InvariantCulture)));
                        break;
                    }
                    if (!Tappable(e)) return null;
                    kind = "Tap";
                    value = string.Join(" | ", Elements(e).Skip(1).Where(d => (d is Label || d is Image) && !Tappable(d)).Select(TextOf).Where(t => !string.IsNullOrEmpty(t)));
                    break;
            }
            if (Tappable(e) && kind != "Tap") value += " (tap)";
            if (e is VisualElement visual && !visual.IsEnabled) value += " (disabled)";
            return string.IsNullOrEmpty(value) && e.StyleId == null && kind == "Label" ? null : (kind + " " + value).TrimEnd();
        }

        /// <summary>The text an element shows, for "tap TEXT".</summary>
        static string TextOf(Element e)
        {
            switch (e)
            {
                case Label label: return label.FormattedText?.ToString() ?? label.Text;
                case Button button: return button.Text;
                case ToolbarItem item: return string.IsNullOrEmpty(item.Text) ? Source(item.IconImageSource) : item.Text;
                case Image image: return Source(image.Source);
                case ImageButton imageButton: return Source(imageButton.Source);
                default: return null;
            }
        }

        /// <summary>The list's rows, numbered across its groups, each as the texts its cell shows.</summary>
        void Rows(ListView list, StringBuilder text, Func<Element, string> handle)
        {
            int n = 0;
            foreach (var (group, _, _, cell) in Cells(list))
            {
                if (cell == null) { text.AppendLine("    # " + CellText(group.HeaderContent, handle)); continue; }
                if (n < MaxRows) text.AppendLine($"    [{n}] {CellText(cell, handle)}");
                n++;
            }
            if (n > MaxRows) text.AppendLine($"    ... {n - MaxRows} more rows");
            if (n == 0) text.AppendLine("    (no rows)");
        }

        class KeptCells { public object Source; public readonly Dictionary<(int, int), Cell> Cells = new Dictionary<(int, int), Cell>(); }
        readonly ConditionalWeakTable<ListView, KeptCells> kept = new ConditionalWeakTable<ListView, KeptCells>();

        /// <summary>
        /// Each group (with a null cell for its header) and row cell of a list, in order, with the group's and the row's index.
        /// As the list renderer does, the phone keeps a row's cell while the row shows the same item of the same source
        /// (with RecycleElement the list keeps none itself), and takes a new one from the list for a new item.
        /// </summary>
        IEnumerable<(ITemplatedItemsList<Cell>, int, int, Cell)> Cells(ListView list)
        {
            ITemplatedItemsList<Cell> items = list.TemplatedItems;
            var cells = kept.GetOrCreateValue(list);
            if (cells.Source != list.ItemsSource) { cells.Source = list.ItemsSource; cells.Cells.Clear(); }
            Cell Kept(ITemplatedItemsList<Cell> group, int g, int i)
            {
                var item = group.ListProxy[i];
                if (!cells.Cells.TryGetValue((g, i), out var cell) || !Equals(cell.BindingContext, item)) cells.Cells[(g, i)] = cell = group[i];
                return cell;
            }
            if (!list.IsGroupingEnabled)
            {
                for (int i = 0; i < items.Count; i++) yield return (items, -1, i, Kept(items, -1, i));
                yield break;
            }
            for (int g = 0; g < items.Count; g++)
            {
                var group = items.GetGroup(g);
                yield return (group, g, -1, null);
                for (int i = 0; i < group.Count; i++) yield return (group, g, i, Kept(group, g, i));
            }
        }

        static string CellText(Cell cell, Func<Element, string> handle)
        {
            switch (cell)
            {
                case null: return "";
                case TextCell textCell: return string.Join(" | ", new[] { textCell.Text, textCell.Detail }.Where(t => !string.IsNullOrEmpty(t)));
                case SwitchCell switchCell: return switchCell.Text + " " + (switchCell.On ? "on" : "off");
                case EntryCell entryCell: return entryCell.Label + " " + Quote(entryCell.Text);
                case ViewCell viewCell:
                    // A row's pictures are read too (marks such as "sent"), as its texts are.
                    return string.Join(" | ", Elements(viewCell.View).Select(e => e is Label label ? label.FormattedText?.ToString() ?? label.Text
                        : e is Image image && !Tappable(image) ? Source(image.Source) : Line(e) == null ? null : handle(e) + " " + Line(e))
                        .Where(t => !string.IsNullOrWhiteSpace(t)).Select(t => t.Trim()));
                default: return cell.GetType().Name;
            }
        }
    }
}
