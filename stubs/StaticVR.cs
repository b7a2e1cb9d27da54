// Stand-in for the balance plates' input device: the plates are not rebuilt. Eight readings in kg
// come from the text file that the environment variable STATICVR_READINGS names (left plate
// front-left, front-right, rear-left, rear-right, then the right plate in the same order), read
// again whenever the file changes. No variable or no file means empty plates.
using System;
using System.Globalization;
using System.IO;

namespace SolviraDevelopment.PlatformPackage.StaticVR
{
    public static class StaticVR_Controller
    {
        /// <summary>
        /// The bool argument of each call changes nothing here.
        /// </summary>
        public static class Input
        {
            private static string readPath;
            private static DateTime readTime;
            private static float[] readings = new float[8];

            public static float GetTotalWeight(bool filtered)
            {
                float total = 0f;
                foreach (float reading in Readings())
                {
                    total += reading;
                }
                return total;
            }

            public static float GetLeftFrontLeftWeight(bool filtered) { return Readings()[0]; }
            public static float GetLeftFrontRightWeight(bool filtered) { return Readings()[1]; }
            public static float GetLeftRearLeftWeight(bool filtered) { return Readings()[2]; }
            public static float GetLeftRearRightWeight(bool filtered) { return Readings()[3]; }
            public static float GetRightFrontLeftWeight(bool filtered) { return Readings()[4]; }
            public static float GetRightFrontRightWeight(bool filtered) { return Readings()[5]; }
            public static float GetRightRearLeftWeight(bool filtered) { return Readings()[6]; }
            public static float GetRightRearRightWeight(bool filtered) { return Readings()[7]; }

            private static float[] Readings()
            {
                string path = Environment.GetEnvironmentVariable("STATICVR_READINGS");
                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                {
                    return new float[8];
                }
                DateTime time = File.GetLastWriteTimeUtc(path);
                if (path != readPath || time != readTime)
                {
                    // Numbers apart by spaces, commas, semicolons or lines; a missing one is 0.
                    float[] values = new float[8];
                    string[] words = File.ReadAllText(path).Split(new[] { ' ', '\t', '\r', '\n', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < words.Length && i < values.Length; i++)
                    {
                        float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]);
                    }
                    readings = values;
                    readPath = path;
                    readTime = time;
                }
                return readings;
            }
        }
    }
}
