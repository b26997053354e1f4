/*
 * Collects a new password twice and hands it to the session manager, which answers with a refusal
 * reason or null for success. The dialog ends with Changed true only after an accepted change, and
 * with false on Cancel. A mismatch or a refusal shows its reason under the fields and keeps the
 * dialog open for another try.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using Weltador.Uma.UI.Dialogs;
using Weltador.Uma.UI.Services;
using UmaStrings = Weltador.Uma.UI.Properties.Resources;

namespace Weltador.Uma.Framework.UI.Dialogs
{
    /// <summary>
    /// Asks for a new password (twice) when the server wants one while signing in, and sets it
    /// through the app; it stays open while the server refuses it.
    /// </summary>
    public class ChangePasswordDialog : DialogBase<ChangePasswordDialogResult>
    {
        private readonly ISessionManager _owner;
        private TextView _error;

        private ChangePasswordDialog(ISessionManager owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Shows the dialog over the current activity; completes when it closes.
        /// </summary>
        public static Task<ChangePasswordDialogResult> Show(ISessionManager owner)
        {
            // The dialog is shown over whichever activity is current when this is called; the
            // owner is kept so the OK button can call back into it.
            var activity = Resolver.Resolve<IActivityService>().CurrentActivity;
            return new ChangePasswordDialog(owner).Show(activity, false);
        }

        protected override View CreateContentView(Activity activity)
        {
            var layout = new LinearLayout(activity) { Orientation = Orientation.Vertical };
            var newPassword = new EditText(activity) { Hint = SessionStrings.NewPassword, InputType = InputTypes.ClassText | InputTypes.TextVariationPassword };
            var repeated = new EditText(activity) { Hint = SessionStrings.RepeatPassword, InputType = InputTypes.ClassText | InputTypes.TextVariationPassword };
            // Kept in a field and hidden until the first failure; each later failure overwrites
            // its text.
            _error = new TextView(activity) { Visibility = ViewStates.Gone };
            var ok = new Button(activity) { Text = SessionStrings.Ok };
            ok.Click += async (sender, e) =>
            {
                // Disabled across the await so a second tap cannot start a second change while the
                // first is pending.
                ok.Enabled = false;
                // Matching entries go to the server, while differing ones never do and get the
                // local message instead, so a null reason means only an accepted change.
                var reason = newPassword.Text == repeated.Text ? await _owner.ChangePasswordAsync(newPassword.Text) : SessionStrings.PasswordsDiffer;
                ok.Enabled = true;
                if (reason == null)
                {
                    Close(new ChangePasswordDialogResult(true));
                }
                else
                {
                    _error.Text = reason;
                    _error.Visibility = ViewStates.Visible;
                }
            };
            var cancel = new Button(activity) { Text = UmaStrings.Cancel };
            cancel.Click += (sender, e) => Close(new ChangePasswordDialogResult(false));
            layout.AddView(new TextView(activity) { Text = SessionStrings.ChangePassword });
            layout.AddView(new TextView(activity) { Text = _owner.PasswordChangeMessage });
            layout.AddView(newPassword);
            layout.AddView(repeated);
            layout.AddView(_error);
            layout.AddView(ok);
            layout.AddView(cancel);
            return layout;
        }
    }
}
