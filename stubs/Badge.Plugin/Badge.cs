// Stand-in for Badge.Plugin: the phone stand-in has no app icon, so there is no badge to clear.
namespace Badge.Plugin
{
    public static class CrossBadge
    {
        public static BadgeImplementation Current { get; } = new BadgeImplementation();
    }

    public class BadgeImplementation
    {
        /// <summary>
        /// Does nothing here, unlike the plugin, which clears the icon badge.
        /// </summary>
        public void ClearBadge() { }
    }
}
