namespace DesktopLock.Resources
{
    using System.Resources;

    /// <summary>
    /// Strongly typed access to DesktopLock.resx, checked in because the XAML pass runs before the
    /// SDK would generate it.
    /// </summary>
    internal class DesktopLock
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager("DesktopLock.Resources.DesktopLock", typeof(DesktopLock).Assembly);
                }
                return resourceManager;
            }
        }

        internal static string DesktopLockStartScreenTitle => ResourceManager.GetString(nameof(DesktopLockStartScreenTitle));

        internal static string CancelButtonText => ResourceManager.GetString(nameof(CancelButtonText));
    }
}
