/*
 * Formats boxed numeric values as culture-aware text, with the attributes binding eleven converter
 * names to this class. The exact runtime type picks the branch: integral types take
 * IntegerFormatString as their default format, while double, decimal and float take
 * DecimalFormatString. The chosen default and the context go to GetFormatExpression, whose result
 * is spliced into a composite format item and applied with FormatCulture. Null becomes empty text
 * and unlisted types throw NotSupportedException.
 */
using System;
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Pipes.Converters
{
    [ConverterPipe("DoubleConverter", typeof(double))]
    [ConverterPipe("UshortConverter", typeof(ushort))]
    [ConverterPipe("IntegerConverter", typeof(int))]
    [ConverterPipe("ByteConverter", typeof(byte))]
    [ConverterPipe("DecimalConverter", typeof(decimal))]
    [ConverterPipe("FloatConverter", typeof(float))]
    [ConverterPipe("SByteConverter", typeof(sbyte))]
    [ConverterPipe("LongConverter", typeof(long))]
    [ConverterPipe("ShortConverter", typeof(short))]
    [ConverterPipe("UIntConverter", typeof(uint))]
    [ConverterPipe("ULongConverter", typeof(ulong))]
    internal class NumberConverterPipe : ConverterPipe
    {
        public NumberConverterPipe(IUtilities utilities, CompilerOptions compilerOptions, string expression)
            : base(utilities, compilerOptions, expression)
        {
        }
        /// <summary>
        /// One optional Format parameter with no default, accepted as a literal or an expression.
        /// </summary>
        protected override PipeParameter[] Parameters
        {
            get 
            {
                return new PipeParameter[] {
                    PipeParameter.Optional("Format", null, ParameterType.Literal, ParameterType.Expression)
                };
            }
        }
        public override object Evaluate(object input, PipeContext context)
        {
            // Null short-circuits before any GetType call, returning empty text.
            if (input == null)
            {
                return string.Empty;
            }
            // GetType is compared to exact types, so the order of these branches does not change
            // the result; a boxed enum or char matches none and reaches the final throw.
            if (input.GetType() == typeof(byte))
            {
                byte castInput = (byte)input;
                // Byte uses the integer default; with a format such as D3, the value 7 becomes 007
                // through {0:D3}.
                return string.Format(m_CompilerOptions.ConverterSettings.FormatCulture, "{0:" + GetFormatExpression(context, m_CompilerOptions.ConverterSettings.IntegerFormatString) + "}", castInput);
            }
            else if (input.GetType() == typeof(double))
            {
                double castInput = (double)input;
                // Floating and decimal types share the decimal default; a format of F2 turns
                // 3.14159 into 3.14 in cultures using a period separator.
                return string.Format(m_CompilerOptions.ConverterSettings.FormatCulture, "{0:" + GetFormatExpression(context, m_CompilerOptions.ConverterSettings.DecimalFormatString) + "}", castInput);
            }
            else if (input.GetType() == typeof(decimal))
            {
                decimal castInput = (decimal)input;
                // Decimal keeps its own precision, since the value is formatted as a decimal
                // rather than converted to double.
                return string.Format(m_CompilerOptions.ConverterSettings.FormatCulture, "{0:" + GetFormatExpression(context, m_CompilerOptions.ConverterSettings.DecimalFormatString) + "}", castInput);
            }
            else if (input.GetType() == typeof(float))
            {
                float castInput = (float)input;
                return string.Format(m_CompilerOptions.ConverterSettings.FormatCulture, "{0:" + GetFormatExpression(context, m_CompilerOptions.ConverterSettings.DecimalFormatString) + "}", castInput);
            }
            else if (input.GetType() == typeof(int))
            {
                int castInput = (int)input;
                // Int, like every integral branch below, uses the integer default format string.
                return string.Format(m_CompilerOptions.ConverterSettings.FormatCulture, "{0:" + GetFormatExpression(context, m_CompilerOptions.ConverterSettings.IntegerFormatString) + "}", castInput);
            }
            else if (input.GetType() == typeof(long))
            {
                long castInput = (long)input;
                return string.Format(m_CompilerOptions.ConverterSettings.FormatCulture, "{0:" + GetFormatExpression(context, m_CompilerOptions.ConverterSettings.IntegerFormatString) + "}", castInput);
            }
            else if (input.GetType() == typeof(sbyte))
            {
                sbyte castInput = (sbyte)input;
                return string.Format(m_CompilerOptions.ConverterSettings.FormatCulture, "{0:" + GetFormatExpression(context, m_CompilerOptions.ConverterSettings.IntegerFormatString) + "}", castInput);
            }
            else if (input.GetType() == typeof(short))
            {
                short castInput = (short)input;
                return string.Format(m_CompilerOptions.ConverterSettings.FormatCulture, "{0:" + GetFormatExpression(context, m_CompilerOptions.ConverterSettings.IntegerFormatString) + "}", castInput);
            }
            else if (input.GetType() == typeof(uint))
            {
                uint castInput = (uint)input;
                return string.Format(m_CompilerOptions.ConverterSettings.FormatCulture, "{0:" + GetFormatExpression(context, m_CompilerOptions.ConverterSettings.IntegerFormatString) + "}", castInput);
            }
            else if (input.GetType() == typeof(ulong))
            {
                ulong castInput = (ulong)input;
                // Ulong values beyond the long range still format exactly, since the value is
                // never converted to a signed type.
                return string.Format(m_CompilerOptions.ConverterSettings.FormatCulture, "{0:" + GetFormatExpression(context, m_CompilerOptions.ConverterSettings.IntegerFormatString) + "}", castInput);
            }
            else if (input.GetType() == typeof(ushort))
            {
                ushort castInput = (ushort)input;
                return string.Format(m_CompilerOptions.ConverterSettings.FormatCulture, "{0:" + GetFormatExpression(context, m_CompilerOptions.ConverterSettings.IntegerFormatString) + "}", castInput);
            }
            else
            {
                // Reached by any type not listed above, for example a string, a char or an enum.
                throw new NotSupportedException("Unsupported data type '" + input.GetType().FullName + "'.");
            }
        }
    }
}
