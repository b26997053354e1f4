using Android.App;
using Android.Content;

namespace Weltador.Uma.UI.Controls
{
    /// <summary>
    /// The result an activity started by StartActivityForResultAsync finished with.
    /// </summary>
    public class ActivityResult
    {
        public ActivityResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            Data = data;
        }

        public Result ResultCode { get; }

        public Intent Data { get; }
    }
}
