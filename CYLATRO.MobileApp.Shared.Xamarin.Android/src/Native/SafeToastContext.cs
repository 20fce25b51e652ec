/*
 * Wraps a Context so that adding a view through its application context's window manager cannot
 * end in an unhandled exception. ApplicationContext returns a wrapper whose GetSystemService hands
 * back a WindowManagerWrapper for the "window" service. That wrapper forwards each member to the
 * real window manager but catches and logs exceptions from AddView. If building the wrapper fails,
 * the failure is logged and the plain service is returned instead.
 */
using Android.Content;
using Android.Views;
using Java.Interop;
using CYLATRO.MobileApp.Shared.Core.Logging;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android.Native
{
    /// <summary>
    /// Extension to protect TEXT toast from unhandled exceptions in OS 7.1.1 (SDK 25) and
    /// OS versions up to the most actual Android 11 
    ///  
    /// https://issuetracker.google.com/issues/37122774#comment92
    /// https://github.com/CyanogenMod/android_frameworks_base/commit/c3f566e3f2ba5d60695c4badb8095ce843093a80
    /// </summary>
    public class SafeToastContext : ContextWrapper
    {
        public SafeToastContext(Context @base) : base(@base)
        {
        }

        /// <summary>
        /// JNI constructor that lets the runtime create the managed peer for an existing Java
        /// object.
        /// </summary>
        protected SafeToastContext(nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// A new wrapper is built on each access, around whatever application context the base
        /// context returns.
        /// </summary>
        public override Context ApplicationContext => new ApplicationContextWrapper(BaseContext?.ApplicationContext);

        private class ApplicationContextWrapper : ContextWrapper
        {
            public ApplicationContextWrapper(Context @base) : base(@base)
            {
            }

            public override Java.Lang.Object? GetSystemService(string? name)
            {
                try
                {
                    // Only the "window" service is replaced; every other name, and the window
                    // service itself when wrapping throws, falls through to the base lookup.
                    if ("window".Equals(name))
                    {
                        // JavaCast turns the returned Java object into the IWindowManager
                        // interface so it can be wrapped.
                        return new WindowManagerWrapper(BaseContext?.GetSystemService(name).JavaCast<IWindowManager>()!);
                    }
                }
                catch (System.Exception ex)
                {
                    // The logger is optional; if none is registered the exception is dropped
                    // without a trace.
                    ServiceProvider.Instance.GetInstanceOrNull<ILogger>()?.Log(ex, $"{nameof(SafeToastContext)}.{nameof(GetSystemService)}");
                }

                return base.GetSystemService(name);
            }
        }

        private class WindowManagerWrapper : Java.Lang.Object, IWindowManager
        {
            /// <summary>
            /// The real window manager that each member of this wrapper delegates to.
            /// </summary>
            private readonly IWindowManager _base;

            public WindowManagerWrapper(IWindowManager @base)
            {
                _base = @base;
            }

            public Display? DefaultDisplay => _base.DefaultDisplay;

            public WindowMetrics? CurrentWindowMetrics => _base.CurrentWindowMetrics;

            public bool IsCrossWindowBlurEnabled => _base.IsCrossWindowBlurEnabled;

            public WindowMetrics? MaximumWindowMetrics => _base.MaximumWindowMetrics;

            /// <summary>
            /// Only AddView is guarded: an exception is logged and swallowed, so the caller carries
            /// on as if the call returned normally.
            /// </summary>
            public void AddView(View? view, ViewGroup.LayoutParams? @params)
            {
                try
                {
                    ((IViewManager)_base).AddView(view, @params);
                }
                catch (System.Exception ex)
                {
                    ServiceProvider.Instance.GetInstanceOrNull<ILogger>()?.Log(ex, $"{nameof(SafeToastContext)}.{nameof(WindowManagerWrapper)}.{nameof(AddView)}");
                }
            }

            /// <summary>
            /// RemoveView and UpdateViewLayout are not wrapped in try, so their exceptions still
            /// reach the caller.
            /// </summary>
            public void RemoveView(View? view)
            {
                ((IViewManager)_base).RemoveView(view);
            }

            public void UpdateViewLayout(View? view, ViewGroup.LayoutParams? @params)
            {
                ((IViewManager)_base).UpdateViewLayout(view, @params);
            }

            public void RemoveCrossWindowBlurEnabledListener(Java.Util.Functions.IConsumer? listener)
            {
                _base.RemoveCrossWindowBlurEnabledListener(listener);
            }

            public void RemoveViewImmediate(View? view)
            {
                _base.RemoveViewImmediate(view);
            }

            public void AddCrossWindowBlurEnabledListener(Java.Util.Concurrent.IExecutor? executor, Java.Util.Functions.IConsumer? listener)
            {
                _base.AddCrossWindowBlurEnabledListener(executor, listener);
            }

            public void AddCrossWindowBlurEnabledListener(Java.Util.Functions.IConsumer? listener)
            {
                _base.AddCrossWindowBlurEnabledListener(listener);
            }
        }
    }
}
