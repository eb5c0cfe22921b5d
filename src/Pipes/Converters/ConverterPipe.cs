/*
 * Base for converter pipes. It keeps the compiler options for subclasses and picks a format
 * string, using a Format parameter when it has one and the settings default otherwise.
 */
namespace Zennotec.Projects.PBars.Pipes.Converters
{
    public abstract class ConverterPipe : Pipe
    {
        protected ConverterPipe(Util.IUtilities utilities, CompilerOptions compilerOptions, string expression)
            : base(utilities, expression)
        {
            m_CompilerOptions = compilerOptions;
        }

        protected string GetFormatExpression(PipeContext context, string compilerOptionsFormat)
        {
            // This throws ArgumentException if the subclass declares no Format parameter.
            string formatField = (string)GetParameterValue(context, "Format");
            return formatField ?? compilerOptionsFormat;
        }

        protected CompilerOptions m_CompilerOptions;
	}
}
