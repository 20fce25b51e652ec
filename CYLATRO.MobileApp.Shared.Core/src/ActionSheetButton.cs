/*
 * Holds an action sheet button's title and, optionally, the callback to run when it is chosen.
 * Both constructors reject a null title.
 */
using System;

namespace CYLATRO.MobileApp.Shared.Core
{
    public class ActionSheetButton
    {
        public ActionSheetButton(string title, Action action)
        {
            Title = title ?? throw new ArgumentNullException(nameof(title));
            Action = action ?? throw new ArgumentNullException(nameof(action));
        }

        public ActionSheetButton(string title)
        {
            Title = title ?? throw new ArgumentNullException(nameof(title));
        }

        public string Title { get; }
        public Action Action { get; }
    }
}
