/*
 * Adds disposal and an authorization domain object to the shared authorization controller
 * contract.
 */
using CYLATRO.WMS.MobileApp.Domain;
using System;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IAuthorizationController : CYLATRO.MobileApp.Shared.Core.IAuthorizationController, IDisposable
    {
        IAuthorizationDomain AuthorizationDomain { get; }
    }
}
