#pragma warning disable 1591

namespace com.weltatro.timetracker10.android
{
    /// <summary>
    /// The resource ids the app's code names that the generated designer files lack, and the
    /// Styleable fields whose values Resource.Styleable.designer.cs assigns.
    /// </summary>
    public partial class Resource
    {
        /// <summary>
        /// Layouts the screens set or inflate; each has a file Resources/layout/NAME.xml.
        /// </summary>
        public partial class Layout
        {

            // aapt resource value: 0x7F0A0076
            public const int AbsenceRequestFormActivity = 2131361910;

            // aapt resource value: 0x7F0A0077
            public const int ClockingsFormActivity = 2131361911;

            // aapt resource value: 0x7F0A0078
            public const int day_balances = 2131361912;

            // aapt resource value: 0x7F0A0079
            public const int DayDetailsActivity = 2131361913;

            // aapt resource value: 0x7F0A007A
            public const int DayDetailsLayout = 2131361914;

            // aapt resource value: 0x7F0A007B
            public const int Home = 2131361915;

            // aapt resource value: 0x7F0A007C
            public const int ProjectHoursFormActivity = 2131361916;

            // aapt resource value: 0x7F0A007D
            public const int TimeRegNotesFormLayout = 2131361917;

            // aapt resource value: 0x7F0A007E
            public const int TimeTrackerAndroidRightHeader = 2131361918;

            // aapt resource value: 0x7F0A007F
            public const int ViewAbsenceLimitsActivity = 2131361919;

            // aapt resource value: 0x7F0A0080
            public const int WageCodeHoursFormLayout = 2131361920;

            // aapt resource value: 0x7F0A0081
            public const int WorkOrderHoursFormActivity = 2131361921;
        }

        /// <summary>
        /// Gesture stroke files in Resources/raw/.
        /// </summary>
        public partial class Raw
        {

            // aapt resource value: 0x7F0B0001
            public const int gestures = 2131427329;

            // aapt resource value: 0x7F0B0002
            public const int Swipe = 2131427330;
        }

        /// <summary>
        /// View ids used in the layouts and looked up by the app and the framework.
        /// </summary>
        public partial class Id
        {

            // aapt resource value: 0x7F080000
            public const int CalendarEventDeleteButton = 2131230720;

            // aapt resource value: 0x7F080001
            public const int dayDetailsMasterLayout = 2131230721;

            // aapt resource value: 0x7F080002
            public const int Details = 2131230722;

            // aapt resource value: 0x7F080003
            public const int formLayout = 2131230723;

            // aapt resource value: 0x7F080004
            public const int llDelete = 2131230724;

            // aapt resource value: 0x7F080005
            public const int lvWorkOrderHoursList = 2131230725;

            // aapt resource value: 0x7F080006
            public const int main_layout = 2131230726;

            // aapt resource value: 0x7F080007
            public const int mainLayout = 2131230727;

            // aapt resource value: 0x7F080008
            public const int pager = 2131230728;

            // aapt resource value: 0x7F080009
            public const int pop_layout = 2131230729;

            // aapt resource value: 0x7F08000A
            public const int umaAppIconImageView = 2131230730;

            // aapt resource value: 0x7F08000B
            public const int umaAppNameTextView = 2131230731;

            // aapt resource value: 0x7F08000C
            public const int umaAppVersionTextView = 2131230732;

            private Id()
            {
            }
        }

        /// <summary>
        /// Icons; each has a placeholder Resources/drawable/NAME.xml.
        /// </summary>
        public partial class Drawable
        {

            // aapt resource value: 0x7F070000
            public const int contextmenu_icon = 2131165184;

            // aapt resource value: 0x7F070001
            public const int ic_add = 2131165185;

            // aapt resource value: 0x7F070002
            public const int ic_content_paste_white_48dp = 2131165186;

            // aapt resource value: 0x7F070003
            public const int ic_delete = 2131165187;

            // aapt resource value: 0x7F070004
            public const int ic_hotel_white_48dp = 2131165188;

            // aapt resource value: 0x7F070005
            public const int ic_motorcycle_white_48dp = 2131165189;

            // aapt resource value: 0x7F070006
            public const int ic_report_white_48dp = 2131165190;

            // aapt resource value: 0x7F070007
            public const int ic_rowing_white_48dp = 2131165191;

            // aapt resource value: 0x7F070008
            public const int ic_star_white_48dp = 2131165192;

            // aapt resource value: 0x7F070009
            public const int ic_view_headline_white_48dp = 2131165193;

            // aapt resource value: 0x7F07000A
            public const int icons8_plus_filled_50 = 2131165194;

            // aapt resource value: 0x7F07000B
            public const int TT_About = 2131165195;

            // aapt resource value: 0x7F07000C
            public const int TT_About_TimeTracker = 2131165196;

            // aapt resource value: 0x7F07000D
            public const int TT_AppIcon = 2131165197;

            // aapt resource value: 0x7F07000E
            public const int TT_Login_TimeTracker = 2131165198;

            // aapt resource value: 0x7F07000F
            public const int TT_Logout = 2131165199;

            // aapt resource value: 0x7F070010
            public const int uma_icon_update_lightgy = 2131165200;

            private Drawable()
            {
            }
        }

        /// <summary>
        /// Colours defined in Resources/values/colors.xml.
        /// </summary>
        public partial class Color
        {

            // aapt resource value: 0x7F050000
            public const int umaBarColor = 2131034112;

            // aapt resource value: 0x7F050001
            public const int umaCommonBlueColor = 2131034113;

            private Color()
            {
            }
        }

        /// <summary>
        /// Attribute arrays; Resource.Styleable.designer.cs assigns them in its static constructor.
        /// </summary>
        public partial class Styleable
        {
            public static int[] ActionBar;
            public static int[] ActionBarLayout;
            public static int[] ActionMenuItemView;
            public static int[] ActionMenuView;
            public static int[] ActionMode;
            public static int[] ActivityChooserView;
            public static int[] AlertDialog;
            public static int[] AppBarLayout;
            public static int[] AppBarLayoutStates;
            public static int[] AppBarLayout_Layout;
            public static int[] AppCompatImageView;
            public static int[] AppCompatSeekBar;
            public static int[] AppCompatTextHelper;
            public static int[] AppCompatTextView;
            public static int[] AppCompatTheme;
            public static int[] BottomNavigationView;
            public static int[] BottomSheetBehavior_Layout;
            public static int[] ButtonBarLayout;
            public static int[] CollapsingToolbarLayout;
            public static int[] CollapsingToolbarLayout_Layout;
            public static int[] ColorStateListItem;
            public static int[] CompoundButton;
            public static int[] CoordinatorLayout;
            public static int[] CoordinatorLayout_Layout;
            public static int[] DesignTheme;
            public static int[] DrawerArrowToggle;
            public static int[] FloatingActionButton;
            public static int[] FloatingActionButton_Behavior_Layout;
            public static int[] FloatSeekBar;
            public static int[] FontFamily;
            public static int[] FontFamilyFont;
            public static int[] ForegroundLinearLayout;
            public static int[] LinearLayoutCompat;
            public static int[] LinearLayoutCompat_Layout;
            public static int[] ListPopupWindow;
            public static int[] MenuGroup;
            public static int[] MenuItem;
            public static int[] MenuView;
            public static int[] NavigationView;
            public static int[] PopupWindow;
            public static int[] PopupWindowBackgroundState;
            public static int[] RecycleListView;
            public static int[] RecyclerView;
            public static int[] ScrimInsetsFrameLayout;
            public static int[] ScrollingViewBehavior_Layout;
            public static int[] SearchView;
            public static int[] SnackbarLayout;
            public static int[] Spinner;
            public static int[] SummaryPanel;
            public static int[] SwitchCompat;
            public static int[] TabItem;
            public static int[] TabLayout;
            public static int[] TextAppearance;
            public static int[] TextInputLayout;
            public static int[] Toolbar;
            public static int[] UmaThemeStyles;
            public static int[] View;
            public static int[] ViewBackgroundHelper;
            public static int[] ViewStubCompat;
        }
    }
}
#pragma warning restore 1591
