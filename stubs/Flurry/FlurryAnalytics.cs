// Stands in for the Flurry analytics SDK: an event is printed with its parameters, nothing is sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace KHD
{
    public class FlurryAnalytics
    {
        public static FlurryAnalytics Instance { get; } = new FlurryAnalytics();

        public void LogEventWithParameters(string eventName, Dictionary<string, string> parameters)
        {
            Debug.Log("Flurry " + eventName + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
