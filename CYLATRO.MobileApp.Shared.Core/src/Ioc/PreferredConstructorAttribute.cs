/*
 * Marker attribute with no members, applicable only to constructors and excluded from code
 * coverage.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace CYLATRO.MobileApp.Shared.Core.Ioc
{
    [AttributeUsage(AttributeTargets.Constructor)]
    [ExcludeFromCodeCoverage]
    public sealed class PreferredConstructorAttribute : Attribute
    {
    }
}
