// Stand-in for macOS AppKit (a host): a console form of it. Each typed line clicks the
// status-bar menu item of that title; an alert takes the next typed line.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Foundation;

namespace AppKit
{
    public class NSApplication
    {
        // [0] work posted to the main loop, [1] typed lines
        static readonly BlockingCollection<object>[] queues = { new BlockingCollection<object>(), new BlockingCollection<object>() };
        static readonly object endOfInput = new object();
        static int pendingOperations;

        public static NSApplication SharedApplication { get; } = new NSApplication();

        public NSApplicationDelegate Delegate { get; set; }

        public List<NSWindow> Windows { get; } = new List<NSWindow>();

        /// <summary>
        /// Does nothing here; in Xamarin.Mac it sets up the native runtime before other AppKit use.
        /// </summary>
        public static void Init()
        {
        }

        public static void Main(string[] args)
        {
            SynchronizationContext.SetSynchronizationContext(new MainLoopContext());
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    queues[1].Add(line.Trim());
                }
                queues[1].Add(endOfInput);
            }) { IsBackground = true }.Start();

            SharedApplication.Delegate.DidFinishLaunching(new NSNotification());
            while (true)
            {
                var line = NextLine(false);
                var item = NSStatusBar.SystemStatusBar.Items.SelectMany(s => s.Menu.Items).FirstOrDefault(i => i.Title == line);
                item?.Activate();
            }
        }

        // Runs posted work until a typed line may be taken: in an alert at once, else once no
        // async void method is running.
        internal static string NextLine(bool modal)
        {
            while (true)
            {
                object item;
                if (modal || Volatile.Read(ref pendingOperations) == 0)
                {
                    BlockingCollection<object>.TakeFromAny(queues, out item);
                }
                else
                {
                    item = queues[0].Take();
                }

                if (item == endOfInput)
                {
                    Environment.Exit(0);
                }
                if (item is Action work)
                {
                    work();
                    continue;
                }
                return (string)item;
            }
        }

        /// <summary>
        /// Does nothing here, unlike AppKit, which brings the app to the front.
        /// </summary>
        public void ActivateIgnoringOtherApps(bool flag)
        {
        }

        /// <summary>
        /// Exits at once here without asking the delegate, unlike AppKit, which first asks whether
        /// to terminate.
        /// </summary>
        public void Terminate(object sender)
        {
            Environment.Exit(0);
        }

        class MainLoopContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state)
            {
                queues[0].Add((Action)(() => d(state)));
            }

            public override void OperationStarted()
            {
                Interlocked.Increment(ref pendingOperations);
            }

            public override void OperationCompleted()
            {
                Interlocked.Decrement(ref pendingOperations);
            }
        }
    }

    public class NSApplicationDelegate
    {
        public virtual void DidFinishLaunching(NSNotification notification)
        {
        }

        public virtual bool ApplicationShouldHandleReopen(NSApplication sender, bool hasVisibleWindows)
        {
            return false;
        }
    }

    public class NSWindow
    {
        bool visible;

        public NSWindow()
        {
            NSApplication.SharedApplication.Windows.Add(this);
        }

        public string Title { get; set; }

        public bool IsVisible
        {
            get { return visible; }
            set
            {
                visible = value;
                Console.WriteLine("[window] " + Title + (value ? " visible" : " hidden"));
            }
        }
    }

    public enum NSStatusItemLength
    {
        Variable = -1
    }

    public class NSStatusBar
    {
        internal readonly List<NSStatusItem> Items = new List<NSStatusItem>();

        public static NSStatusBar SystemStatusBar { get; } = new NSStatusBar();

        /// <summary>
        /// The length is ignored here; in AppKit, Variable sizes the item to its content.
        /// </summary>
        public NSStatusItem CreateStatusItem(NSStatusItemLength length)
        {
            var item = new NSStatusItem();
            Items.Add(item);
            return item;
        }
    }

    public class NSStatusItem
    {
        NSMenu menu = new NSMenu();

        public NSImage Image { get; set; }

        public bool HighlightMode { get; set; }

        public NSMenu Menu
        {
            get { return menu; }
            set
            {
                menu = value;
                Console.WriteLine("[status bar] " + string.Join(" | ", value.Items.Select(i => i.Title)));
            }
        }
    }

    public class NSMenu
    {
        internal readonly List<NSMenuItem> Items = new List<NSMenuItem>();

        public void AddItem(NSMenuItem item)
        {
            Items.Add(item);
        }
    }

    public class NSMenuItem
    {
        readonly EventHandler handler;

        public NSMenuItem(string title, EventHandler handler)
        {
            Title = title;
            this.handler = handler;
        }

        public string Title { get; }

        internal void Activate()
        {
            handler(this, EventArgs.Empty);
        }
    }

    public class NSImage
    {
        // Loads Resources/<name>.png beside the app, else null.
        public static NSImage ImageNamed(string name)
        {
            var path = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".png");
            return File.Exists(path) ? new NSImage() : null;
        }
    }

    public class NSAlert
    {
        readonly List<string> buttons = new List<string>();

        public string MessageText { get; set; }

        public string InformativeText { get; set; }

        public void AddButton(string title)
        {
            buttons.Add(title);
        }

        // Takes a typed button number or title: 1000 for the first button.
        public nint RunModal()
        {
            Console.WriteLine("[alert] " + MessageText);
            if (!string.IsNullOrEmpty(InformativeText))
            {
                Console.WriteLine("        " + InformativeText);
            }
            for (int i = 0; i < buttons.Count; i++)
            {
                Console.WriteLine("  " + (i + 1) + ") " + buttons[i]);
            }

            while (true)
            {
                var line = NSApplication.NextLine(true);
                var index = buttons.FindIndex(b => string.Equals(b, line, StringComparison.OrdinalIgnoreCase));
                if (index < 0 && int.TryParse(line, out int number) && number >= 1 && number <= buttons.Count)
                {
                    index = number - 1;
                }
                if (index >= 0)
                {
                    return 1000 + index;
                }
            }
        }
    }

    public class NSWorkspace
    {
        public static NSWorkspace SharedWorkspace { get; } = new NSWorkspace();

        // As on macOS, a path that does not exist shows nothing.
        public bool SelectFile(string fullPath, string rootFullPath)
        {
            if (!File.Exists(fullPath) && !Directory.Exists(fullPath))
            {
                return false;
            }
            Console.WriteLine("[Finder] " + fullPath);
            return true;
        }
    }
}
