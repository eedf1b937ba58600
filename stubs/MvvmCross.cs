// Stand-in for MvvmCross 5: a small IoC, tracing, app start and the Mac setup.
using System;
using System.Collections.Generic;
using AppKit;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;

namespace MvvmCross.Platform
{
    public enum MvxTraceLevel
    {
        /// <summary>
        /// Warning is left out here; MvvmCross has it between these two.
        /// </summary>
        Diagnostic,
        Error
    }

    public interface IMvxTrace
    {
        void Trace(MvxTraceLevel level, string message);
    }

    public static class Mvx
    {
        static readonly Dictionary<Type, object> singletons = new Dictionary<Type, object>();

        public static void RegisterSingleton<TInterface>(TInterface instance)
        {
            singletons[typeof(TInterface)] = instance;
        }

        public static T Resolve<T>()
        {
            // An unregistered type throws KeyNotFoundException here; MvvmCross throws its own
            // resolve exception.
            return (T)singletons[typeof(T)];
        }

        // The text is handed on as it is, not formatted.
        public static void Trace(string message)
        {
            Write(MvxTraceLevel.Diagnostic, message);
        }

        public static void Error(string message)
        {
            Write(MvxTraceLevel.Error, message);
        }

        static void Write(MvxTraceLevel level, string message)
        {
            if (singletons.TryGetValue(typeof(IMvxTrace), out object trace))
            {
                ((IMvxTrace)trace).Trace(level, message);
            }
            else
            {
                Console.WriteLine(message);
            }
        }
    }
}

namespace MvvmCross.Core.Views
{
    public interface IMvxViewPresenter
    {
        void Show(MvxViewModelRequest request);
    }
}

namespace MvvmCross.Core.ViewModels
{
    using MvvmCross.Platform;

    public interface IMvxAppStart
    {
        void Start();
    }

    public abstract class MvxViewModel
    {
    }

    public class MvxViewModelRequest
    {
        public MvxViewModelRequest(Type viewModelType)
        {
            ViewModelType = viewModelType;
        }

        public Type ViewModelType { get; }
    }

    public abstract class MvxApplication
    {
        public virtual void Initialize()
        {
        }

        protected void RegisterAppStart<TViewModel>() where TViewModel : MvxViewModel
        {
            Mvx.RegisterSingleton<IMvxAppStart>(new MvxAppStart<TViewModel>());
        }
    }

    // Shows the first view model through the registered presenter.
    public class MvxAppStart<TViewModel> : IMvxAppStart
    {
        public void Start()
        {
            Mvx.Resolve<IMvxViewPresenter>().Show(new MvxViewModelRequest(typeof(TViewModel)));
        }
    }
}

namespace MvvmCross.Mac.Platform
{
    using MvvmCross.Platform;

    public class MvxApplicationDelegate : NSApplicationDelegate
    {
    }

    public abstract class MvxMacSetup
    {
        readonly IMvxViewPresenter presenter;

        protected MvxMacSetup(MvxApplicationDelegate applicationDelegate, IMvxViewPresenter presenter)
        {
            this.presenter = presenter;
        }

        /// <summary>
        /// Only these four steps run here; MvvmCross setup also sets up IoC, plugins, settings and
        /// the views container.
        /// </summary>
        public void Initialize()
        {
            Mvx.RegisterSingleton(presenter);
            Mvx.RegisterSingleton(CreateDebugTrace());
            InitializeFirstChance();
            CreateApp().Initialize();
        }

        protected abstract MvxApplication CreateApp();

        protected abstract IMvxTrace CreateDebugTrace();

        protected abstract void InitializeFirstChance();
    }
}
