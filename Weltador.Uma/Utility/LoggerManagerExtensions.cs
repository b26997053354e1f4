namespace Weltador.Uma.Utility
{
    /// <summary>
    /// Container registration of the logger manager.
    /// </summary>
    public static class LoggerManagerExtensions
    {
        /// <summary>
        /// Registers the manager and its logger as ILogger.
        /// </summary>
        public static IUnityContainer RegisterLoggerManager(this IUnityContainer container, LoggerManager loggerManager)
        {
            container.RegisterInstance(loggerManager);
            container.RegisterInstance<ILogger>(loggerManager.Logger);
            return container;
        }
    }
}
