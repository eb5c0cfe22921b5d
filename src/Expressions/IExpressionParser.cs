/*
 * Parses text into an IExpression, with separate entry points for plain and template expressions.
 */
namespace Zennotec.Projects.PBars.Expressions
{
	internal interface IExpressionParser
	{
		IExpression ParseExpression(string expression);
		IExpression ParseTemplateExpression(string expression);
	}
}
