// Stand-in for Android.Gestures.Prediction (Android host API)
namespace Android.Gestures
{
    /// <summary>
    /// A named gesture and how well a stroke matched it.
    /// </summary>
    public class Prediction : Java.Lang.Object
    {
        public Prediction(string label, double predictionScore)
        {
            Name = label;
            Score = predictionScore;
        }

        public string Name { get; }

        public double Score { get; }
    }
}
