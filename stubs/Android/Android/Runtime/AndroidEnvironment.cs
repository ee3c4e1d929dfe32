// Stands in for Xamarin.Android's Android.Runtime.AndroidEnvironment and RaiseThrowableEventArgs: the app's hook for exceptions
// that escape to the device's UI loop (the device calls RaiseUnhandledException with them).
using System;

namespace Android.Runtime
{
    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

        /// <summary>Offers an exception that escaped to the UI loop to the app; true when a handler marked it handled.</summary>
        public static bool RaiseUnhandledException(Exception exception)
        {
            var e = new RaiseThrowableEventArgs(exception);
            UnhandledExceptionRaiser?.Invoke(null, e);
            return e.Handled;
        }
    }

    public class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(Exception exception) { Exception = exception; }

        public Exception Exception { get; }
        public bool Handled { get; set; }
    }
}
