namespace CYLATRO.MobileApp.Shared.Core.Properties
{
    /// <summary>
    /// Indicates the condition parameter of the assertion method. The method itself should be
    /// marked by [<see cref="T:CYLATRO.MobileApp.Shared.Core.Properties.AssertionMethodAttribute" />] attribute. The mandatory argument of
    /// the attribute is the assertion type.
    /// </summary>
    public enum AssertionConditionType
    {
        /// <summary>Indicates that the marked parameter should be evaluated to true</summary>
        IS_TRUE,
        /// <summary>Indicates that the marked parameter should be evaluated to false</summary>
        IS_FALSE,
        /// <summary>Indicates that the marked parameter should be evaluated to null value</summary>
        IS_NULL,
        /// <summary>Indicates that the marked parameter should be evaluated to not null value</summary>
        IS_NOT_NULL,
    }
}
