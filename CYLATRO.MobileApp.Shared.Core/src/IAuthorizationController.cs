/*
 * Disposable holder that exposes the authorization domain.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Domain;

namespace CYLATRO.MobileApp.Shared.Core
{
    public interface IAuthorizationController : IDisposable
    {
        IAuthorizationDomain AuthorizationDomain { get; }
    }
}
