using System;
using System.Threading.Tasks;
using TimeTracker.Core.Data;
using TimeTracker.Data;
using TimeTracker.Localisation;
using Weltador.Uma.UI.Forms;

namespace TimeTracker.Core.Forms
{
    /// <summary>
    /// Base of the app's form data over one row type: with a null row the form adds a row for its
    /// day, with a row it edits that row. A save or a delete goes to the day's data context, which
    /// marks the row for the next sync, and the calendar and its days refresh.
    /// </summary>
    public abstract class RowFormData<TRow> : FormDataBase where TRow : SyncedRowBase, new()
    {
        private static readonly LocalisedStrings DisplayNames = new LocalisedStrings();

        protected RowFormData()
            : base(new Form(typeof(TRow), DisplayNames) { RequiredText = Resources.ValidationRequired })
        {
        }

        /// <summary>
        /// The day the form is for.
        /// </summary>
        protected DayVM VM { get; private set; }

        /// <summary>
        /// The row edited; null while adding.
        /// </summary>
        protected TRow Row { get; private set; }

        protected AppDataContext Data => VM.Parent.DataContext;

        /// <summary>
        /// Takes the day and the row (null to add) and shows the row's values.
        /// </summary>
        protected void Load(DayVM vm, TRow row)
        {
            VM = vm;
            Row = row;
            CanDelete = row != null;
            if (row != null)
            {
                Read(row);
            }
        }

        /// <summary>
        /// Adds a pick-from-list field over the rows of type T in the database.
        /// </summary>
        protected LookupFormField<T> AddLookup<T>(string name, bool required, Func<T, string> key, Func<T, string> itemText) where T : SyncedRowBase, new()
        {
            return (LookupFormField<T>)Form.Add(new LookupFormField<T>(name, Form.GetLabel(name), required, () => Data.GetAll<T>(), key, itemText));
        }

        protected abstract void Read(TRow row);

        protected abstract void Write(TRow row);

        protected override Task OnSaveAsync()
        {
            if (Row == null)
            {
                var row = new TRow();
                if (row is IDayRow dayRow)
                {
                    dayRow.AccountDate = VM.Day;
                }
                Write(row);
                Data.Insert(row);
                Row = row;
                CanDelete = true;
            }
            else
            {
                Write(Row);
                Data.Update(Row);
            }
            VM.Parent.AfterWrite();
            return Task.CompletedTask;
        }

        protected override Task OnDeleteAsync()
        {
            Data.Delete(Row);
            VM.Parent.AfterWrite();
            return Task.CompletedTask;
        }
    }
}
