/*
 * Parameter kinds; Expression is an alias with the same numeric value as DataContext.
 */
namespace Zennotec.Projects.PBars.Pipes
{
	public enum ParameterType
	{
		DataContext,
		Expression = DataContext,
		Literal
	}
}
