namespace Weltador.Uma.UI.Observables
{
    /// <summary>
    /// Base of the view models.
    /// </summary>
    public class ViewModelBase : ObservableBase
    {
    }
}
