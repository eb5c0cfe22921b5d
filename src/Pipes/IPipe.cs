/*
 * Contract for one pipe step that maps an input to an output using a PipeContext.
 */
using Zennotec.Projects.PBars.Expressions;
using Zennotec.Projects.PBars.Data;

namespace Zennotec.Projects.PBars.Pipes
{
	public interface IPipe
	{
		object Evaluate(
						object input,
						PipeContext context);
	}
}
