// Stand-in for Silverlight's runtime (the browser plug-in): values only, draws nothing.
using System.Collections.Generic;
using System.Windows.Threading;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
            // Each plug-in instance runs its own UI thread.
            Deployment.Current = new Deployment();
        }

        public static Application Current { get; private set; }

        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        public UIElement RootVisual { get; set; }

        public event EventHandler<StartupEventArgs> Startup;

        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        // The host's part: the page hands its initParams over, then the visual tree is loaded.
        public void Start(IDictionary<string, string> initParams)
        {
            Run(() => Startup?.Invoke(this, new StartupEventArgs { InitParams = initParams }));
            RootVisual?.RaiseLoaded();
        }

        public void Stop()
        {
            Exit?.Invoke(this, EventArgs.Empty);
        }

        // An exception goes to UnhandledException and, unless handled, is thrown on.
        internal static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                var e = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
                Current.UnhandledException?.Invoke(Current, e);
                if (!e.Handled) throw;
            }
        }
    }

    public class StartupEventArgs : EventArgs
    {
        public IDictionary<string, string> InitParams { get; internal set; }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; internal set; }

        public bool Handled { get; set; }
    }

    public class ResourceDictionary
    {
        readonly Dictionary<object, object> items = new Dictionary<object, object>();

        public object this[object key] => items.TryGetValue(key, out object value) ? value : null;

        public void Add(object key, object value)
        {
            items.Add(key, value);
        }
    }

    public class Deployment
    {
        public static Deployment Current { get; internal set; }

        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    /// <summary>
    /// Carries no OriginalSource here, unlike Silverlight's RoutedEventArgs.
    /// </summary>
    public class RoutedEventArgs : EventArgs
    {
    }

    public class UIElement
    {
        /// <summary>
        /// Width, Height and Opacity all sit on UIElement in this stub; in Silverlight, Width and
        /// Height belong to FrameworkElement, with the same NaN default.
        /// </summary>
        public double Width { get; set; } = double.NaN;

        public double Height { get; set; } = double.NaN;

        public double Opacity { get; set; } = 1;

        public Media.Transform RenderTransform { get; set; }

        internal virtual IEnumerable<UIElement> Items => new UIElement[0];

        public event RoutedEventHandler Loaded;

        // The element is loaded before what it holds, each on its own.
        internal void RaiseLoaded()
        {
            Application.Run(() => Loaded?.Invoke(this, new RoutedEventArgs()));
            foreach (UIElement item in Items)
            {
                item?.RaiseLoaded();
            }
        }
    }

    public struct GridLength
    {
        public GridLength(double value)
        {
            Value = value;
        }

        public double Value { get; }
    }

    public class PropertyPath
    {
        public PropertyPath(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }
}

namespace System.Windows.Ink
{
    class Stroke
    {
    }
}
