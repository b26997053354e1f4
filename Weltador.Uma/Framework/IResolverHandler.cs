namespace Weltador.Uma.Framework
{
    /// <summary>
    /// The owner of the current container (the app object): Resolver resolves and builds up from it.
    /// </summary>
    public interface IResolverHandler
    {
        /// <summary>
        /// The container of the current state: the app container, then the session's, then the initialized session's.
        /// </summary>
        IUnityContainer CurrentContainer { get; }
    }
}
