/*
 * Registers the compiler options instance, its template registry, and the optional auto-encoder
 * under the name "AutoEncoderPipe" that DataTemplateItem resolves. It then hands the custom pipes
 * and custom converters to their own installers.
 */
using Zennotec.Projects.PBars.Pipes;
using Zennotec.Projects.PBars.Pipes.Converters;
using Zennotec.Projects.PBars.Templates;
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars
{
	/// <summary>
	/// Handles extensions registered via the CompilerOptions.
	/// </summary>
	internal class CompilerOptionsInstaller : IInstaller
	{
		private readonly CompilerOptions m_CompilerOptions;

		public CompilerOptionsInstaller(CompilerOptions compilerOptions)
		{
			m_CompilerOptions = compilerOptions;
		}

		public void Install(TinyIoC.TinyIoCContainer container)
		{
			container.Register<CompilerOptions>(m_CompilerOptions);
			container.Register<ITemplateRegistry>(m_CompilerOptions.TemplateRegistry);

			// With no encoder configured nothing is registered, and DataTemplateItem skips
			// encoding because it checks AutoEncoder for null first.
			if (m_CompilerOptions.AutoEncoder != null)
			{
				container.Register(typeof(IPipe), m_CompilerOptions.AutoEncoder, "AutoEncoderPipe");
			}

			new CustomPipeInstaller(m_CompilerOptions.CustomPipes).Install(container);
			new ConverterPipeInstaller(m_CompilerOptions.ConverterSettings.CustomConverters).Install(container);
		}
	}
}
