using System;

namespace CYLATRO.MobileApp.Shared.Core.Properties
{
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default has the same value as Itself, so both mean 1.
        /// </summary>
        Default = 1,
        /// <summary>Mark symbol as used when capture it with lambda, etc.</summary>
        Itself = 1,
        /// <summary>Apply symbol use info to type members.</summary>
        Members = 2,
        /// <summary>Equivalent to the <see cref="F:CYLATRO.MobileApp.Shared.Core.Properties.ImplicitUseTargetFlags.Itself" /> and <see cref="F:CYLATRO.MobileApp.Shared.Core.Properties.ImplicitUseTargetFlags.Members" /></summary>
        WithMembers = Members | Itself,
    }
}
