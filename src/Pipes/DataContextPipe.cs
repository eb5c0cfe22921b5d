/*
 * Evaluates its mandatory dataContext expression parameter and returns that value, ignoring the
 * input; PipeFactory.CreateDataContextPipe builds it from a data expression.
 */
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Pipes
{
    internal class DataContextPipe : Pipe
    {
        public DataContextPipe(IUtilities utilities, string expression)
            : base(utilities, expression) 
        { 
        }
        /// <summary>
        /// Only the expression form is accepted, not a literal.
        /// </summary>
        protected override PipeParameter[] Parameters
        {
            get 
            { 
                return new PipeParameter[] { 
                    PipeParameter.Mandatory("dataContext", ParameterType.Expression) 
                }; 
            }
        }
        public override object Evaluate(object input, PipeContext context)
        {
            return GetParameterValue(context, "dataContext");
        }
    }
}
