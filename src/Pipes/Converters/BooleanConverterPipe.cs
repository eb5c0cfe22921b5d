/*
 * Converts a boolean pipe input to display text. The attribute names it BooleanConverter with bool
 * as its source type. It takes two optional parameters, the text for true and the text for false,
 * and each may be a literal or a data-context path.
 */
namespace Zennotec.Projects.PBars.Pipes.Converters
{
    [ConverterPipe("BooleanConverter", typeof(bool))]
    internal class BooleanConverterPipe : ConverterPipe
	{
		public BooleanConverterPipe(Util.IUtilities utilities, CompilerOptions compilerOptions, string expression)
            : base(utilities, compilerOptions, expression)
        {
        }

        protected override PipeParameter[] Parameters
        {
            get
            {
                return new[] {
                    PipeParameter.Optional("TrueValue", null, ParameterType.Literal, ParameterType.DataContext),
                    PipeParameter.Optional("FalseValue", null, ParameterType.Literal, ParameterType.DataContext)
                };
            }
        }

        public override object Evaluate(object input, PipeContext context)
        {
            // A null input is shown as false, using the settings value and ignoring any FalseValue
            // parameter.
            if (input == null)
            {
                return m_CompilerOptions.ConverterSettings.BooleanFalseValue;
            }
            
            // A non-null input that is not a bool throws InvalidCastException. A parameter that
            // resolves to null falls back to the settings, which are "X" for true and a single
            // space for false by default.
            var boolValue = (bool)input;
            // Without a parameter the value comes from the converter settings.
            return boolValue
                ? (string)GetParameterValue(context, "TrueValue") ?? m_CompilerOptions.ConverterSettings.BooleanTrueValue
                : (string)GetParameterValue(context, "FalseValue") ?? m_CompilerOptions.ConverterSettings.BooleanFalseValue;
        }
	}
}
