/*
 * Resolves its templateName and dataContext parameters and pairs them in a
 * TemplateNameWithDataContext, ignoring the input.
 */
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Pipes
{
    internal class TemplatePipe : Pipe
    {
        public TemplatePipe(IUtilities utilities, string expression)
            : base(utilities, expression) 
        { 
        }
        /// <summary>
        /// templateName may be a literal or an expression; dataContext defaults to the expression
        /// (this).
        /// </summary>
        protected override PipeParameter[] Parameters
        {
            get 
            { 
                return new PipeParameter[] {
                    PipeParameter.Mandatory("templateName", ParameterType.Literal, ParameterType.Expression),
                    PipeParameter.Optional("dataContext", "(this)", ParameterType.Expression)
                };
            }
        }
        public override object Evaluate(object input, PipeContext context)
        {
            // templateName must resolve to a string or null, otherwise the cast throws
            // InvalidCastException.
            return new Compiler.TemplateNameWithDataContext((string)GetParameterValue(context, "templateName"), GetParameterValue(context, "dataContext"));
        }
    }
}
