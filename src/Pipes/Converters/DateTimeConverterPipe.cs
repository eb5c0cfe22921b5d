/*
 * Formats DateTime, DateTimeOffset and TimeSpan values as text with the configured culture; the
 * attributes bind all three converter names to this one class. Each type has its own default
 * format string in the converter settings, which is handed to GetFormatExpression along with the
 * context, and the result is placed into a composite format item. Null becomes an empty string.
 */
using System;
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Pipes.Converters
{
    [ConverterPipe("DateTimeConverter", typeof(System.DateTime))]
    [ConverterPipe("DateTimeOffsetConverter", typeof(System.DateTimeOffset))]
    [ConverterPipe("TimeSpanConverter", typeof(System.TimeSpan))]
    internal class DateTimeConverterPipe : ConverterPipe
    {
        public DateTimeConverterPipe(IUtilities utilities, CompilerOptions compilerOptions, string expression)
            : base(utilities, compilerOptions, expression)
        {
        }
        /// <summary>
        /// One optional Format parameter with no default, given either as a literal or as an
        /// expression.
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
            // Null yields empty text rather than an exception.
            if (input == null)
            {
                return string.Empty;
            }
            else if (input.GetType() == typeof(DateTime))
            {
                DateTime castInput = (DateTime)input;
                // Type checks compare exact runtime types; a format of yyyy-MM-dd yields the item
                // {0:yyyy-MM-dd}.
                return string.Format(m_CompilerOptions.ConverterSettings.FormatCulture, "{0:" + GetFormatExpression(context, m_CompilerOptions.ConverterSettings.DateTimeFormatString) + "}", castInput);
            }
            else if (input.GetType() == typeof(DateTimeOffset))
            {
                DateTimeOffset castInput = (DateTimeOffset)input;
                return string.Format(m_CompilerOptions.ConverterSettings.FormatCulture, "{0:" + GetFormatExpression(context, m_CompilerOptions.ConverterSettings.DateTimeOffsetFormatString) + "}", castInput);
            }
            else if (input.GetType() == typeof(TimeSpan))
            {
                TimeSpan castInput = (TimeSpan)input;
                return string.Format(m_CompilerOptions.ConverterSettings.FormatCulture, "{0:" + GetFormatExpression(context, m_CompilerOptions.ConverterSettings.TimeSpanFormatString) + "}", castInput);
            }
            else
            {
                // Any other type fails here.
                throw new NotSupportedException("Unsupported data type '" + input.GetType().FullName + "'.");
            }
        }
    }
}
