/*
 * Evaluates an expression as a chain of pipes. The first pipe receives null, each later pipe
 * receives the previous pipe's result, and all of them share one PipeContext over the data
 * context. An optional finalize callback gets the last value and that same context, and
 * EvaluateList views the result as a sequence of objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zennotec.Projects.PBars.Expressions
{
    internal class Expression : IExpression
    {
        private Pipes.IPipe[] m_Pipes;

        public Expression(Pipes.IPipe[] pipes)
        {
            this.m_Pipes = pipes;
        }

        public object Evaluate(Data.IDataContext dataContext, Func<object, Pipes.PipeContext, object> finalize = null)
        {
            object input = null;
            // A new PipeContext is made on every call to Evaluate.
            Pipes.PipeContext context = new Pipes.PipeContext(dataContext);

            // With an empty pipe array the result is null, or finalize(null, context).
            foreach (var p in m_Pipes)
            {
                input = p.Evaluate(input, context);
            }

            //   finalize the value we have.
            if (finalize != null)
            {
                input = finalize(input, context);
            }

            return input;
        }

        public IEnumerable<object> EvaluateList(Data.IDataContext dataContext)
        {
            // Throws InvalidCastException if the value is not a sequence; only null becomes an
            // empty list.
            var enumerable = ((System.Collections.IEnumerable)Evaluate(dataContext))?.Cast<object>();
            return enumerable ?? Enumerable.Empty<object>();
        }
    }
}
