/*
 * Types that report whether they hold a value and compare for equality. They are hidden from
 * IntelliSense.
 */
using System;
using System.ComponentModel;

namespace CYLATRO.MobileApp.Shared.Core.Model
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IMayHaveValue : IEquatable<IMayHaveValue>
    {
        bool HasValue { get; }
    }
}
