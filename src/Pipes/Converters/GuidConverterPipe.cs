/*
 * Formats a Guid with the configured culture and a format string that GetFormatExpression resolves
 * from the context and the settings' Guid default; null becomes empty text.
 */
using System;
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Pipes.Converters
{
    [ConverterPipe("GuidConverter", typeof(System.Guid))]
    internal class GuidConverterPipe : ConverterPipe
    {
        public GuidConverterPipe(IUtilities utilities, CompilerOptions compilerOptions, string expression)
            : base(utilities, compilerOptions, expression)
        {
        }
        /// <summary>
        /// Only an optional Format parameter, literal or expression.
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
            if (input == null)
            {
                return string.Empty;
            }
            else
            {
                // No type check precedes this unboxing cast, so a non-null value that is not a
                // boxed Guid throws InvalidCastException.
                Guid castInput = (Guid)input;
                return string.Format(m_CompilerOptions.ConverterSettings.FormatCulture, "{0:" + GetFormatExpression(context, m_CompilerOptions.ConverterSettings.GuidFormatString) + "}", castInput);
            }
        }
    }
}
