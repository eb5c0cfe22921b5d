/*
 * Strips leading white space from string input; any other input, null included, yields empty text,
 * so a number is not converted.
 */
using System;
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Pipes.Strings
{
    internal class TrimLeftPipe : Pipe
    {
        public TrimLeftPipe(IUtilities utilities)
            : base(utilities) 
        { 
        }
        public override object Evaluate(object input, PipeContext context)
        {
            string castInput = input as string;
            if (castInput == null)
            {
                return string.Empty;
            }
            return castInput.TrimStart();
        }
    }
}
