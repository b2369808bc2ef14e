// Stand-in for the phone's screen: starts the app on the phone (Phone.cs), prints the top page as
// numbered text and carries out the user's commands on it.
using System.Globalization;
using System.Text;
using Acr.UserDialogs;
using Selbetra;
using Selbetra.Platform;
using Selbetra.Session;
using Selbetra.Views.Common;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Maps;

namespace Host
{
    public class Screen
    {

        readonly TextWriter _output;
        readonly UiThread _ui;
        readonly Dialogs _dialogs = new Dialogs();
        readonly List<object> _targets = new List<object>();
        NavigationPage _navigation;
        Page _top;

        public Screen(TextWriter output)
        {
            _output = output;
            _ui = new UiThread(Report);
            Store = new Store(Report);
            _ui.Invoke(() =>
            {
                Device.PlatformServices = new PlatformServices(_ui);
                Device.Info = new PhoneInfo();
                DependencyService.Register<ISystemResourcesProvider, SystemResources>();
                DependencyService.RegisterSingleton<ILocalize>(new Localize());
                DependencyService.RegisterSingleton<ILocationServices>(new LocationServices());
                DependencyService.RegisterSingleton<IInAppProvider>(Store);
                DependencyService.RegisterSingleton<IFacebookSDK>(new FacebookSDK(Report));
                UserDialogs.Instance = _dialogs;
                MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) =>
                {
                    // As on Android, a page that is no longer on the screen's stack has no window
                    // left to show an alert in.
                    if (page != _navigation && !_navigation.Navigation.NavigationStack.Contains(page)) return;
                    Report($"alert: {alert.Title} | {alert.Message} [{alert.Accept ?? alert.Cancel}]");
                    // Every alert is answered at once with true, as if its accept button were
                    // tapped, whereas on a phone DisplayAlert's task waits for the user's choice.
                    alert.SetResult(true);
                });

                var app = new App();
                _navigation = (NavigationPage)app.MainPage;
                _navigation.IsPlatformEnabled = true;
                _navigation.PropertyChanged += (sender, args) =>
                {
                    if (args.PropertyName == NavigationPage.CurrentPageProperty.PropertyName)
                        ShowTop();
                };
                ShowTop();
                return true;
            });
            Settle();
        }

        public Store Store { get; }

        public TimeSpan Quiet { get; set; } = TimeSpan.FromMilliseconds(800);

        /// <summary>How many pages the navigation stack holds.</summary>
        public int Depth => _ui.Invoke(() => _navigation.Navigation.NavigationStack.Count);

        /// <summary>Carries out one command and returns what the phone showed meanwhile.</summary>
        public string Run(string command)
        {
            var parts = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return "";
            string result;
            if (parts[0] == "wait")
            {
                Thread.Sleep(TimeSpan.FromSeconds(double.Parse(parts[1], CultureInfo.InvariantCulture)));
                result = null;
            }
            else
            {
                result = _ui.Invoke(() => Do(parts));
            }
            if (result != null)
            {
                return result;
            }
            Settle();
            return _ui.Invoke(Render);
        }

        void Settle()
        {
            // The loading overlay covers the page while it loads, as a user would wait for it.
            _ui.WaitIdle(Quiet, TimeSpan.FromSeconds(30), () => _dialogs.Loading);
        }

        void Report(string line)
        {
            lock (_output) _output.WriteLine(line);
        }

        /// <summary>
        /// Sends the page lifecycle a platform renderer would: the old top page disappears, the new
        /// one becomes platform-enabled (its alerts reach the phone) and appears.
        /// </summary>
        void ShowTop()
        {
            var top = _navigation.CurrentPage;
            if (top == _top) return;
            (_top as IPageController)?.SendDisappearing();
            _top = top;
            top.IsPlatformEnabled = true;
            ((IPageController)top).SendAppearing();
        }

        string Do(string[] p)
        {
            switch (p[0])
            {
                case "show": return null;
                case "back":
                    // The page is popped straight off the stack without asking its
                    // OnBackButtonPressed, and nothing happens on the root page, where Android's
                    // back key would close the app.
                    if (_navigation.Navigation.NavigationStack.Count > 1) _navigation.PopAsync();
                    return null;
                case "tap": return Tap(Target(p));
                case "type":
                    var text = p.Length > 2 ? p[2] : "";
                    switch (Target(p))
                    {
                        // The whole text lands in one change followed at once by Completed,
                        // whereas a keyboard changes Text key by key and raises Completed only on
                        // its return key.
                        case Entry entry: entry.Text = text; entry.SendCompleted(); return null;
                        case Editor editor: editor.Text = text; editor.SendCompleted(); return null;
                    }
                    return "not an entry: " + p[1];
                case "pick":
                    if (Target(p) is Picker picker) { picker.SelectedIndex = int.Parse(p[2]); return null; }
                    return "not a picker: " + p[1];
                case "date":
                    if (Target(p) is DatePicker datePicker) { datePicker.Date = DateTime.ParseExact(p[2], "yyyy-MM-dd", CultureInfo.InvariantCulture); return null; }
                    return "not a date picker: " + p[1];
                case "time":
                    if (Target(p) is TimePicker timePicker) { timePicker.Time = TimeSpan.ParseExact(p[2], @"hh\:mm", CultureInfo.InvariantCulture); return null; }
                    return "not a time picker: " + p[1];
            }
            return "unknown command: " + p[0];
        }

        object Target(string[] p)
        {
            int n;
            return p.Length > 1 && int.TryParse(p[1], out n) && n >= 1 && n <= _targets.Count ? _targets[n - 1] : null;
        }

        string Tap(object target)
        {
            switch (target)
            {
                case Button button when button.IsEnabled:
                    ((IButtonController)button).SendClicked();
                    return null;
                case Tuple<ListView, int, Cell> row:
                    row.Item1.NotifyRowTapped(row.Item2, row.Item3);
                    return null;
                case Pin pin:
                    pin.SendMarkerClick();
                    return null;
                case View view:
                    var tappable = Tappable(view);
                    if (tappable == null) return "nothing to tap there";
                    // Every tap recognizer on the view fires regardless of NumberOfTapsRequired,
                    // so a double-tap recognizer fires on a single tap here, unlike Android.
                    foreach (var tap in tappable.GestureRecognizers.OfType<TapGestureRecognizer>())
                        tap.SendTapped(tappable);
                    return null;
            }
            return "nothing to tap there";
        }

        /// <summary>The view itself when it has a tap recognizer, else the first such view inside it.</summary>
        static View Tappable(Element element)
        {
            if (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                return view;
            return Children(element).Select(Tappable).FirstOrDefault(v => v != null);
        }

        static IEnumerable<Element> Children(Element element)
        {
            if (element is ListView || element is Map) return Enumerable.Empty<Element>();
            return ((IElementController)element).LogicalChildren;
        }

        string Render()
        {
            _targets.Clear();
            var text = new StringBuilder();
            text.AppendLine($"== {_top.GetType().Name} | title: {SelbetraSession.Instance.BarViewModel.Title}");
            Walk(_top, 1, text);
            if (_dialogs.Loading) text.AppendLine("(loading)");
            return text.ToString().TrimEnd();
        }

        void Walk(Element element, int depth, StringBuilder text)
        {
            if (element is VisualElement visual && !visual.IsVisible) return;
            var indent = new string(' ', depth * 2);
            void Line(object target, string description)
            {
                _targets.Add(target);
                text.AppendLine($"{indent}[{_targets.Count}] {description}");
            }

            var description = Describe(element);
            if (description != null) Line(element, description);

            if (element is ListView list)
            {
                var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                for (var i = 0; i < items.Count; i++)
                {
                    var cell = items[i];
                    Line(Tuple.Create(list, i, cell), "item: " + Summary(cell is ViewCell viewCell ? viewCell.View : cell));
                }
            }
            if (element is Map map)
            {
                foreach (var pin in map.Pins)
                    Line(pin, $"pin: {pin.Label} | {pin.Address} ({pin.Position.Latitude.ToString(CultureInfo.InvariantCulture)}, {pin.Position.Longitude.ToString(CultureInfo.InvariantCulture)})");
            }
            foreach (var child in Children(element))
                Walk(child, depth + 1, text);
        }

        static string Describe(Element element)
        {
            switch (element)
            {
                case Label label: return string.IsNullOrEmpty(label.Text) ? null : "label: " + label.Text;
                case Entry entry:
                    return string.IsNullOrEmpty(entry.Text) ? $"entry: ({entry.Placeholder})" : "entry: " + (entry.IsPassword ? new string('*', entry.Text.Length) : entry.Text);
                case Editor editor: return "editor: " + editor.Text;
                case Button button:
                    return ("button: " + button.Text + (button.Image != null ? $" [{button.Image.File}]" : "")).Replace("  ", " ") + (button.IsEnabled ? "" : " (disabled)");
                case Image image: return "image: " + Source(image.Source);
                case Picker picker: return $"picker: {picker.SelectedItem} (of {string.Join(", ", picker.Items)})";
                case DatePicker datePicker: return "date: " + datePicker.Date.ToString("yyyy-MM-dd");
                case TimePicker timePicker: return "time: " + timePicker.Time.ToString(@"hh\:mm");
                case WebView web: return "web: " + (web.Source as UrlWebViewSource)?.Url;
                case Map map:
                    var region = map.VisibleRegion;
                    return region == null ? "map" : string.Format(CultureInfo.InvariantCulture, "map: centre {0:0.####}, {1:0.####}", region.Center.Latitude, region.Center.Longitude);
                case View view when view.Parent is SelbetraRepeaterView: return "item: " + Summary(view);
                case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any(): return "tap: " + Summary(view);
            }
            return null;
        }

        static string Source(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file: return file.File;
                case UriImageSource uri: return uri.Uri?.ToString();
                default: return source?.ToString();
            }
        }

        /// <summary>The texts of the visible labels inside a view.</summary>
        static string Summary(Element element)
        {
            var texts = new List<string>();
            void Collect(Element e)
            {
                if (e is VisualElement v && !v.IsVisible) return;
                if (e is Label label && !string.IsNullOrEmpty(label.Text)) texts.Add(label.Text);
                foreach (var child in Children(e)) Collect(child);
            }
            Collect(element);
            return string.Join(" | ", texts);
        }
    }
}
