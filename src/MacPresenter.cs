/*
 * Keeps one NSWindow per view model type, creating it on the first request, and on each Show makes
 * it visible or hidden according to StartHidden.
 */
using System;
using System.Collections.Generic;
using AppKit;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;

namespace Solsalor.Mac
{
    public class MacPresenter : IMvxViewPresenter
    {
        readonly Dictionary<Type, NSWindow> windows = new Dictionary<Type, NSWindow>();

        public MacPresenter(AppDelegate appDelegate)
        {
        }

        public bool StartHidden { get; set; }

        /// <summary>
        /// Dictionary.Values is a live view, so windows made later appear in it too.
        /// </summary>
        public IEnumerable<NSWindow> PresenterWindows
        {
            get { return windows.Values; }
        }

        // One window per view model type, made once.
        public void Show(MvxViewModelRequest request)
        {
            if (!windows.TryGetValue(request.ViewModelType, out NSWindow window))
            {
                window = new NSWindow { Title = request.ViewModelType.Name };
                windows[request.ViewModelType] = window;
            }
            // StartHidden is read at each Show, so a window stays hidden until a later Show with
            // the flag cleared.
            window.IsVisible = !StartHidden;
        }
    }
}
