using System;

namespace CYLATRO.MobileApp.Shared.Core.Properties
{
    // Most common JetBrains' C# annotations.
    // 
    // We can rely on this annotations to prevent bugs even without him being used
    // It is important that this annotations exist in every assembly that uses them otherwise
    // the unknown references will cause compiling errors

    #region Null check

    /// <summary>
    /// Indicates that the value of the marked element could be <c>null</c> sometimes,
    /// so the check for <c>null</c> is necessary before its usage.
    /// </summary>
    /// <example><code>[CanBeNull] object Test() => null;
    /// 
    /// void UseTest() {
    ///   var p = Test();
    ///   var s = p.ToString(); // Warning: Possible 'System.NullReferenceException' 
    /// }</code></example>
    [AttributeUsage((AttributeTargets.Method | AttributeTargets.Parameter |
                      AttributeTargets.Property | AttributeTargets.Field |
                      AttributeTargets.Delegate | AttributeTargets.Class |
                      AttributeTargets.Interface | AttributeTargets.Event |
                      AttributeTargets.GenericParameter)
    )]
    public sealed class CanBeNullAttribute : Attribute
    {
    }

    /// <summary>
    /// <para>
    /// Indicates that the value of the marked element never could be <c>null</c>.
    /// </para>
    /// </summary>
    /// <example><code>
    /// [NotNull] object Foo() {
    ///   return null; // Warning: Possible 'null' assignment
    /// }
    /// </code></example>
    [AttributeUsage((AttributeTargets.Method | AttributeTargets.Parameter |
                      AttributeTargets.Property | AttributeTargets.Field |
                      AttributeTargets.Delegate | AttributeTargets.Class |
                      AttributeTargets.Interface | AttributeTargets.Event |
                      AttributeTargets.GenericParameter)
    )]
    public sealed class NotNullAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates that the value of the marked collection elements never could be <c>null</c>
    /// </summary>
    /// <example><code><![CDATA[[ItemNotNull]
    /// public List<string> GetLines() {
    ///   return new List<string>() { null }; // Warning: Possible 'null' assignment
    /// }]]></code></example>
    [AttributeUsage((AttributeTargets.Method | AttributeTargets.Parameter |
                      AttributeTargets.Property | AttributeTargets.Field |
                      AttributeTargets.Delegate))]
    public sealed class ItemNotNullAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates that the value of the marked collection elements could be <c>null</c> sometimes,
    /// so the check for <c>null</c> is necessary before its usage.
    /// </summary>
    /// <example><code>
    /// [ItemCanBeNull] public List&lt;string> Options { get; } = ...;
    ///
    /// void UseOptions() {
    ///   var p = Options [0];
    ///   var s = p.ToString(); // Warning: Possible 'System.NullReferenceException' 
    /// }
    /// </code></example>
    [AttributeUsage((AttributeTargets.Method | AttributeTargets.Parameter |
                      AttributeTargets.Property | AttributeTargets.Field |
                      AttributeTargets.Delegate)
    )]
    public sealed class ItemCanBeNullAttribute : Attribute
    {
    }

    #endregion

    #region String formatting

    /// <summary>
    /// Indicates that the marked parameter is a message template where placeholders are to be replaced by the following arguments
    /// in the order in which they appear.
    /// </summary>
    /// <example><code><![CDATA[[StringFormatMethod("message")]
    /// public void ShowError(string message, params object[] args) { /* do something */ }
    /// public void Foo() {
    ///   ShowError("Failed: {0}"); // Warning: Non-existing argument in format string
    /// }]]></code></example>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Delegate)]
    public sealed class StringFormatMethodAttribute : Attribute
    {
        /// <summary>
        /// The value must be the name of the format parameter of the marked member, not the format
        /// string itself.
        /// </summary>
        public StringFormatMethodAttribute([NotNull] string formatParameterName)
        {
            FormatParameterName = formatParameterName;
        }

        /// <summary>
        /// Set only through the constructor, so it stays fixed once the attribute is applied.
        /// </summary>
        [NotNull]
        public string FormatParameterName { get; private set; }
    }

    #endregion

    /// <summary>
    /// For a parameter that is expected to be one of the limited set of values.
    /// Specify fields of which type should be used as values for this parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public sealed class ValueProviderAttribute : Attribute
    {
        /// <summary>
        /// Name selects the type whose fields supply the allowed values.
        /// </summary>
        public ValueProviderAttribute([NotNull] string name)
        {
            Name = name;
        }

        [NotNull]
        public string Name { get; private set; }
    }

    /// <summary>
    /// Indicates that parameter is a some kind of invoker (something like <c>public TResult Invoke(TParameter parameter) { ...</c>)
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class InvokerParameterNameAttribute : Attribute
    {
    }
}
