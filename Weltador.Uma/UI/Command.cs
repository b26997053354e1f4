using System;
using System.Windows.Input;

namespace Weltador.Uma.UI
{
    /// <summary>
    /// A command that runs a method; it can always execute.
    /// </summary>
    public class Command : ICommand
    {
        private readonly Action<object> _execute;

        private Command(Action<object> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// A command that ignores its parameter.
        /// </summary>
        public static Command FromMethod(Action execute)
        {
            return new Command(parameter => execute());
        }

        /// <summary>
        /// A command that passes its parameter as T; null arrives as default(T).
        /// </summary>
        public static Command FromMethod<T>(Action<T> execute)
        {
            return new Command(parameter => execute(parameter == null ? default(T) : (T)parameter));
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        public void Execute()
        {
            Execute(null);
        }
    }
}
