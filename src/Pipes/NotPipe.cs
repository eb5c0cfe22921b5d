/*
 * Negates TruesyPipe's verdict, so null, an empty string or collection, or zero yields true.
 */
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Pipes
{
    internal class NotPipe : Pipe
    {
        private IPipe m_TruesyPipe;
        public NotPipe(IUtilities utilities, TruesyPipe truesyPipe)
            : base(utilities)
        {
            m_TruesyPipe = truesyPipe;
        }
        public override object Evaluate(object input, PipeContext context)
        {
            // The cast holds because TruesyPipe returns a bool on every path.
            bool truesy = (bool)m_TruesyPipe.Evaluate(input, context);
            // Invert it
            return !truesy;
        }
    }
}
