namespace Weltador.Uma.UI.Scanners
{
    /// <summary>
    /// Barcode scanner support; the app imports this namespace but uses nothing from it.
    /// </summary>
    public static class NamespaceDoc
    {
    }
}
