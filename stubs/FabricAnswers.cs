// Stand-in for Fabric Answers analytics: each logged event is printed as one line.
using System;
using System.Collections.Generic;

namespace Fabric.Answers
{
    public static class Answers
    {
        public static void LogCustom(string eventName, Dictionary<string, object> customAttributes)
        {
            // Here the event is only printed; Answers itself records it for analytics.
            Console.WriteLine("Answers: " + eventName + Describe(customAttributes));
        }

        public static void LogLevelEnd(string level, double? score, bool? success, Dictionary<string, object> customAttributes)
        {
            string line = "Answers: level end " + level;
            if (score.HasValue)
            {
                line += " score " + score.Value;
            }
            if (success.HasValue)
            {
                line += success.Value ? " succeeded" : " failed";
            }
            Console.WriteLine(line + Describe(customAttributes));
        }

        private static string Describe(Dictionary<string, object> attributes)
        {
            if (attributes == null || attributes.Count == 0)
            {
                return string.Empty;
            }
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, object> pair in attributes)
            {
                pairs.Add(pair.Key + " " + pair.Value);
            }
            return " {" + string.Join(", ", pairs) + "}";
        }
    }
}
