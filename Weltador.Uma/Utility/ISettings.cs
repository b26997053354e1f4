namespace Weltador.Uma.Utility
{
    /// <summary>
    /// The app's settings: the server it talks to and the folder that holds its data.
    /// </summary>
    public interface ISettings
    {
        /// <summary>
        /// Base address of the server, e.g. http://127.0.0.1:5080/.
        /// </summary>
        string ServerUrl { get; set; }

        /// <summary>
        /// Folder of the local database and the other files the app keeps.
        /// </summary>
        string DataFolder { get; }
    }
}
