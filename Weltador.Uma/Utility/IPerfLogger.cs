namespace Weltador.Uma.Utility
{
    /// <summary>
    /// Records how long operations take.
    /// </summary>
    public interface IPerfLogger
    {
    }
}
