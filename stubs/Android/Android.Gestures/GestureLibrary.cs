// Stand-in for Android.Gestures.GestureLibrary (Android host API)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Android.Gestures
{
    /// <summary>
    /// Named strokes from a raw resource, one per line: "name: x1,y1 -> x2,y2" (direction from
    /// the first to the second point; '#' starts a comment). A stroke scores 10 times the cosine
    /// of the angle between its direction and a named one (0 if opposite or at a right angle).
    /// </summary>
    public class GestureLibrary : Java.Lang.Object
    {
        private readonly Func<Stream> _open;
        private readonly List<(string Name, float Dx, float Dy)> _gestures = new List<(string, float, float)>();

        internal GestureLibrary(Func<Stream> open)
        {
            _open = open;
        }

        /// <summary>
        /// Reads the strokes; false if the resource cannot be read.
        /// </summary>
        public bool Load()
        {
            try
            {
                using (var reader = new StreamReader(_open()))
                {
                    _gestures.Clear();
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        line = line.Split('#')[0].Trim();
                        if (line.Length > 0)
                        {
                            var parts = line.Split(':');
                            var points = parts[1].Split(new[] { "->" }, StringSplitOptions.None).Select(p => p.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray()).ToArray();
                            _gestures.Add((parts[0].Trim(), points[1][0] - points[0][0], points[1][1] - points[0][1]));
                        }
                    }
                }
                return true;
            }
            catch (Exception e) when (e is IOException || e is Content.Res.Resources.NotFoundException || e is FormatException || e is IndexOutOfRangeException)
            {
                return false;
            }
        }

        /// <summary>
        /// The named gestures scored against the stroke, best first.
        /// </summary>
        public IList<Prediction> Recognize(Gesture gesture)
        {
            return _gestures
                .Select(g => new Prediction(g.Name, Math.Max(0, 10 * (g.Dx * gesture.Dx + g.Dy * gesture.Dy) / (Math.Sqrt(g.Dx * g.Dx + g.Dy * g.Dy) * Math.Max(gesture.Length, 1e-6)))))
                .OrderByDescending(p => p.Score)
                .ToList();
        }
    }
}
