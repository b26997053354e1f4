// Stand-in for the Insights analytics service: nothing is sent anywhere; what it would report is only written to the trace.
using System;
using System.Diagnostics;

namespace Weltador.Uma.Utility
{
    /// <summary>
    /// The analytics service the logger manager reports to.
    /// </summary>
    public class Insights
    {
        public void Track(string eventName, string detail)
        {
            Trace.WriteLine($"Insights {eventName}: {detail}");
        }

        public void Report(Exception exception)
        {
            Trace.WriteLine($"Insights report: {exception}");
        }
    }
}
