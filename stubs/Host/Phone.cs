// Stands in for the phone: starts SeltaVik on the headless platform, sends the appearing events a
// phone sends, answers alerts by printing them, and shows the visible page as text. Commands are
// those a user gives by touch: tap, type, time, back, menu, offline/online, sleep/resume.
using SeltaVik.Modules;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Internals;
using CrossConnectivity = Plugin.Connectivity.CrossConnectivity;

namespace SeltaVik.Host
{
    public sealed class Phone : IDisposable
    {
        static readonly TimeSpan WorkLimit = TimeSpan.FromSeconds(30);

        readonly MainThread mainThread = new MainThread();
        readonly List<string> alerts = new List<string>();
        Page shownPage;

        public App App { get; private set; }

        public Phone(string apiUrl, int screenWidth)
        {
            App.API_URL = apiUrl;
            App.ScreenWidth = screenWidth;
            CrossConnectivity.Current.IsConnected = true;
            Device.PlatformServices = new PlatformServices(mainThread);
            Device.Info = new ScreenInfo(screenWidth);
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
            DependencyService.RegisterSingleton<IFirebase>(new Firebase());
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, OnAlert);
            mainThread.RunUntilIdle(WorkLimit);
            App = new App();
            // A page with its platform enabled shows alerts at once; Forms holds them back until then.
            App.DescendantAdded += (sender, e) => { if (e.Element is Page page) page.IsPlatformEnabled = true; };
            App.PropertyChanged += (sender, e) => { if (e.PropertyName == nameof(App.MainPage)) App.MainPage.IsPlatformEnabled = true; };
            App.MainPage.IsPlatformEnabled = true;
            App.SendStart();
            Settle();
        }

        /// <summary>
        /// The page on screen: the innermost current page of the tabs, menu and navigation.
        /// </summary>
        public Page VisiblePage => Innermost(App.MainPage);

        static Page Innermost(Page page)
        {
            switch (page)
            {
                case MasterDetailPage split: return Innermost(split.Detail);
                case NavigationPage navigation: return Innermost(navigation.CurrentPage);
                case TabbedPage tabs: return Innermost(tabs.CurrentPage);
                default: return page;
            }
        }

        void OnAlert(Page sender, AlertArguments args)
        {
            var buttons = string.Join(" ", new[] { args.Accept, args.Cancel }.Where(b => b != null).Select(b => $"<{b}>"));
            alerts.Add($"alert: {args.Title}: {args.Message} {buttons}");
            // Every alert is closed at once with a false result, as its cancel button would close
            // it, where a phone waits for the user to choose.
            args.SetResult(false);
        }

        /// <summary>
        /// Runs queued work until idle and sends appearing to each page that comes on screen, and
        /// disappearing to the one it replaces.
        /// </summary>
        void Settle()
        {
            mainThread.RunUntilIdle(WorkLimit);
            // Appearing and disappearing are sent only here, after queued work has run, so a page
            // that is replaced and brought back within one settle gets neither event, unlike a
            // phone, whose renderer sends them as each page shows or goes.
            while (VisiblePage != shownPage)
            {
                shownPage?.SendDisappearing();
                shownPage = VisiblePage;
                shownPage.SendAppearing();
                mainThread.RunUntilIdle(WorkLimit);
            }
        }

        /// <summary>
        /// Lets the app's own timed work run for a while, as a user waiting would.
        /// </summary>
        public void Wait(TimeSpan time)
        {
            mainThread.RunUntilIdle(time, untilLimit: true);
            Settle();
        }

        /// <summary>
        /// Runs one command and answers with the screen it leaves.
        /// </summary>
        public string Do(string command)
        {
            var parts = command.Trim().Split(new[] { ' ' }, 2);
            var argument = parts.Length > 1 ? parts[1].Trim() : "";
            mainThread.RunUntilIdle(WorkLimit);
            switch (parts[0])
            {
                case "tap": Tap(argument); break;
                case "type": Type(argument); break;
                case "time": SetTime(argument); break;
                // When no page handles the back press, nothing else happens and the app stays on
                // screen, unlike Android, which then closes the app.
                case "back": App.MainPage.SendBackButtonPressed(); break;
                // The menu opens only when the main page itself is the split view; on any other
                // main page the command does nothing.
                case "menu": if (App.MainPage is MasterDetailPage split) split.IsPresented = true; break;
                case "offline": CrossConnectivity.Current.IsConnected = false; break;
                case "online": CrossConnectivity.Current.IsConnected = true; break;
                case "sleep": App.SendSleep(); break;
                case "resume": App.SendResume(); break;
                default: alerts.Add("unknown command: " + command); break;
            }
            Settle();
            return Screen();
        }

        void Tap(string text)
        {
            var targets = Tappables().Where(t => t.Key == text).ToList();
            var words = text.Split(' ');
            if (targets.Count == 0 && words.Length > 1 && int.TryParse(words.Last(), out var n) && n > 0)
            {
                var name = string.Join(" ", words.Take(words.Length - 1));
                targets = Tappables().Where(t => t.Key == name).Skip(n - 1).ToList();
            }
            if (targets.Count == 0)
                alerts.Add("nothing to tap: " + text);
            else
                targets[0].Value();
        }

        /// <summary>
        /// Every element a user can tap, by its text, in screen order: tabs, menu items, toolbar
        /// items, then the page's buttons and list items.
        /// </summary>
        IEnumerable<KeyValuePair<string, Action>> Tappables()
        {
            if (Outer<TabbedPage>() is TabbedPage tabs)
                foreach (var tab in tabs.Children)
                    yield return Tappable(tab.Title, () => tabs.CurrentPage = tab);
            if (App.MainPage is MasterDetailPage split)
                foreach (var list in Views(split.Master).OfType<ListView>())
                    foreach (var item in Rows(list))
                        yield return item;
            foreach (var item in VisiblePage.ToolbarItems)
                yield return Tappable(item.Text, ((IMenuItemController)item).Activate);
            foreach (var view in Views(VisiblePage))
            {
                if (view is Button button)
                    yield return Tappable(button.Text, button.SendClicked);
                else if (view is ListView list)
                    foreach (var item in Rows(list))
                        yield return item;
            }
        }

        static KeyValuePair<string, Action> Tappable(string text, Action tap) => new KeyValuePair<string, Action>(text, tap);

        static IEnumerable<KeyValuePair<string, Action>> Rows(ListView list)
        {
            var index = 0;
            foreach (var item in list.ItemsSource ?? new object[0])
            {
                var row = index++;
                yield return Tappable(CellText(list, item).FirstOrDefault(), () => list.NotifyRowTapped(row, null));
            }
        }

        T Outer<T>() where T : Page
        {
            for (Element element = VisiblePage; element != null; element = element.Parent)
                if (element is T page) return page;
            return null;
        }

        void Type(string argument)
        {
            var entry = Views(VisiblePage).OfType<Entry>()
                .FirstOrDefault(e => argument == e.Placeholder || argument.StartsWith(e.Placeholder + " ", StringComparison.Ordinal));
            if (entry == null)
                alerts.Add("no entry for: " + argument);
            else
                entry.Text = argument.Substring(entry.Placeholder.Length).Trim();
        }

        void SetTime(string argument)
        {
            var parts = argument.Split(' ');
            var picker = Views(VisiblePage).OfType<TimePicker>().Skip(int.Parse(parts[0]) - 1).FirstOrDefault();
            if (picker == null)
                alerts.Add("no time picker " + parts[0]);
            else
                picker.Time = TimeSpan.ParseExact(parts[1], "h\\:mm", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The visible views under an element, in screen order.
        /// </summary>
        static IEnumerable<Element> Views(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            yield return element;
            if (element is ListView || element is Map)
                yield break;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var view in Views(child))
                    yield return view;
        }

        /// <summary>
        /// The visible page as text: title, tabs, menu, toolbar, then one line per view or row,
        /// with a row of a grid or a horizontal stack on one line.
        /// </summary>
        public string Screen()
        {
            var lines = new List<string>(alerts);
            alerts.Clear();
            lines.Add($"== {VisiblePage.Title} ==");
            if (Outer<TabbedPage>() is TabbedPage tabs)
                lines.Add("tabs: " + string.Join(" | ", tabs.Children.Select(t => t == tabs.CurrentPage ? $"[{t.Title}]" : t.Title)));
            if (App.MainPage is MasterDetailPage split)
                lines.Add("menu: " + string.Join(" | ", Views(split.Master).OfType<ListView>().SelectMany(l => Rows(l)).Select(r => r.Key)));
            if (VisiblePage.ToolbarItems.Count > 0)
                lines.Add("toolbar: " + string.Join(" ", VisiblePage.ToolbarItems.Select(t => $"<{t.Text}>")));
            foreach (var child in ((IElementController)VisiblePage).LogicalChildren)
                lines.AddRange(Lines(child));
            return string.Join(Environment.NewLine, lines);
        }

        static IEnumerable<string> Lines(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return new string[0];
            switch (element)
            {
                case LoadingBlocker _: return new[] { "(loading)" };
                case Label label: return string.IsNullOrEmpty(label.Text) ? new string[0] : new[] { label.Text };
                case Entry entry: return new[] { $"[{entry.Placeholder}: {(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}]" };
                case Button button: return new[] { $"<{button.Text}>" };
                case Switch toggle: return new[] { toggle.IsToggled ? "(on)" : "(off)" };
                case TimePicker picker: return new[] { $"time: {picker.Time:hh\\:mm}" };
                case Map map: return map.Pins.Select(p => $"pin: {p.Label}: {p.Address}");
                case ListView list: return list.ItemsSource?.Cast<object>().Select(item => "- " + string.Join("  ", CellText(list, item))) ?? new string[0];
            }
            var lines = ((IElementController)element).LogicalChildren.SelectMany(Lines);
            if (element is Grid grid && grid.ColumnDefinitions.Count > 1 || element is StackLayout stack && stack.Orientation == StackOrientation.Horizontal)
                return new[] { string.Join("  ", lines) }.Where(l => l.Length > 0);
            return lines;
        }

        static IEnumerable<string> CellText(ListView list, object item)
        {
            var template = list.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, list) : list.ItemTemplate;
            var cell = template?.CreateContent() as Cell;
            if (cell == null)
                return new[] { item.ToString() };
            cell.BindingContext = item;
            if (cell is TextCell text)
                return new[] { text.Text, text.Detail }.Where(t => !string.IsNullOrEmpty(t));
            return cell is ViewCell view ? Lines(view.View) : new string[0];
        }

        /// <summary>
        /// Closes the app as a phone does: the page goes and the app sleeps.
        /// </summary>
        public void Dispose()
        {
            shownPage?.SendDisappearing();
            // The app gets only sleep here; its process is not ended.
            App.SendSleep();
            mainThread.RunUntilIdle(WorkLimit);
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
        }
    }
}
