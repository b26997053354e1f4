/*
 * Builds the sign-in screen in code and passes each sign-in to the app object, read from
 * Resolver.Handler as an ISessionManager. Sign-in and try-me both run through SignIn, which clears
 * the message, disables the buttons while the call runs and then shows the returned reason. The
 * server field starts from the stored settings, while user name and password start empty. The
 * try-me button with its hint and the About link appear only when a subclass turns them on through
 * the overridable properties.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using System;
using System.Threading.Tasks;
using Weltador.Uma.UI.Controls;
using Weltador.Uma.UI.Services;
using Weltador.Uma.Utility;
using UmaStrings = Weltador.Uma.UI.Properties.Resources;

namespace Weltador.Uma.Framework.UI.Activities
{
    /// <summary>
    /// The sign-in screen: server, user name and password, sign-in, try-me (the server's demo
    /// account) when the app offers it, and a link to the app's About screen. A refused sign-in
    /// or a logout reason is shown above the fields.
    /// </summary>
    public class Login : UmaActivity
    {
        #region Fields

        /// <summary>
        /// Hidden while empty; ShowMessage always sets text and visibility together.
        /// </summary>
        private TextView _message;
        private EditText _server;
        private EditText _user;
        private EditText _password;
        private Button _signIn;
        /// <summary>
        /// Stays null unless TryMeModeAvailable, which is why SetEnabled checks it.
        /// </summary>
        private Button _tryMe;

        #endregion

        #region Overridable properties

        public override bool ShowNavigationMenu => false;

        /// <summary>
        /// Null leaves out the About button; a subclass returns the location of its own About
        /// screen.
        /// </summary>
        protected virtual NavigationLocation AboutNavigationLocation => null;

        protected virtual string AppName => null;

        protected virtual int? AppIcon => null;

        protected virtual Color? AppIconColorFilter => null;

        protected virtual bool TryMeModeAvailable => false;

        #endregion

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var layout = new LinearLayout(this) { Orientation = Orientation.Vertical };
            layout.AddView(AppBranding.CreateIcon(this, AppIcon, AppIconColorFilter));
            layout.AddView(new TextView(this) { Text = AppName });
            _message = new TextView(this) { Visibility = ViewStates.Gone };
            layout.AddView(_message);
            _server = new EditText(this) { Hint = SessionStrings.ServerUrl, Text = Resolver.Resolve<ISettings>().ServerUrl };
            _user = new EditText(this) { Hint = SessionStrings.UserName };
            _password = new EditText(this) { Hint = SessionStrings.Password, InputType = InputTypes.ClassText | InputTypes.TextVariationPassword };
            _signIn = new Button(this) { Text = SessionStrings.SignIn };
            // The fields are read when the button is clicked, so the call gets what the user typed
            // last.
            _signIn.Click += (sender, e) => SignIn(app => app.LoginAsync(_server.Text, _user.Text, _password.Text));
            layout.AddView(_server);
            layout.AddView(_user);
            layout.AddView(_password);
            layout.AddView(_signIn);
            if (TryMeModeAvailable)
            {
                _tryMe = new Button(this) { Text = SessionStrings.TryMe };
                // Try-me sends only the server URL; user name and password are not used.
                _tryMe.Click += (sender, e) => SignIn(app => app.TryMeAsync(_server.Text));
                layout.AddView(new TextView(this) { Text = SessionStrings.TryMeHint });
                layout.AddView(_tryMe);
            }
            if (AboutNavigationLocation != null)
            {
                var about = new Button(this) { Text = UmaStrings.About };
                about.Click += (sender, e) => Resolver.Resolve<INavigationService>().NavigateTo(AboutNavigationLocation);
                layout.AddView(about);
            }
            SetContentView(layout);
        }

        /// <summary>
        /// Shows the logout reason the screen was opened with, if any.
        /// </summary>
        public override void OnNavigateTo(object navParam)
        {
            // A null parameter or one of another type clears the message.
            ShowMessage((navParam as LoginNavParam)?.LogoutReason);
        }

        /// <summary>
        /// Runs a sign-in; the app moves on to its next screen when it succeeds, otherwise the
        /// reason is shown here.
        /// </summary>
        private async void SignIn(Func<ISessionManager, Task<string>> signIn)
        {
            ShowMessage(null);
            // Buttons stay disabled until the call returns, so a second tap cannot start another
            // sign-in meanwhile.
            SetEnabled(false);
            var reason = await signIn((ISessionManager)Resolver.Handler);
            SetEnabled(true);
            // A null reason means a session started; the message then stays hidden.
            ShowMessage(reason);
        }

        private void SetEnabled(bool enabled)
        {
            _signIn.Enabled = enabled;
            if (_tryMe != null)
            {
                _tryMe.Enabled = enabled;
            }
        }

        private void ShowMessage(string message)
        {
            _message.Text = message;
            _message.Visibility = string.IsNullOrEmpty(message) ? ViewStates.Gone : ViewStates.Visible;
        }
    }
}
