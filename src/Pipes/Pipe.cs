/*
 * Base for all pipes. A non-empty expression is split by the string helper into positional parts
 * at construction. Subclasses declare their parameters in order through Parameters.
 * GetParameterValue finds a parameter's position by name, takes the supplied part or the
 * parameter's default, and resolves it either as literal text or as a path read from the data
 * context.
 */
using System;
using System.Linq;

namespace Zennotec.Projects.PBars.Pipes
{
    public abstract class Pipe : IPipe
    {
        protected Pipe(Util.IUtilities utilities, string expression = null)
        {
            m_Utilities = utilities;

            if (!string.IsNullOrEmpty(expression))
            {
                m_ExpressionParts = m_Utilities.StringHelper.ParsePipe(expression);
            }
        }

        /// <summary>
        /// With no override there are no parameters, so any GetParameterValue call throws.
        /// </summary>
        protected virtual PipeParameter[] Parameters { get { return new PipeParameter[0]; } }

        public abstract object Evaluate(object input, PipeContext context);

        protected object GetParameterValue(PipeContext context, string parameterName)
        {
            // Names match without regard to case; SingleOrDefault throws if two declared
            // parameters share a name.
            var parameterWithIndex = Parameters
                .Select((p, i) => new { parameter = p, index = i })
                .SingleOrDefault(p => p.parameter.Name.Equals(parameterName, StringComparison.OrdinalIgnoreCase));

            if (parameterWithIndex == null)
            {
                throw new ArgumentException("Unknown parameter '" + parameterName + "'.", parameterName);
            }

            string value;
            // A part is missing when no expression was given or there are too few parts. For
            // example, with parts ["a"] the parameter at index 1 gets its default, or throws if it
            // is mandatory.
            if (m_ExpressionParts == null || m_ExpressionParts.Length <= parameterWithIndex.index)
            {
                if (parameterWithIndex.parameter.IsMandatory)
                {
                    throw new ArgumentException("The Parameter '" + parameterName + "' is mandatory, however no value was supplied.", parameterName);
                }
                value = parameterWithIndex.parameter.DefaultValue;
            }
            else
            {
                value = m_ExpressionParts[parameterWithIndex.index];
            }

            // okay, let's convert this thing.
            // try to parse the raw expression parts to determine how we interpret them.
            string actualValue = null;
            ParameterType actualType = ParameterType.Literal;

            // Each declared type is tried in order, and the loop stops as soon as a try leaves
            // actualValue non-empty. For the literal check a null value is tested as the empty
            // string.
            foreach (var type in parameterWithIndex.parameter.Type)
            {
                switch (type)
                {
                    case ParameterType.Literal:
                        if (m_Utilities.StringHelper.TryGetStringExpressionPart(value ?? string.Empty, out actualValue))
                        {
                            actualType = ParameterType.Literal;
                        }
                        break;

                    case ParameterType.DataContext:
                        if (m_Utilities.StringHelper.TryDataContextExpressionPart(value, out actualValue))
                        {
                            actualType = ParameterType.DataContext;
                        }
                        break;
                }
                if (!string.IsNullOrEmpty(actualValue))
                {
                    break;
                }
            }

            // play it safe and use the raw value. it was the first one all along after all.
            if (string.IsNullOrEmpty(actualValue))
            {
                // If every try left actualValue empty, the raw value is used as the first declared
                // type; for a Literal-first parameter a null default therefore comes back as null.
                actualType = parameterWithIndex.parameter.Type.First();
                actualValue = value;
            }

            switch (actualType)
            {
                case ParameterType.Literal:
                    return actualValue;

                case ParameterType.DataContext:
                    // The path is resolved against the data context at evaluation time, so one
                    // pipe can give different values on each render.
                    return context.DataContext.GetValue(actualValue);

                default:
                    throw new InvalidOperationException("Unknown parameter type.");
            }
        }

        protected Util.IUtilities m_Utilities;
        private string[] m_ExpressionParts;
    }
}
