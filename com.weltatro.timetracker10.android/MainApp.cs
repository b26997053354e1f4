/*
 * Sets up the application object. Platform services are initialized as soon as the managed peer is
 * constructed, and OnCreate builds the shared TimeTrackerApplication and makes it Resolver's
 * handler, which MainActivity later uses through Resolver.BuildUp.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.App;
using TimeTracker.Core;
using TimeTracker.Interfaces;
using Weltador.Uma.Framework;
using Android.Util;
using Weltador.Uma.Utility;

namespace com.weltatro.timetracker10.android
{
    // register the shared TimeTrackerApplication here.
    [Application(Theme = "@style/Theme.Weltador.NoActionBar")]
    public class MainApp : Application
    {
        /// <summary>
        /// The Android runtime uses this constructor to create the managed peer of the Java
        /// application object.
        /// </summary>
        public MainApp(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            PlatformServicesAndroid.Initialize();
        }

        private ITimeTrackerApp _app;
        public override void OnCreate()
        {
            base.OnCreate();
            _app = TimeTrackerApplication.Create(this);
            Resolver.Handler = _app;
        }
    }
}
