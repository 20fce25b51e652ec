using System;

namespace CYLATRO.MobileApp.Shared.Xamarin
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Runs the action with the object, so it can be used after a null-conditional access.
        /// </summary>
        public static void Do<T>(this T obj, Action<T> action)
        {
            action(obj);
        }
    }
}
