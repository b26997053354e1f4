// Stand-in for Android.Runtime.ResourceIdManager (Android host API)
namespace Android.Runtime
{
    /// <summary>
    /// Resource ids are fixed at build time here, so there is nothing to update.
    /// </summary>
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
