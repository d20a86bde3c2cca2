// Stand-in for the phone that runs the app: Forms started headless on the main loop, the pages shown
// as Android's renderers would show them (appearing/disappearing), alerts, action sheets and prompts
// answered, and the user's typed commands carried out on the current page or top popup.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Platform
{
    public partial class Phone : IDisposable
    {
        public MainLoop Loop { get; }
        public Application App { get; private set; }

        /// <summary>How long one command may keep the app busy before the view is printed anyway.</summary>
        public TimeSpan Limit { get; set; } = TimeSpan.FromSeconds(120);

        readonly List<string> log = new List<string>();
        readonly Queue<string> answers = new Queue<string>();
        List<Page> shown = new List<Page>();
        readonly HashSet<NavigationPage> hooked = new HashSet<NavigationPage>();
        HashSet<Cell> appeared = new HashSet<Cell>();
        bool updating;
        readonly SynchronizationContext before = SynchronizationContext.Current;

        public Phone()
        {
            // The phone's locale: the app is written for Turkish phones.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("tr-TR");
            Loop = new MainLoop { Crashed = e => Log("[error] " + e), Turned = () => UpdatePages() };
            SynchronizationContext.SetSynchronizationContext(Loop);
            Device.PlatformServices = new PlatformServices(Loop, Log);
            // Animations tick on this phone's loop, not on one an earlier phone in the process made.
            Ticker.SetDefault(null);
            Device.SetIdiom(TargetIdiom.Phone);
            Device.Info = new PhoneInfo();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            // A phone starts with no popup open.
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync();
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, a) =>
            {
                var answer = NextAnswer();
                bool result = answer == null ? a.Accept != null : Same(answer, a.Accept);
                Log($"[alert] {a.Title}: {a.Message} [{a.Accept}/{a.Cancel}] -> {(result ? a.Accept : a.Cancel)}");
                Loop.Post(_ => a.SetResult(result), null);
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, a) =>
            {
                var result = NextAnswer() ?? a.Buttons.FirstOrDefault() ?? a.Cancel;
                Log($"[choose] {a.Title} [{string.Join("/", a.Buttons.Concat(new[] { a.Destruction, a.Cancel }).Where(b => b != null))}] -> {result}");
                Loop.Post(_ => a.Result.TrySetResult(result), null);
            });
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, a) =>
            {
                var answer = NextAnswer();
                var result = answer == null ? a.InitialValue : Same(answer, a.Cancel) ? null : answer;
                Log($"[prompt] {a.Title}: {a.Message} -> {result}");
                Loop.Post(_ => a.SetResult(result), null);
            });
        }

        /// <summary>Creates the app as the platform project's activity does, shows its page and starts it.</summary>
        public string Start(Func<Application> create)
        {
            App = create();
            Application.SetCurrentApplication(App);
            UpdatePages();
            App.SendStart();
            return Settle();
        }

        /// <summary>Prints a line before the next text view (toasts, printed files, alerts).</summary>
        public void Log(string line)
        {
            lock (log) log.Add(line);
        }

        /// <summary>Carries out one typed command, runs the app to rest and returns what the phone shows.</summary>
        public string Run(string command)
        {
            var parts = (command ?? "").Trim().Split(new[] { ' ' }, 2);
            var verb = parts[0].ToLowerInvariant();
            var rest = parts.Length > 1 ? parts[1].Trim() : "";
            var args = rest.Split(new[] { ' ' }, 2);
            var name = args[0];
            var value = args.Length > 1 ? args[1] : "";
            try
            {
                Do(verb, rest, name, value);
            }
            catch (Exception e)
            {
                Log((e is ArgumentException || e is FormatException ? "[?] " : "[error] ") + e.Message);
            }
            return Settle();
        }

        void Do(string verb, string rest, string name, string value)
        {
            switch (verb)
            {
                case "": case "show": break;
                case "answer": answers.Enqueue(rest); break;
                case "type": Type(name, value); break;
                case "tap": Tap(rest); break;
                case "toggle": Toggle(name); break;
                case "pick": Pick(name, value); break;
                case "date": Find<DatePicker>(name).Date = DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture); break;
                case "row": Row(name, int.Parse(value)); break;
                case "scan": Scan(rest); break;
                case "back": Back(); break;
                default: Log("[?] commands (NAME: an x:Name or a handle #N): show, type NAME TEXT, tap NAME|TEXT, toggle NAME, pick NAME ITEM, date NAME yyyy-MM-dd, row NAME N, answer TEXT, scan CODE, back, quit"); break;
            }
        }

        string Settle()
        {
            if (!Loop.RunToRest(Limit))
                Log("[busy] the app is still working");
            while (UpdatePages())
                Loop.RunToRest(Limit);
            var text = new StringBuilder();
            lock (log)
            {
                foreach (var line in log) text.AppendLine(line);
                log.Clear();
            }
            return text.Append(View()).ToString();
        }

        string NextAnswer() => answers.Count > 0 ? answers.Dequeue() : null;

        static bool Same(string a, string b) => b != null && string.Equals(a?.Trim(), b.Trim(), StringComparison.CurrentCultureIgnoreCase);

        // ---- pages

        /// <summary>The pages the renderers would have on screen: the main page (or top modal page) and the pages it shows.</summary>
        List<Page> VisiblePages()
        {
            var pages = new List<Page>();
            var main = App?.MainPage;
            if (main == null) return pages;
            var modal = main.Navigation.ModalStack;
            for (Page page = modal.Count > 0 ? modal[modal.Count - 1] : main; page != null; )
            {
                pages.Add(page);
                if (page is FlyoutPage flyout)
                {
                    if (flyout.Flyout != null) pages.Add(flyout.Flyout);
                    page = flyout.Detail;
                }
                else page = (page as IPageContainer<Page>)?.CurrentPage;
            }
            return pages;
        }

        /// <summary>Sends disappearing to the pages that left the screen and appearing to those that came; true if any did.</summary>
        bool UpdatePages()
        {
            if (updating) return false;
            updating = true;
            try
            {
                var now = VisiblePages();
                // As a renderer does, a push finishes only once the new page has appeared.
                foreach (var navigation in now.OfType<NavigationPage>().Where(hooked.Add))
                    ((INavigationPageController)navigation).PushRequested += (sender, e) => { if (Thread.CurrentThread == Loop.Thread) e.Task = Shown(); };
                var gone = shown.Where(p => !now.Contains(p)).Reverse().ToList();
                var come = now.Where(p => !shown.Contains(p)).ToList();
                shown = now;
                foreach (var page in gone) page.SendDisappearing();
                foreach (var page in come)
                {
                    page.IsPlatformEnabled = true;
                    page.SendAppearing();
                }
                bool changed = gone.Count + come.Count > 0;
                ShowCells(now.Where(p => !(p is IPageContainer<Page>) && !(p is FlyoutPage)).Concat(Popups()));
                if (now.Count > 0) Lay(now[0], changed);
                foreach (var popup in Popups()) Lay(popup, changed);
                return changed;
            }
            finally { updating = false; }
        }

        /// <summary>As the list renderers do, each row's cell appears when the phone shows it and disappears when it leaves.</summary>
        void ShowCells(IEnumerable<Page> pages)
        {
            var now = new HashSet<Cell>(pages.SelectMany(p => Elements(p)).OfType<ListView>()
                .SelectMany(list => Cells(list).Select(c => c.Item4).Where(c => c != null).Take(MaxRows)));
            var gone = appeared.Where(c => !now.Contains(c)).ToList();
            var come = now.Where(c => !appeared.Contains(c)).ToList();
            appeared = now;
            foreach (var cell in gone) Send(cell.SendDisappearing);
            foreach (var cell in come) Send(cell.SendAppearing);
        }

        void Send(Action send)
        {
            try { send(); }
            catch (Exception e) { Log("[error] " + e); }
        }

        /// <summary>The phone's screen, in device-independent units.</summary>
        public static readonly Rectangle Display = new Rectangle(Point.Zero, new PhoneInfo().ScaledScreenSize);

        /// <summary>As the renderers do: every element of a shown page has its renderer, and the page fills the screen.</summary>
        void Lay(Page page, bool changed)
        {
            try
            {
                foreach (var element in Descendants(page))
                {
                    if (element is VisualElement visual) visual.IsPlatformEnabled = true;
                    if (element is Picker picker)
                    {
                        picker.FocusChangeRequested -= OpenPicker;
                        picker.FocusChangeRequested += OpenPicker;
                    }
                    if (element is IFlyoutPageController flyout) flyout.FlyoutBounds = flyout.DetailBounds = Display;
                }
                if (page.Bounds != Display) page.Layout(Display);
                else if (changed) page.ForceLayout();
            }
            catch (Exception e) { Log("[error] layout: " + e.Message); }
        }

        static IEnumerable<Element> Descendants(Element element)
        {
            yield return element;
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                foreach (var descendant in Descendants(child)) yield return descendant;
        }

        async System.Threading.Tasks.Task<bool> Shown()
        {
            await System.Threading.Tasks.Task.Yield();
            UpdatePages();
            return true;
        }

        /// <summary>The pages from the main page (or top modal page) down to the one the user sees (the flyout while it is open).</summary>
        List<Page> ScreenPath()
        {
            var path = new List<Page>();
            var main = App?.MainPage;
            if (main == null) return path;
            var modal = main.Navigation.ModalStack;
            for (Page page = modal.Count > 0 ? modal[modal.Count - 1] : main; page != null; )
            {
                path.Add(page);
                page = page is FlyoutPage flyout ? (flyout.IsPresented ? flyout.Flyout : flyout.Detail) : (page as IPageContainer<Page>)?.CurrentPage;
            }
            return path;
        }

        Page CurrentPage() => ScreenPath().LastOrDefault();

        /// <summary>The open popups (Rg.Plugins.Popup), the top one last.</summary>
        static IReadOnlyList<Page> Popups() => Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack;

        /// <summary>What the user looks at: the top popup, or else the current page.</summary>
        Page Screen() => Popups().LastOrDefault() ?? CurrentPage();

        public void Dispose()
        {
            // What the app left queued on this phone's loop (Forms' pending relayout among it) is done before the
            // phone goes: Forms waits for that relayout before it queues another, on whichever phone comes next.
            Loop.RunToRest(TimeSpan.FromSeconds(1));
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
            if (SynchronizationContext.Current == Loop) SynchronizationContext.SetSynchronizationContext(before);
        }
    }
}
