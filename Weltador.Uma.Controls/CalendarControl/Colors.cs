/*
 * Defines the calendar control's palette as static read-only UmaColor values, each built from
 * components given with alpha first, followed by red, green and blue. The class also has helpers
 * that build opaque or partly transparent grays, replace a colour's alpha, and turn a colour into
 * a weighted grayscale. Several utility colours take their value from brand fields declared
 * earlier in the class. Static field initialisers run in the order they are written, so any field
 * that reads another must stay below it, or it would read the default value.
 */
using Weltador.Uma.Utility;

namespace Weltador.Uma.Controls.CalendarControl
{
    #region Standard Colors

    /// <summary>
    /// Weltador default color format.
    /// </summary>
    public static class Colors
    {
        /// <summary>
        /// Builds a fully opaque gray; for example Gray(127) gives (255, 127, 127, 127).
        /// </summary>
        private static UmaColor Gray(byte gray)
        {
            return new UmaColor(255, gray, gray, gray);
        }

        /// <summary>
        /// Same as the opaque version but keeps a caller-given alpha, which lets GrayScale carry
        /// the source colour's transparency over.
        /// </summary>
        private static UmaColor Gray(byte gray, byte alpha)
        {
            return new UmaColor(alpha, gray, gray, gray);
        }

        /// <summary>
        /// Keeps the red, green and blue components and replaces only alpha. For example,
        /// Transparent.WithOpacity(255) gives opaque black.
        /// </summary>
        public static UmaColor WithOpacity(this UmaColor color, byte opacity)
        {
            return new UmaColor(opacity, color.R, color.G, color.B);
        }

        /// <summary>
        /// Weighted luminance with the original alpha kept. For example, WeltadorBlue (0, 135, 193)
        /// gives 0 + 79.65 + 21.23 = 100.88, which the byte cast truncates to 100. The weights add
        /// up to 1.0, so the result never goes above 255.
        /// </summary>
        public static UmaColor GrayScale(this UmaColor color)
        {
            return Gray((byte)(color.R * 0.3 + color.G * 0.59 + color.B * 0.11), color.A);
        }

        #region Weltador Colors

        /// <summary>
        /// Every brand colour is fully opaque (alpha 255).
        /// </summary>
        public static readonly UmaColor WeltadorLightBlack = new UmaColor(255, 75, 74, 77);
        public static readonly UmaColor WeltadorLightWhite = new UmaColor(255, 226, 226, 226);
        public static readonly UmaColor WeltadorPink = new UmaColor(255, 194, 0, 105);
        public static readonly UmaColor WeltadorLightPink = new UmaColor(255, 210, 99, 147);
        public static readonly UmaColor WeltadorPurple = new UmaColor(255, 135, 62, 141);
        public static readonly UmaColor WeltadorLightPurple = new UmaColor(255, 168, 120, 174);
        public static readonly UmaColor WeltadorBlue = new UmaColor(255, 0, 135, 193);
        public static readonly UmaColor WeltadorLightBlue = new UmaColor(255, 31, 168, 210);
        public static readonly UmaColor WeltadorDarkBlue = new UmaColor(255, 0, 105, 150);
        public static readonly UmaColor WeltadorGreen = new UmaColor(255, 150, 192, 58);
        public static readonly UmaColor WeltadorLightGreen = new UmaColor(255, 186, 211, 123);
        public static readonly UmaColor WeltadorDarkGreen = new UmaColor(255, 54, 155, 48);
        public static readonly UmaColor WeltadorRed = new UmaColor(255, 229, 53, 39);
        public static readonly UmaColor WeltadorOrange = new UmaColor(255, 247, 172, 0);
        public static readonly UmaColor WeltadorDarkOrange = new UmaColor(255, 236, 103, 6);
		public static readonly UmaColor WeltadorWarnOrange = new UmaColor(255, 255, 153, 0);
        public static readonly UmaColor WeltadorYellow = new UmaColor(255, 211, 193, 22);
        /// <summary>
        /// Has the same components as PendingColor, and IndicatorGray below reuses it.
        /// </summary>
        public static readonly UmaColor DarkGray = new UmaColor(255, 200, 200, 200);

        /// <summary>
        /// Status colours, one per booking or request state.
        /// </summary>
        public static readonly UmaColor ConfirmedColor = new UmaColor(255, 255, 255, 45);
        public static readonly UmaColor ApprovedColor = new UmaColor(255, 135, 65, 205);
        public static readonly UmaColor PendingColor = new UmaColor(255, 200, 200, 200);
        public static readonly UmaColor SuspendedColor = new UmaColor(255, 194, 214, 152);
        public static readonly UmaColor SubmittedColor = new UmaColor(255, 85, 140, 215);
        public static readonly UmaColor RegisteredColor = new UmaColor(255, 255, 25, 100);
        public static readonly UmaColor RejectedColor = new UmaColor(255, 255, 153, 255);
        public static readonly UmaColor CancelledColor = new UmaColor(255, 245, 180, 1);

        #endregion Weltador Colors

        #region Utility Colors

        /// <summary>
        /// Mid gray at full opacity.
        /// </summary>
        public static readonly UmaColor FormBackground = Gray(127);
        /// <summary>
        /// These aliases take the brand values when the type is initialised, so they rely on those
        /// fields being declared above them.
        /// </summary>
        public static readonly UmaColor IndicatorRed = WeltadorRed;
        public static readonly UmaColor IndicatorOrange = WeltadorOrange;
        public static readonly UmaColor IndicatorGreen = WeltadorGreen;
        public static readonly UmaColor IndicatorGray = DarkGray;
        public static readonly UmaColor Transparent = new UmaColor(0, 0, 0, 0);
        public static readonly UmaColor BorderColor = WeltadorLightPurple;
        public static readonly UmaColor ErrorColor = WeltadorRed;
        /// <summary>
        /// Depends on WeltadorLightGreen already being initialised above. Gives the light green at
        /// an alpha of 120.
        /// </summary>
        public static readonly UmaColor SelectionBackgroundColor = WeltadorLightGreen.WithOpacity(120);

        /// <summary>
        /// Near white with a slight blue tint; LightGrayBackgroundColor below reuses it.
        /// </summary>
        public static readonly UmaColor CurrentWeekBackgroundColor = new UmaColor(255, 239, 239, 244);
        /// <summary>
        /// Gray(255) gives opaque white.
        /// </summary>
        public static readonly UmaColor DaysBackgroundColor = Gray(255);
        public static readonly UmaColor TodaysIndicatorColor = Gray(80);

        /// <summary>
        /// Text grays run from black (0) for working days, through 120 for days of other months, to
        /// the lightest at 160 for non-working days.
        /// </summary>
        public static readonly UmaColor OtherMonthDayTextColor = Gray(120);
        public static readonly UmaColor WorkingDayTextColor = Gray(0);
        public static readonly UmaColor NonWorkingDayTextColor = Gray(160);

        public static readonly UmaColor LightGrayBackgroundColor = CurrentWeekBackgroundColor;
        public static readonly UmaColor DarkGrayBackgroundColor = new UmaColor(255, 200, 199, 204);

        #endregion Utility Colors
    }

    #endregion Standard Colors
}
