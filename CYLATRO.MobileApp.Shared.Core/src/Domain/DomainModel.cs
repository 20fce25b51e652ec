namespace CYLATRO.MobileApp.Shared.Core.Domain
{
    using System;
    using CYLATRO.MobileApp.Shared.Core.Model;

    /// <summary>
    /// Base class for domain models that can be disposed.
    /// </summary>
    public abstract class DomainModel : ObservableObject, IDomainModel
    {
        /// <summary>
        /// The finalizer passes false, so overrides must not touch other managed objects on that
        /// path.
        /// </summary>
        ~DomainModel()
        {
            this.Dispose(false);
        }

        protected virtual void Dispose(bool disposing) { }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
