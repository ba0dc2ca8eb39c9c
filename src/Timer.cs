/*
 * Each tick of a System.Timers.Timer is passed to Document.Received as an elapsed event message
 * for this element, and DoEvent raises Elapsed when it gets that event name.
 */
using System;
using System.Timers;

namespace Scot {
    public class Timer : Element {
        public EventHandler Elapsed;
        private System.Timers.Timer SystemTimer;

        public Timer()
            : base() {
            SystemTimer = new System.Timers.Timer();
            SystemTimer.Elapsed += new ElapsedEventHandler(SystemTimer_Elapsed);
        }

        /// <summary>
        /// Runs on a thread-pool thread, not the caller's; the message is the handler's Event
        /// prefix, EventId and ".elapsed:".
        /// </summary>
        private void SystemTimer_Elapsed(object sender, ElapsedEventArgs e) {
            Document.Received(ScriptHandler.Event + ScriptHandler.EventId + ".elapsed:");
        }

        public bool Enabled {
            get {
                return SystemTimer.Enabled;
            }
            // Start and Stop also set Enabled, so they repeat the assignment above.
            set {
                SystemTimer.Enabled = value;
                if (value) 
                    SystemTimer.Start();
                 else 
                    SystemTimer.Stop();
            }
        }

        public TimeSpan Interval {
            get {
                return TimeSpan.FromMilliseconds(SystemTimer.Interval);
            }
            set {
                // System.Timers.Timer throws on an interval of zero or less.
                SystemTimer.Interval = value.TotalMilliseconds;
            }
        }

        public override void DoEvent(string eventName, string param) {
            Debug.Emit("Timer");
            if (string.Compare(eventName, "elapsed") == 0 && Elapsed != null) 
                Elapsed(this, EventArgs.Empty);
        }

        public override void UpdateRemoteEvents() {
            Document.NewEventElement(this);
        }
    }
} // END namespace Scot
