using System;
using System.Threading;
using MvvmCross.Platform;
using Solsalor.Core.Interfaces;

namespace Solsalor.Core
{
    public class SyncTimer : ISyncTimer
    {
        static readonly TimeSpan Interval = TimeSpan.FromHours(1);
        Timer timer;

        // Starts the hourly sync; a running timer starts over only when restart is set.
        public void Start(bool restart)
        {
            if (timer != null && !restart)
            {
                return;
            }
            timer?.Dispose();
            timer = new Timer(_ => Mvx.Resolve<ISyncService>().Sync(true, true, true), null, Interval, Interval);
        }
    }
}
