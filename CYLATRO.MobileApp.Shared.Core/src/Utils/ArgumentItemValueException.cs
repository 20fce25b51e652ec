/*
 * Carries an invalid collection item in an ArgumentException. The public constructor builds the
 * message from the item and the optional collection name, then keeps the item in Value. Example:
 * null with "ids" gives "'[null]' is not a valid value for items of collection 'ids'".
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using CYLATRO.MobileApp.Shared.Core.Properties;

namespace CYLATRO.MobileApp.Shared.Core.Utils
{
    [Serializable]
    public class ArgumentItemValueException : ArgumentException
    {
        private const string MessageTemplateWithoutParamName = "'{0}' is not a valid value for items";
        private const string MessageTemplateSuffixForParamName = @" of collection '{1}'";
        private const string MessageTemplateWithParamName = "'{0}' is not a valid value for items" + MessageTemplateSuffixForParamName;
        private const string TypeTemplate = "[{0}]";
        private const string StringEmptyDescriptor = "String.Empty";
        private const string NullDescriptor = "null";

        [CanBeNull]
        public object Value { get; }

        /// <summary>
        /// The message is built by a static call because it must exist before the base constructor
        /// runs.
        /// </summary>
        public ArgumentItemValueException([CanBeNull] object value, [CanBeNull] string paramName = null, Exception innerException = null)
            : base(BuildExceptionMessage(value, paramName), paramName, innerException)
        {
            Value = value;
        }

        /// <summary>
        /// Only base state is restored here, so Value stays null after deserialization.
        /// </summary>
        public ArgumentItemValueException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        private static string BuildExceptionMessage([CanBeNull] object value, [CanBeNull] string paramName = null)
        {
            // A null, empty or whitespace name selects the shorter template, and String.Format
            // ignores the unused second argument.
            var messageTemplate = string.IsNullOrWhiteSpace(paramName) ? MessageTemplateWithoutParamName : MessageTemplateWithParamName;

            string valueDescriptor;
            // This compares references, so only the string.Empty instance gets the
            // "[String.Empty]" descriptor, and other empty strings print as nothing.
            if (value == (object)string.Empty)
            {
                valueDescriptor = string.Format(TypeTemplate, StringEmptyDescriptor);
            }
            else if (value == null)
            {
                valueDescriptor = string.Format(TypeTemplate, NullDescriptor);
            }
            else
            {
                // Any other value is rendered with the current culture, so numbers and dates
                // follow the device's locale.
                valueDescriptor = string.Format(CultureInfo.CurrentCulture, "{0}", value);
            }

            return string.Format(messageTemplate, valueDescriptor, paramName ?? string.Empty);
        }
    }
}
