/*
 * Builds pipes through the object factory: data-context and template pipes by type, and named
 * pipes from an expression whose first word names the pipe. The rest of that expression goes to
 * the pipe as its expression argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TinyIoC;
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Pipes
{
    internal class PipeFactory : IPipeFactory
    {
        private IObjectFactory m_ObjectFactory;
        public PipeFactory(IObjectFactory objectFactory)
        {
            m_ObjectFactory = objectFactory;
        }
        public IPipe CreateDataContextPipe(string dataExpression)
        {
            return m_ObjectFactory.Resolve<DataContextPipe>(new Dictionary<string, object> { { "expression", dataExpression } });
        }
        public IPipe CreateTemplatePipe(string templateExpression)
        {
            return m_ObjectFactory.Resolve<TemplatePipe>(new Dictionary<string, object> { { "expression", templateExpression } });
        }
        public IPipe CreatePipe(string expression)
        {
            string pipeName;
            string pipeExpression = null;
            // Splits at the first space: PadLeft 10 * gives the name PadLeft and the expression 10
            // *; a single word leaves the expression null.
            if (expression.Contains(" "))
            {
                pipeName = expression.Substring(0, expression.IndexOf(" "));
                pipeExpression = expression.Substring(expression.IndexOf(" ")).Trim();
            }
            else
            {
                pipeName = expression;
            }
            // The type must end in Pipe
            pipeName += "Pipe";
            var args =  new Dictionary<string, object> { { "expression", pipeExpression } };
            // Checked first so an unknown name fails with a message naming the pipe that was
            // looked up.
            if (!m_ObjectFactory.CanResolve<IPipe>(pipeName, args))
            {
                throw new InvalidOperationException("There is no registered pipe with the name '" + pipeName + "'.");
            }
            return m_ObjectFactory.Resolve<IPipe>(pipeName, args);
        }
    }
}
