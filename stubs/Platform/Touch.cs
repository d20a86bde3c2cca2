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
        /// <summary>What the user can reach, in the order the view prints it: the toolbar items (without a popup), the visible elements, a list's shown rows after the list.</summary>
        List<Element> Reachable()
        {
            var reachable = new List<Element>(Popups().Count > 0 ? new Element[0] : ToolbarItems());
            foreach (var element in Elements(Screen()))
            {
                reachable.Add(element);
                if (element is ListView list)
                    reachable.AddRange(Cells(list).Select(c => c.Item4).Where(c => c != null).Take(MaxRows).OfType<ViewCell>().SelectMany(c => Elements(c.View)));
            }
            return reachable;
        }

        static bool InCell(Element e) => e != null && (e.Parent is Cell || InCell(e.Parent));

        /// <summary>The element NAME names: its x:Name, or "#N", the handle the view prints (the N-th element the user can reach).</summary>
        Element Named(string name, Func<Element, bool> kind = null)
        {
            var reachable = Reachable();
            if (name.StartsWith("#") && int.TryParse(name.Substring(1), out int n))
                return n >= 0 && n < reachable.Count ? reachable[n] : null;
            return reachable.FirstOrDefault(e => e.StyleId == name && (kind == null || kind(e)));
        }

        T Find<T>(string name) where T : class
        {
            var element = Named(name, e => e is T) as T;
            if (element == null) throw new ArgumentException($"no {typeof(T).Name} named {name} on this screen");
            return element;
        }

        /// <summary>
        /// Text is set in a single assignment, so TextChanged fires once with the whole text; on an
        /// Android phone, the Forms renderer updates Text on each keystroke, so TextChanged fires
        /// once per character.
        /// </summary>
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
            var element = Named(target) ?? elements.FirstOrDefault(e => Same(target, TextOf(e)));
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
            var element = Named(name);
            if (element is Switch toggle) toggle.IsToggled = !toggle.IsToggled;
            else if (element is CheckBox check) check.IsChecked = !check.IsChecked;
            else if (element is DevExpress.Mobile.DataGrid.Internal.CheckEdit) Tap(name);
            else throw new ArgumentException($"no switch named {name} on this screen");
        }

        void Pick(string name, string item)
        {
            var element = Named(name);
            var items = element is Picker picker ? picker.Items.ToList() : (element as Segments)?.Children.Select(c => c.Text).ToList();
            if (items == null) throw new ArgumentException($"no picker named {name} on this screen");
            int index = items.FindIndex(i => Same(item, i));
            if (index < 0 && !int.TryParse(item, out index)) throw new ArgumentException($"{name} has no item {item}");
            // The item is set directly, without opening the picker dialog or setting IsFocused, so
            // no Focused or Unfocused events fire. On an Android phone, the picker only takes a
            // choice after its dialog opens and it gains focus.
            if (element is Picker p) p.SelectedIndex = index;
            else ((Segments)element).SelectedSegment = index;
        }

        void Row(string name, int n)
        {
            if (Named(name) is DevExpress.Mobile.DataGrid.GridControl grid)
            {
                grid.TapIntoRowToSelect(n, grid.Columns[0].FieldName);
                return;
            }
            var list = Find<ListView>(name);
            int row = 0;
            foreach (var (_, g, i, cell) in Cells(list))
            {
                if (cell == null) continue;
                if (row++ < n) continue;
                if (list.IsGroupingEnabled) list.NotifyRowTapped(g, i, cell);
                else list.NotifyRowTapped(n, cell);
                return;
            }
            throw new ArgumentException($"{name} has no row {n}");
        }

        /// <summary>As the phone's picker does, focusing a Picker opens its list: the answer (an item, by text or index) is picked, else the first item; an answer that is neither closes it.
        /// A picker that is not shown takes no focus, as on the phone.</summary>
        void OpenPicker(object sender, VisualElement.FocusRequestArgs e)
        {
            var picker = (Picker)sender;
            if (!e.Focus || !Reachable().Contains(picker)) return;
            e.Result = true;
            picker.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            var answer = NextAnswer();
            int index = answer == null ? 0 : picker.Items.ToList().FindIndex(i => Same(answer, i));
            if (index < 0 && !int.TryParse(answer, out index)) index = -1;
            Log($"[pick] {picker.Title} [{string.Join("/", picker.Items)}] -> {(index >= 0 && index < picker.Items.Count ? picker.Items[index] : "(closed)")}");
            Loop.Post(_ =>
            {
                if (index >= 0 && index < picker.Items.Count) picker.SelectedIndex = index;
                picker.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            }, null);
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
            // When nothing handles back, Android would finish the activity. Here the app keeps
            // running and only a line is logged.
            if (main != null && !main.SendBackButtonPressed()) Log("[back] the app would close");
        }
    }
}
