using System;
using System.Collections.Generic;
using System.Windows.Input;
using Weltador.Uma.Data;
using Weltador.Uma.Framework;

namespace Weltador.Uma.Services
{
    /// <summary>
    /// Maps row types to the commands that edit a pending change (transition) of that type, so the
    /// sync monitor can open the editor of a pending change.
    /// </summary>
    public static class TransitionEditMapper
    {
        private static readonly Dictionary<Type, ICommand> _actions = new Dictionary<Type, ICommand>();

        /// <summary>
        /// Starts a new set of edit actions for the screen (its view model) that registers them.
        /// </summary>
        public static void Initialize(object owner)
        {
            _actions.Clear();
        }

        public static void RegisterAction(Type rowType, ICommand action)
        {
            _actions[rowType] = action;
        }

        /// <summary>
        /// The edit action registered for the transition's row type, or null.
        /// </summary>
        public static ICommand GetAction(TransitionData transition)
        {
            return _actions.TryGetValue(transition.RowType, out var action) ? action : null;
        }

        /// <summary>
        /// The transition's row as the local database holds it, or null.
        /// </summary>
        public static T GetTransitionRecord<T>(TransitionData transition) where T : RowBase, new()
        {
            return Resolver.Resolve<IDataContextProvider>().CreateDataContext().Find<T>(transition.RowId);
        }
    }
}
