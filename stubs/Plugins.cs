// Stand-ins for Xam.Plugins.Clipboard (hands on to TextCopy) and Xam.Plugin.DeviceInfo.
using System;

namespace Plugin.Clipboard
{
    public class CrossClipboard
    {
        public static CrossClipboard Current { get; } = new CrossClipboard();

        public void SetText(string text)
        {
            TextCopy.ClipboardService.SetText(text);
        }
    }
}

namespace Plugin.DeviceInfo
{
    public class CrossDeviceInfo
    {
        public static CrossDeviceInfo Current { get; } = new CrossDeviceInfo();

        public string Version => Environment.OSVersion.Version.ToString();
    }
}
