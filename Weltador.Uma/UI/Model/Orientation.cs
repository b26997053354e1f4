namespace Weltador.Uma.UI.Model
{
    /// <summary>
    /// Screen orientation a layout is chosen for.
    /// </summary>
    public enum Orientation
    {
        Portrait,
        Landscape
    }
}
