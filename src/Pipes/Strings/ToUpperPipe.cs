/*
 * Upper-cases string input with the configured FormatCulture, so that culture's casing rules
 * apply; any non-string input, null included, yields empty text.
 */
using System;
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Pipes.Strings
{
    internal class ToUpperPipe : Pipe
    {
        private CompilerOptions m_CompilerOptions;
        public ToUpperPipe(IUtilities utilities, CompilerOptions compilerOptions)
            : base(utilities)
        {
            m_CompilerOptions = compilerOptions;
        }
        public override object Evaluate(object input, PipeContext context)
        {
            string castInput = input as string;
            if (castInput == null)
            {
                return string.Empty;
            }
            // Culture matters: under a Turkish culture, i uppers to a dotted İ.
            return castInput.ToUpper(m_CompilerOptions.ConverterSettings.FormatCulture);
        }
    }
}
