using System.Threading.Tasks;
using Android.App;
using Android.Views;

namespace Weltador.Uma.UI.Dialogs
{
    /// <summary>
    /// A dialog shown by DialogService: the subclass builds the content; Close(result) or Cancel() ends it, and so does
    /// Back on a cancelable dialog (as a cancel).
    /// </summary>
    public abstract class DialogBase<TResult>
    {
        private TaskCompletionSource<TResult> _closed;

        /// <summary>
        /// True when the dialog ended without a result.
        /// </summary>
        public bool Cancelled { get; private set; }

        /// <summary>
        /// The platform dialog, while shown.
        /// </summary>
        protected Dialog Dialog { get; private set; }

        /// <summary>
        /// Shows the dialog over the activity; the task completes with the result when it closes.
        /// </summary>
        public Task<TResult> Show(Activity activity, bool cancelable)
        {
            _closed = new TaskCompletionSource<TResult>();
            Dialog = new Dialog(activity);
            Dialog.SetCancelable(cancelable);
            Dialog.CancelEvent += (sender, e) => Finish(default(TResult), true);
            Dialog.SetContentView(CreateContentView(activity));
            Dialog.Show();
            return _closed.Task;
        }

        public void Close(TResult result)
        {
            Dialog.Dismiss();
            Finish(result, false);
        }

        public void Cancel()
        {
            Dialog.Dismiss();
            Finish(default(TResult), true);
        }

        /// <summary>
        /// Builds the dialog's view; Dialog is already there (e.g. for its title).
        /// </summary>
        protected abstract View CreateContentView(Activity activity);

        private void Finish(TResult result, bool cancelled)
        {
            Cancelled = cancelled;
            _closed.TrySetResult(result);
        }
    }
}
