/*
 * Contract for code that adds its own registrations to a TinyIoC container.
 */
using TinyIoC;

namespace Zennotec.Projects.PBars.Util
{
	internal interface IInstaller
	{
		void Install(TinyIoCContainer container);
	}
}
