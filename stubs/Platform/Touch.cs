// Stand-in for the user's hands on the phone: the typed commands carried out as touches, keys and picks.
using System;
using System.Collections.Generic;
using System.Linq;
using Segments = SegmentedControl.FormsPlugin.Abstractions.SegmentedControl;
using Xamarin.Forms;

namespace Platform
{
    public partial class Phone
    {
        IEnumerable<Element> Reachable() => Elements(Screen()).Concat(Popups().Count > 0 ? new Element[0] : ToolbarItems());

        T Find<T>(string name) where T : class
        {
            var element = Reachable().FirstOrDefault(e => e.StyleId == name && e is T) as T;
            if (element == null) throw new ArgumentException($"no {typeof(T).Name} named {name} on this screen");
            return element;
        }

        void Type(string name, string text)
        {
            var input = Find<InputView>(name);
            input.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            input.Text = text;
            // The keyboard's done key.
            if (input is Entry entry) entry.SendCompleted();
            else if (input is SearchBar search) search.OnSearchButtonPressed();
            input.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
        }

        void Tap(string target)
        {
            var elements = Reachable().ToList();
            var element = elements.FirstOrDefault(e => e.StyleId == target) ?? elements.FirstOrDefault(e => Same(target, TextOf(e)));
            if (element == null)
            {
                var tabs = ScreenPath().OfType<TabbedPage>().LastOrDefault();
                var tab = tabs?.Children.FirstOrDefault(p => Same(target, p.Title));
                var flyout = ScreenPath().OfType<FlyoutPage>().LastOrDefault();
                if (tab != null) { tabs.CurrentPage = tab; return; }
                if (flyout != null && Same(target, "menu")) { flyout.IsPresented = !flyout.IsPresented; return; }
                element = elements.FirstOrDefault(e => TextOf(e)?.IndexOf(target, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    ?? throw new ArgumentException($"nothing named or showing \"{target}\" on this screen");
            }
            if (element is VisualElement visual && !visual.IsEnabled) { Log($"[tap] {target} is disabled"); return; }
            switch (element)
            {
                case Button button: button.SendClicked(); return;
                case ImageButton imageButton: imageButton.SendClicked(); return;
                case ToolbarItem item: ((IMenuItemController)item).Activate(); return;
            }
            for (var e = element; e != null && !(e is Page); e = e.Parent)
                if (e is View view && Tappable(view))
                {
                    foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList()) tap.SendTapped(view);
                    return;
                }
            throw new ArgumentException($"{target} does not answer a tap");
        }

        void Toggle(string name)
        {
            var element = Reachable().FirstOrDefault(e => e.StyleId == name);
            if (element is Switch toggle) toggle.IsToggled = !toggle.IsToggled;
            else if (element is CheckBox check) check.IsChecked = !check.IsChecked;
            else throw new ArgumentException($"no switch named {name} on this screen");
        }

        void Pick(string name, string item)
        {
            var element = Reachable().FirstOrDefault(e => e.StyleId == name);
            var items = element is Picker picker ? picker.Items.ToList() : (element as Segments)?.Children.Select(c => c.Text).ToList();
            if (items == null) throw new ArgumentException($"no picker named {name} on this screen");
            int index = items.FindIndex(i => Same(item, i));
            if (index < 0 && !int.TryParse(item, out index)) throw new ArgumentException($"{name} has no item {item}");
            if (element is Picker p) p.SelectedIndex = index;
            else ((Segments)element).SelectedSegment = index;
        }

        void Row(string name, int n)
        {
            if (Reachable().FirstOrDefault(e => e.StyleId == name) is DevExpress.Mobile.DataGrid.GridControl grid)
            {
                grid.TapIntoRowToSelect(n, grid.Columns[0].FieldName);
                return;
            }
            var list = Find<ListView>(name);
            int row = 0;
            foreach (var (group, cell) in Cells(list))
            {
                if (cell == null) continue;
                if (row++ < n) continue;
                var items = (ITemplatedItemsList<Cell>)list.TemplatedItems;
                if (list.IsGroupingEnabled) list.NotifyRowTapped(GroupIndex(items, group), group.IndexOf(cell), cell);
                else list.NotifyRowTapped(n, cell);
                return;
            }
            throw new ArgumentException($"{name} has no row {n}");
        }

        static int GroupIndex(ITemplatedItemsList<Cell> items, ITemplatedItemsList<Cell> group)
        {
            for (int g = 0; g < items.Count; g++) if (items.GetGroup(g) == group) return g;
            return -1;
        }

        /// <summary>The camera sees CODE: the scanner view on the screen reads it.</summary>
        void Scan(string code)
        {
            var scanner = Reachable().OfType<MB.BarcodeScanner.BarcodeScanner>().FirstOrDefault();
            if (scanner == null) throw new ArgumentException("no scanner on this screen");
            if (!scanner.Read(code)) Log("[scan] the scanner is not reading");
        }

        /// <summary>The hardware back button: the top popup, then an open flyout, a modal page, the navigation stack.</summary>
        void Back()
        {
            if (Popups().Count > 0)
            {
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
                return;
            }
            var flyout = ScreenPath().OfType<FlyoutPage>().LastOrDefault(f => f.IsPresented);
            if (flyout != null) { flyout.IsPresented = false; return; }
            var main = App?.MainPage;
            var modal = main?.Navigation.ModalStack;
            if (modal?.Count > 0)
            {
                if (!modal[modal.Count - 1].SendBackButtonPressed()) main.Navigation.PopModalAsync();
                return;
            }
            if (main != null && !main.SendBackButtonPressed()) Log("[back] the app would close");
        }
    }
}
