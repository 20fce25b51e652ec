// Stand-in for org.mariuszgromada.math.mxparser (mXparser), with only what 001's FormulaService
// calls: arguments with a fixed value, and expressions of numbers, arguments, + - * / ^ and
// brackets.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace org.mariuszgromada.math.mxparser
{
    /// <summary>
    /// Something an expression can be given to define a name.
    /// </summary>
    public abstract class PrimitiveElement
    {
    }

    /// <summary>
    /// A named constant value used in expressions.
    /// </summary>
    public class Argument : PrimitiveElement
    {
        public Argument(string argumentName, double argumentValue)
        {
            ArgumentName = argumentName;
            ArgumentValue = argumentValue;
        }

        internal string ArgumentName { get; }

        internal double ArgumentValue { get; }
    }

    /// <summary>
    /// A math expression. <see cref="checkSyntax" /> reports unknown names and malformed input;
    /// <see cref="calculate" /> gives NaN for an expression that does not parse.
    /// </summary>
    public class Expression
    {
        public const bool NO_SYNTAX_ERRORS = true;
        public const bool SYNTAX_ERROR_OR_STATUS_UNKNOWN = false;

        private readonly string _expressionString;
        private readonly Dictionary<string, double> _arguments = new Dictionary<string, double>(StringComparer.Ordinal);
        private bool _syntaxStatus = SYNTAX_ERROR_OR_STATUS_UNKNOWN;
        private string _errorMessage = "Syntax status unknown.";

        public Expression(string expressionString, params PrimitiveElement[] elements)
        {
            _expressionString = expressionString ?? string.Empty;
            addDefinitions(elements);
        }

        public void addDefinitions(params PrimitiveElement[] elements)
        {
            if (elements == null)
            {
                return;
            }

            foreach (var element in elements)
            {
                // Elements other than Argument are skipped here; mXparser also takes constants and
                // functions defined this way.
                if (element is Argument argument)
                {
                    _arguments[argument.ArgumentName] = argument.ArgumentValue;
                }
            }
        }

        public bool checkSyntax()
        {
            try
            {
                new Parser(_expressionString, _arguments).Parse();
                _syntaxStatus = NO_SYNTAX_ERRORS;
                _errorMessage = "No errors.";
            }
            catch (FormatException e)
            {
                _syntaxStatus = SYNTAX_ERROR_OR_STATUS_UNKNOWN;
                _errorMessage = e.Message;
            }

            return _syntaxStatus;
        }

        public bool getSyntaxStatus() => _syntaxStatus;

        public string getErrorMessage() => _errorMessage;

        public double calculate()
        {
            try
            {
                return new Parser(_expressionString, _arguments).Parse();
            }
            catch (FormatException e)
            {
                _syntaxStatus = SYNTAX_ERROR_OR_STATUS_UNKNOWN;
                _errorMessage = e.Message;
                return double.NaN;
            }
        }

        /// <summary>
        /// Recursive descent: sum := product (('+'|'-') product)*, product := power (('*'|'/')
        /// power)*, power := unary ('^' power)?, unary := ('+'|'-') unary | primary.
        /// </summary>
        private sealed class Parser
        {
            private readonly string _text;
            private readonly Dictionary<string, double> _arguments;
            private int _position;

            public Parser(string text, Dictionary<string, double> arguments)
            {
                _text = text;
                _arguments = arguments;
            }

            public double Parse()
            {
                var value = ParseSum();
                SkipWhiteSpace();
                if (_position < _text.Length)
                {
                    throw new FormatException($"Unexpected '{_text[_position]}' at position {_position}.");
                }

                return value;
            }

            private double ParseSum()
            {
                var value = ParseProduct();
                while (true)
                {
                    if (Accept('+')) value += ParseProduct();
                    else if (Accept('-')) value -= ParseProduct();
                    else return value;
                }
            }

            private double ParseProduct()
            {
                var value = ParsePower();
                while (true)
                {
                    if (Accept('*')) value *= ParsePower();
                    else if (Accept('/')) value /= ParsePower();
                    else return value;
                }
            }

            private double ParsePower()
            {
                var value = ParseUnary();
                return Accept('^') ? Math.Pow(value, ParsePower()) : value;
            }

            private double ParseUnary()
            {
                if (Accept('-')) return -ParseUnary();
                if (Accept('+')) return ParseUnary();
                return ParsePrimary();
            }

            private double ParsePrimary()
            {
                SkipWhiteSpace();
                if (Accept('('))
                {
                    var value = ParseSum();
                    if (!Accept(')'))
                    {
                        throw new FormatException($"Missing ')' at position {_position}.");
                    }

                    return value;
                }

                if (_position >= _text.Length)
                {
                    throw new FormatException("Unexpected end of expression.");
                }

                var start = _position;
                if (char.IsDigit(_text[_position]) || _text[_position] == '.')
                {
                    while (_position < _text.Length && (char.IsDigit(_text[_position]) || _text[_position] == '.'))
                    {
                        _position++;
                    }

                    var number = _text.Substring(start, _position - start);
                    if (!double.TryParse(number, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var result))
                    {
                        throw new FormatException($"Invalid number '{number}' at position {start}.");
                    }

                    return result;
                }

                if (char.IsLetter(_text[_position]) || _text[_position] == '_')
                {
                    while (_position < _text.Length && (char.IsLetterOrDigit(_text[_position]) || _text[_position] == '_'))
                    {
                        _position++;
                    }

                    var name = _text.Substring(start, _position - start);
                    // Names that mXparser knows by itself, such as pi, e or sin, are unknown here
                    // unless given as arguments, so they fail the syntax check and calculate gives
                    // NaN.
                    if (!_arguments.TryGetValue(name, out var value))
                    {
                        throw new FormatException($"Unknown argument '{name}' at position {start}.");
                    }

                    return value;
                }

                throw new FormatException($"Unexpected '{_text[_position]}' at position {_position}.");
            }

            private bool Accept(char c)
            {
                SkipWhiteSpace();
                if (_position < _text.Length && _text[_position] == c)
                {
                    _position++;
                    return true;
                }

                return false;
            }

            private void SkipWhiteSpace()
            {
                while (_position < _text.Length && char.IsWhiteSpace(_text[_position]))
                {
                    _position++;
                }
            }
        }
    }
}
