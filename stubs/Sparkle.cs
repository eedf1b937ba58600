// Stand-in for the Sparkle update framework: prints the feed it would check.
using System;
using Foundation;

namespace Sparkle
{
    public class SUUpdater
    {
        public static SUUpdater SharedUpdater { get; } = new SUUpdater();

        public NSUrl FeedURL { get; set; }

        public void CheckForUpdates(object sender)
        {
            Console.WriteLine("[Sparkle] checking for updates at " + FeedURL.AbsoluteString);
        }
    }
}
