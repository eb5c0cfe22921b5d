/*
 * Resolution contract over a container: resolve by type, with named constructor arguments or by
 * registration name, probe with TryResolve and CanResolve, and accept installers.
 */
using System.Collections.Generic;

namespace Zennotec.Projects.PBars.Util
{
	internal interface IObjectFactory
	{
		T Resolve<T>() where T : class;
		T Resolve<T>(IDictionary<string, object> parameters) where T : class;
		T Resolve<T>(string name, IDictionary<string, object> parameters) where T : class;
		bool TryResolve<T>(string name, out T instance) where T : class;
		bool CanResolve<T>(string name, IDictionary<string, object> parameters) where T : class;
		void Install(IInstaller installer);
	}
}
