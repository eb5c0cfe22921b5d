/*
 * Holds the IStringHelper injected at construction and exposes it.
 */
namespace Zennotec.Projects.PBars.Util
{
	internal class Utilities : IUtilities
	{
		public Utilities(IStringHelper stringHelper)
		{
			StringHelper = stringHelper;
		}

		public IStringHelper StringHelper { get; private set; }
	}
}
