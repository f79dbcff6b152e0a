// Stand-in for Firebase Analytics (Firebase.Analytics): each logged event prints one line.
using System;
using System.Globalization;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, string value) => Print(name, parameterName, value);
        public static void LogEvent(string name, string parameterName, long value) => Print(name, parameterName, value);

        /// <summary>
        /// The event is only printed here, whereas Firebase Analytics queues it and sends it to its
        /// backend.
        /// </summary>
        static void Print(string name, string parameterName, object value)
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "analytics: {0} {1} {2}", name, parameterName, value));
        }
    }
}
