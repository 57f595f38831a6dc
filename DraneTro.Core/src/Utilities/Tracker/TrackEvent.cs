/*
 * Holds one tracked event and renders it as a log line with optional tag and property sections.
 */
using System;
using System.Collections.Generic;

namespace DraneTro.Core.Utilities.Tracker
{
    public class TrackEvent
    {
        public DateTime DT { get; set; } = DateTime.Now;
        public string Message { get; set; } = string.Empty;
        /// <summary>
        /// Null skips the property block, but an empty dictionary still prints a bare Properties
        /// header.
        /// </summary>
        public Dictionary<string, string>? Properties;
        public TrackEventPriority Priority { get; set; } = TrackEventPriority.None;
        public TrackEventStatus Status { get; set; } = TrackEventStatus.None;
        public TrackEventAction Action { get; set; } = TrackEventAction.None;
        /// <summary>
        /// Set at construction, so it names the thread that created the event, not the one that
        /// logs it.
        /// </summary>
        public int ThreadId { get; set; } = Environment.CurrentManagedThreadId;
        public bool IsMainThread { get; set; } = false;
        public override string ToString()
        {
            String str = $"[{DT:dd/MM/yyyy HH:mm:ss.fff}]";
            // Tags equal to None are left out entirely: with Action None, no bracket appears
            // before the message.
            if (Action != TrackEventAction.None)
                str += $" [{Action.ToString().ToUpper()}]";
            str += $" {Message}";
            if (Priority != TrackEventPriority.None)
                str += $" [{Priority.ToString().ToUpper()}]";
            if (Status!= TrackEventStatus.None)
                str += $" [{Status.ToString().ToUpper()}]";

            // IsMainThread is never derived here, so the caller must set it for the UI marker to
            // appear.
            str += $" [Thread {ThreadId}{(this.IsMainThread ? " UI" : "")}]";

            // Append Properties if they exist
            if (Properties != null)
            {
                str += "\n   Properties:";
                foreach (var kvp in Properties)
                {
                    str += $"\n      {kvp.Key}: {kvp.Value}";
                }
            }
            return str;
        }
    }
}
