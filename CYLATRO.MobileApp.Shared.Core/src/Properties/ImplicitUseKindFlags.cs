using System;

namespace CYLATRO.MobileApp.Shared.Core.Properties
{
    /// <summary>
    /// Specify the details of implicitly used symbol when it is marked
    /// with [<see cref="T:CYLATRO.MobileApp.Shared.Core.Properties.MeansImplicitUseAttribute" />] or [<see cref="T:CYLATRO.MobileApp.Shared.Core.Properties.UsedImplicitlyAttribute" />]
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>Only entity marked with attribute considered used.</summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        /// <summary>Indicates implicit access to the target during program execution.</summary>
        Access = 1,
        /// <summary>Indicates implicit assignment to the target during program execution.</summary>
        Assign = 2,
        /// <summary>Indicates implicit instantiation of a type with fixed constructor signature (i.e. attribute constructors).</summary>
        InstantiatedWithFixedConstructorSignature = 4,
        /// <summary>
        /// Indicates implicit instantiation of a type without explicit constructor (will be applied to type members).
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8,
    }
}
