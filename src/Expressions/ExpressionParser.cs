/*
 * Turns expression text into an Expression by splitting it with the string helper and mapping each
 * raw part, in order, to a pipe from the pipe factory. The two methods differ only in the first
 * part: ParseExpression makes it a data-context pipe and ParseTemplateExpression makes it a
 * template pipe.
 */
using System.Linq;
using Zennotec.Projects.PBars.Pipes;
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Expressions
{
    internal class ExpressionParser : IExpressionParser
    {
        public ExpressionParser(IPipeFactory pipeFactory, IStringHelper stringHelper)
        {
            m_PipeFactory = pipeFactory;
            m_StringHelper = stringHelper;
        }

        public IExpression ParseExpression(string expression)
        {
            var rawPipes = m_StringHelper.ParseExpression(expression);
            // Index 0 is the pipe that supplies the starting value; every later part becomes an
            // ordinary pipe that transforms it. A split with no parts gives an Expression with no
            // pipes.
            var pipes = rawPipes
                .Select((p, index) => index == 0
                    ? m_PipeFactory.CreateDataContextPipe(p)
                    : m_PipeFactory.CreatePipe(p))
                .ToArray();

            return new Expression(pipes);
        }

        public IExpression ParseTemplateExpression(string expression)
        {
            var rawPipes = m_StringHelper.ParseExpression(expression);

            var pipes = rawPipes
                .Select((p, index) => index == 0
                    ? m_PipeFactory.CreateTemplatePipe(p)
                    : m_PipeFactory.CreatePipe(p))
                .ToArray();

            return new Expression(pipes);
        }

        private IPipeFactory m_PipeFactory;
        private IStringHelper m_StringHelper;
    }
}
