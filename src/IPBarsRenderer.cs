/*
 * Public contract that renders an object context to a string.
 */
namespace Zennotec.Projects.PBars
{
	public interface IPBarsRenderer
	{
		string Render(object context);
	}
}
