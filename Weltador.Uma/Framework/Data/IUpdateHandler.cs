namespace Weltador.Uma.Framework.Data
{
    /// <summary>
    /// The session's handler of data updates; the forms receive it by injection, so the session registers one.
    /// </summary>
    public interface IUpdateHandler
    {
    }
}
