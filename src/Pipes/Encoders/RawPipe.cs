/*
 * Passes the input through unchanged; its one effect is setting SuppressAutoEncoding on the given
 * PipeContext, even for null input.
 */
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Pipes.Encoders
{
    internal class RawPipe : Pipe
    {
        public RawPipe(IUtilities utilities)
            : base(utilities)
        {
        }
        public override object Evaluate(object input, PipeContext context)
        {
            context.SuppressAutoEncoding = true;
            return input;
        }
    }
}
