/*
 * Returns its constructor expression unchanged on every evaluation, ignoring input and context;
 * the text is kept here, not passed to the base constructor.
 */
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Pipes.Strings
{
    internal class StringLiteralPipe : Pipe
    {
        private string m_Expression;
        public StringLiteralPipe(IUtilities utilities, string expression)
            : base(utilities)
        {
            m_Expression = expression;
        }
        public override object Evaluate(object input, PipeContext context)
        {
            return m_Expression;
        }
    }
}
