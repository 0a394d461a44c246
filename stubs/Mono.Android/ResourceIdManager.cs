// Stand-in for Mono.Android's ResourceIdManager, which Resource.Designer.cs calls: no Android resources exist here to update.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>
        /// Empty here; Mono.Android's updates the resource ids.
        /// </summary>
        public static void UpdateIdValues() { }
    }
}
