// Stand-in for the phone: what a Xamarin.Forms platform (Android here) and the phone's own services
// give the shared app. One UI thread with a SynchronizationContext, timers, named sizes, the device
// info and system resources; then the services the app asks DependencyService for.
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Acr.UserDialogs;
using Selbetra;
using Selbetra.Platform;
using Selbetra.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    /// <summary>The UI thread: runs posted work in order, one item at a time.</summary>
    public sealed class UiThread : SynchronizationContext
    {
        readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        readonly Thread _thread;
        int _busy;
        int _requests;

        public UiThread(Action<string> report)
        {
            _thread = new Thread(() =>
            {
                SetSynchronizationContext(this);
                foreach (var work in _queue.GetConsumingEnumerable())
                {
                    Interlocked.Exchange(ref _busy, 1);
                    try { work(); }
                    catch (Exception e) { report("error: " + e.GetBaseException().Message); }
                    finally { Interlocked.Exchange(ref _busy, 0); }
                }
            }) { IsBackground = true, Name = "UI" };
            _thread.Start();

            // Requests in flight count as work, so the screen waits for their answers.
            ActivitySource.AddActivityListener(new ActivityListener
            {
                ShouldListenTo = source => source.Name == "System.Net.Http",
                Sample = (ref ActivityCreationOptions<ActivityContext> options) => ActivitySamplingResult.AllData,
                ActivityStarted = activity => Interlocked.Increment(ref _requests),
                ActivityStopped = activity => Interlocked.Decrement(ref _requests),
            });
        }

        public bool IsCurrent => Thread.CurrentThread == _thread;

        public bool Idle => _queue.Count == 0 && Volatile.Read(ref _busy) == 0 && Volatile.Read(ref _requests) == 0;

        public override void Post(SendOrPostCallback d, object state) => _queue.Add(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => Invoke(() => { d(state); return true; });

        public override SynchronizationContext CreateCopy() => this;

        public T Invoke<T>(Func<T> work)
        {
            if (IsCurrent)
            {
                return work();
            }
            var done = new TaskCompletionSource<T>();
            _queue.Add(() =>
            {
                try { done.SetResult(work()); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task.GetAwaiter().GetResult();
        }

        /// <summary>Waits until no work, request or shown busy state has been seen for the quiet time.</summary>
        public void WaitIdle(TimeSpan quiet, TimeSpan limit, Func<bool> busy)
        {
            var watch = Stopwatch.StartNew();
            var idleSince = TimeSpan.Zero;
            var wasIdle = false;
            while (watch.Elapsed < limit)
            {
                if (Idle && !busy())
                {
                    if (!wasIdle) { idleSince = watch.Elapsed; wasIdle = true; }
                    if (watch.Elapsed - idleSince >= quiet) return;
                }
                else
                {
                    wasIdle = false;
                }
                Thread.Sleep(20);
            }
        }
    }

    /// <summary>The platform part of Xamarin.Forms: Android, on the host's UI thread.</summary>
    class PlatformServices : IPlatformServices
    {
        readonly UiThread _ui;

        public PlatformServices(UiThread ui) { _ui = ui; }

        public bool IsInvokeRequired => !_ui.IsCurrent;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// The theme is always Dark here, whereas the Xamarin.Forms Android platform reports the
        /// light or dark mode the phone is set to.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Dark;

        public void BeginInvokeOnMainThread(Action action) => _ui.Post(_ => action(), null);

        public Ticker CreateTicker() => new InstantTicker(_ui);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: case NamedSize.Caption: return 12;
                case NamedSize.Medium: case NamedSize.Body: return 16;
                case NamedSize.Large: case NamedSize.Header: return 20;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 18;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri, cancellationToken);

        public IIsolatedStorageFile GetUserStoreForApplication() => new AppStorage();

        /// <summary>
        /// A link is only printed to standard output, whereas on Android the platform starts a view
        /// intent so another app opens it.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine("open: " + uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => _ui.Post(__ =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    timer.Dispose();
            }, null), null, interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication() { }

        /// <summary>
        /// Every view measures 100 by 40 whatever its content and constraints, whereas an Android
        /// renderer measures the native control it wraps.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 40));
    }

    /// <summary>The app's private storage (the image cache keeps its files there).</summary>
    class AppStorage : IIsolatedStorageFile
    {
        /// <summary>
        /// Files live in one folder under the system temp path and stay there between runs, whereas
        /// the Android platform keeps them in the app's isolated storage.
        /// </summary>
        static readonly string Root = Path.Combine(Path.GetTempPath(), "selbetra-phone-storage");

        static string Full(string path) => Path.Combine(Root, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Full(path)));
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }

    /// <summary>No frames are drawn, so every animation jumps to its end on the UI thread.</summary>
    class InstantTicker : Ticker
    {
        readonly UiThread _ui;

        public InstantTicker(UiThread ui) { _ui = ui; }

        protected override void EnableTimer() => _ui.Post(_ => SendFinish(), null);

        protected override void DisableTimer() { }
    }

    class PhoneInfo : DeviceInfo
    {
        /// <summary>
        /// The screen is fixed at 1080 by 1920 pixels scaled by 3 whatever the machine's display,
        /// whereas a real DeviceInfo reads the phone's own display.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);

        public override Size ScaledScreenSize => new Size(360, 640);

        public override double ScalingFactor => 3;
    }

    class SystemResources : ISystemResourcesProvider
    {
        /// <summary>
        /// The dictionary is empty, so the Device.Styles keys that the Android platform fills with
        /// its system text styles resolve to nothing here.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>The phone's language: LANG (for example pt_PT.UTF-8), read as a phone sends it.</summary>
    class Localize : ILocalize
    {
        public CultureInfo GetCurrentCultureInfo()
        {
            var lang = (Environment.GetEnvironmentVariable("LANG") ?? "").Split('.')[0];
            try
            {
                var culture = new App.PlatformCulture(lang);
                return new CultureInfo(culture.LocaleCode.Length > 0 ? culture.LanguageCode + "-" + culture.LocaleCode : culture.LanguageCode);
            }
            catch (ArgumentException)
            {
                return new CultureInfo("en");
            }
        }

        public void SetLocale(CultureInfo ci)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = ci;
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = ci;
        }
    }

    /// <summary>The GPS: the position in SELBETRA_LOCATION ("lat,lon"); none when it is unset.</summary>
    class LocationServices : ILocationServices
    {
        public void Init(object context) { }

        public bool LocationServicesAvailable() => CurrentUserLocation() != null;

        public void StartUpdatingLocation() { }

        public void StopUpdatingLocation() { }

        public ILocation CurrentUserLocation()
        {
            var parts = (Environment.GetEnvironmentVariable("SELBETRA_LOCATION") ?? "").Split(',');
            if (parts.Length != 2)
            {
                return null;
            }
            return new Location(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// The app store. Every purchase answers unpaid; only a test's own call (Paid) makes it paid, and
    /// then the wallet is charged before the store reports the transaction.
    /// </summary>
    public class Store : IInAppProvider
    {
        static readonly Dictionary<string, string> Catalogue = new Dictionary<string, string>
        {
            ["com.drariria.selbetra.001c"] = "1 candle",
            ["com.drariria.selbetra.05c"] = "5 candles",
            ["com.drariria.selbetra.10c"] = "10 candles",
            ["com.drariria.selbetra.20c"] = "20 candles",
            ["com.drariria.selbetra.50c"] = "50 candles",
        };

        readonly Action<string> _report;

        public Store(Action<string> report) { _report = report; }

        public bool Paid { get; set; }

        public void LoadProductsWithIdentifiers(List<string> productIds)
        {
            var products = productIds.Where(Catalogue.ContainsKey)
                .ToDictionary(id => id, id => new ProductWrapper { ProductId = id, Title = Catalogue[id] });
            MessagingCenter.Send<IInAppProvider, IDictionary<string, ProductWrapper>>(this, PlatformConstants.DidReceiveProductsNotification, products);
        }

        public async void PurchaseProduct(ProductWrapper wrapper, int quantity)
        {
            _report("store: " + wrapper.Title + (Paid ? " paid" : " not paid"));
            if (Paid)
            {
                await SelbetraClient.ChargeWallet(wrapper.ProductId);
            }
            MessagingCenter.Send<IInAppProvider, bool>(this, PlatformConstants.DidFinishTransactionNotification, Paid);
        }
    }

    /// <summary>Prints what the phone would post.</summary>
    class FacebookSDK : IFacebookSDK
    {
        readonly Action<string> _report;

        public FacebookSDK(Action<string> report) { _report = report; }

        public void Share(string statusText, string link, string image, string captionName, string captionDescription, Page fromPage)
        {
            _report($"facebook share: text={statusText} | link={link} | image={image} | caption={captionName} | description={captionDescription}");
        }
    }

    /// <summary>The loading indicator, shown on the screen while it is up.</summary>
    class Dialogs : IUserDialogs
    {
        public bool Loading { get; private set; }

        public void ShowLoading(string title = null) => Loading = true;

        public void HideLoading() => Loading = false;
    }
}
