/*
 * Single-method contract that receives an exception to handle.
 */
using System;

namespace CYLATRO.MobileApp.Shared.Core
{
    public interface IExceptionHandler
    {
        void HandleException(Exception exception);
    }
}
