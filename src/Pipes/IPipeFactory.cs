/*
 * Creates pipes for data-context expressions, template expressions or general expressions.
 */
namespace Zennotec.Projects.PBars.Pipes
{
	internal interface IPipeFactory
	{
		IPipe CreateDataContextPipe(string dataExpression);
		IPipe CreateTemplatePipe(string templateExpression);
		IPipe CreatePipe(string expression);
	}
}
