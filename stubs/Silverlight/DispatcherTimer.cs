// Stand-in for System.Windows.Threading.DispatcherTimer (Silverlight): raises Tick every Interval once started,
// on a thread-pool thread (there is no UI dispatcher here).
using System.Threading;

namespace System.Windows.Threading
{
    public class DispatcherTimer
    {
        private Timer timer;

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        public void Start()
        {
            timer = new Timer(state => Tick?.Invoke(this, EventArgs.Empty), null, Interval, Interval);
        }
    }
}
