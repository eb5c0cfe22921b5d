/*
 * Exposes shared helper services; here only the string helper.
 */
namespace Zennotec.Projects.PBars.Util
{
	public interface IUtilities
	{
		IStringHelper StringHelper { get; }
	}
}
