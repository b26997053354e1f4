using System;
using System.Threading.Tasks;
using Weltador.Uma.UI.Observables;

namespace Weltador.Uma.UI.Forms
{
    /// <summary>
    /// Base of a form's data: loads from the screen's parameters, saves when the form's required
    /// fields are filled, deletes, and tells whether a delete is possible.
    /// </summary>
    public abstract class FormDataBase : ObservableBase, IDisposable
    {
        private bool _canDelete;

        protected FormDataBase(Form form)
        {
            Form = form;
        }

        /// <summary>
        /// Raised after a delete finished.
        /// </summary>
        public event EventHandler OnAfterDelete;

        public Form Form { get; private set; }

        /// <summary>
        /// Setting it (as loading does) always raises PropertyChanged, so the screen shows or
        /// hides its delete button even when the value stays.
        /// </summary>
        public bool CanDelete
        {
            get { return _canDelete; }
            protected set
            {
                _canDelete = value;
                OnPropertyChanged(nameof(CanDelete));
            }
        }

        /// <summary>
        /// Why the last save was refused; null after a save that went through.
        /// </summary>
        public string ValidationMessage { get; private set; }

        public abstract Task LoadAsync(object parameters);

        /// <summary>
        /// Saves unless a required field is empty; then nothing is written, ValidationMessage says
        /// why, and the result is false.
        /// </summary>
        public async Task<bool> SaveAsync()
        {
            ValidationMessage = Validate();
            if (ValidationMessage != null)
            {
                return false;
            }
            await OnSaveAsync();
            return true;
        }

        public async Task DeleteAsync()
        {
            await OnDeleteAsync();
            OnAfterDelete?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Null when the data may be saved, otherwise why not; by default the form's required check.
        /// </summary>
        protected virtual string Validate()
        {
            return Form.Validate();
        }

        protected abstract Task OnSaveAsync();

        protected abstract Task OnDeleteAsync();

        /// <summary>
        /// Drops the screen's handlers.
        /// </summary>
        public virtual void Dispose()
        {
            OnAfterDelete = null;
        }
    }
}
