/*
 * Splits expressions into pipes and parameters, extracts quoted or bracketed parts, and converts
 * values to strings without failing on null.
 */
namespace Zennotec.Projects.PBars.Util
{
	public interface IStringHelper
	{
		string[] ParseExpression(string expression);
		string[] ParsePipe(string expression);
		string ToSafeString(object value);
		bool TryGetStringExpressionPart(string expression, out string stringExpressionPart);
		bool TryDataContextExpressionPart(string expression, out string dataContextExpressionPart);
	}
}
