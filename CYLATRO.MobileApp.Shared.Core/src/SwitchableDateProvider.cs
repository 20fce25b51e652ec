/*
 * Forwards every date query to whichever provider is active, starting with a CurrentDateProvider
 * and switching to a fixed StaticDateProvider on request.
 */
using System;

namespace CYLATRO.MobileApp.Shared.Core
{
    public class SwitchableDateProvider : ICurrentDateProvider
    {
        /// <summary>
        /// Created up front with the default fixed moment; every switch reuses this instance, so
        /// values set on it are kept.
        /// </summary>
        private readonly StaticDateProvider _staticDateProvider;

        public SwitchableDateProvider()
        {
            this._staticDateProvider = new StaticDateProvider();
            this.ActiveDateProvider = new CurrentDateProvider();
        }

        public ICurrentDateProvider ActiveDateProvider { get; private set; }

        public DateTime Today => this.ActiveDateProvider.Today;

        public DateTime Now => this.ActiveDateProvider.Now;

        public DateTime UtcNow => this.ActiveDateProvider.UtcNow;

        public void SwitchToStatic()
        {
            // No member of this class switches back, so once this has been called the provider
            // stays static.
            this.ActiveDateProvider = this._staticDateProvider;
        }
    }
}
