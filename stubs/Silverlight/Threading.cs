// Stand-in for Silverlight's UI thread, run by the host, and for the page's script.
using System.Collections.Generic;
using System.Threading;

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        readonly Queue<Action> work = new Queue<Action>();

        internal readonly List<DispatcherTimer> Timers = new List<DispatcherTimer>();

        public void BeginInvoke(Action action)
        {
            work.Enqueue(action);
        }

        // Runs the ticks that fall due and the queued work until the time is up, at least once.
        public void Run(TimeSpan time)
        {
            DateTime end = DateTime.UtcNow + time;
            while (true)
            {
                foreach (DispatcherTimer timer in Timers)
                {
                    if (timer.Due <= DateTime.UtcNow)
                    {
                        timer.Due += timer.Interval;
                        Application.Run(timer.RaiseTick);
                    }
                }
                while (work.Count > 0)
                {
                    Application.Run(work.Dequeue());
                }
                if (DateTime.UtcNow >= end) return;
                Thread.Sleep(10);
            }
        }
    }

    public class DispatcherTimer
    {
        internal DateTime Due;

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        public void Start()
        {
            Due = DateTime.UtcNow + Interval;
            Deployment.Current.Dispatcher.Timers.Add(this);
        }

        internal void RaiseTick()
        {
            Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlWindow
    {
        /// <summary>
        /// This stub only writes the script text to standard error and returns nothing;
        /// Silverlight's HtmlWindow.Eval runs the script in the page and returns its result.
        /// </summary>
        public void Eval(string code)
        {
            Console.Error.WriteLine(code);
        }
    }
}
