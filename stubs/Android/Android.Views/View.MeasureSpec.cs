// Stand-in for Android.Views.View.MeasureSpec (Android host API)
namespace Android.Views
{
    public partial class View
    {
        /// <summary>
        /// A size and mode packed in an int (mode in the top two bits).
        /// </summary>
        public static class MeasureSpec
        {
            private const int ModeMask = 3 << 30;

            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & ~ModeMask) | ((int)mode & ModeMask);

            public static int GetSize(int measureSpec) => measureSpec & ~ModeMask;

            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & ModeMask);
        }
    }
}
