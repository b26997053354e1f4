namespace Weltador.Uma.UI.Devices
{
    /// <summary>
    /// Device support; the app imports this namespace but uses nothing from it.
    /// </summary>
    public static class NamespaceDoc
    {
    }
}
