// Stand-in for the phone's Xamarin.Forms platform: a main-thread queue with its
// SynchronizationContext, and the platform services Forms asks for. There is no renderer: sizes
// are zero and nothing is drawn; the Phone class shows the screen as text instead.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SeltaVik.Host
{
    /// <summary>
    /// The main thread's queue. Async void handlers count as running work until they end, so
    /// RunUntilIdle waits for them.
    /// </summary>
    public class MainThread : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        int running;

        public Thread Thread { get; private set; }

        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => d(state);

        public override void OperationStarted() => Interlocked.Increment(ref running);

        public override void OperationCompleted() => Interlocked.Decrement(ref running);

        /// <summary>
        /// Runs the queued work on the calling thread until nothing is queued or running, or until
        /// the time is up; then work that is only due later is left for the next call.
        /// </summary>
        public void RunUntilIdle(TimeSpan limit, bool untilLimit = false)
        {
            Thread = Thread.CurrentThread;
            SetSynchronizationContext(this);
            var end = DateTime.UtcNow + limit;
            while (DateTime.UtcNow < end)
            {
                if (queue.TryTake(out var action, 50))
                    action();
                else if (!untilLimit && Volatile.Read(ref running) == 0 && queue.Count == 0)
                    break;
            }
        }
    }

    public class PlatformServices : IPlatformServices
    {
        class NoTicker : Ticker
        {
            protected override void EnableTimer() { }
            protected override void DisableTimer() { }
        }

        readonly MainThread mainThread;

        public PlatformServices(MainThread mainThread) => this.mainThread = mainThread;

        public bool IsInvokeRequired => Thread.CurrentThread != mainThread.Thread;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => mainThread.Post(_ => action(), null);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Task.Delay(interval).ContinueWith(_ => BeginInvokeOnMainThread(() =>
            {
                if (callback()) StartTimer(interval, callback);
            }));
        }

        public Ticker CreateTicker() => new NoTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "");
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Large: return 22;
                default: return 18;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException("The host loads no images.");

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("The host has no storage.");

        public void OpenUriAction(Uri uri) => Console.WriteLine("open: " + uri);

        public void QuitApplication() { }
    }

    /// <summary>
    /// The screen: a width above 768 is a tablet held in landscape, anything else a phone held
    /// upright.
    /// </summary>
    public class ScreenInfo : DeviceInfo
    {
        readonly Size size;

        public ScreenInfo(int width)
        {
            var tablet = width > 768;
            size = new Size(width, tablet ? width * 3 / 4 : width * 16 / 9);
            CurrentOrientation = tablet ? DeviceOrientation.Landscape : DeviceOrientation.Portrait;
            Device.SetIdiom(tablet ? TargetIdiom.Tablet : TargetIdiom.Phone);
        }

        public override Size PixelScreenSize => size;
        public override Size ScaledScreenSize => size;
        public override double ScalingFactor => 1;
    }

    public class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
