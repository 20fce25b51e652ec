/*
 * Registers the container type to use for a page key.
 */
using System;

namespace CYLATRO.MobileApp.Shared.Core
{
    public interface IPageMapper
    {
        void RegisterPage(string pageKey, Type containerType);
    }
}
