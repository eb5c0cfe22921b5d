/*
 * Builds one TinyIoC container per instance and fills it in the constructor with the library's
 * services, template item types and pipes. Every resolve call is then forwarded to that container,
 * and parameter dictionaries are wrapped as named constructor-argument overloads. Parsers,
 * factories, registries and helpers are singletons within the container, while renderers, template
 * items and pipes get a new instance on each resolve. Pipes are registered under string names so
 * they can be looked up by name, and Install lets outside code add registrations to the same
 * container.
 */
using Zennotec.Projects.PBars.Compiler;
using Zennotec.Projects.PBars.Expressions;
using Zennotec.Projects.PBars.Pipes;
using Zennotec.Projects.PBars.Renderer;
using Zennotec.Projects.PBars.Templates;
using System.Collections.Generic;
using TinyIoC;
using Aggregates = Zennotec.Projects.PBars.Pipes.Aggregates;
using Encoders = Zennotec.Projects.PBars.Pipes.Encoders;
using Strings = Zennotec.Projects.PBars.Pipes.Strings;

namespace Zennotec.Projects.PBars.Util
{
	internal class ObjectFactory : IObjectFactory
	{
		/// <summary>
		/// Each ObjectFactory owns its own container, so singletons are shared only among objects
		/// resolved through the same factory.
		/// </summary>
		private TinyIoCContainer m_Container;

		public ObjectFactory()
		{
			m_Container = new TinyIoCContainer();

			RegisterInfrastructure();
			RegisterTemplateItems();
			RegisterPipes();
		}

		public T Resolve<T>() where T : class
		{
			return m_Container.Resolve<T>();
		}

		public T Resolve<T>(IDictionary<string, object> parameters) where T : class
		{
			// The dictionary keys are matched to constructor parameter names of the type being
			// built; TinyIoC fills the remaining parameters from its registrations.
			return m_Container.Resolve<T>(new NamedParameterOverloads(parameters));
		}

		public T Resolve<T>(string name, IDictionary<string, object> parameters) where T : class
		{
			// Looks up the registration stored under name; for example, Resolve<IPipe>("TrimPipe",
			// args) builds a new Strings.TrimPipe.
			return m_Container.Resolve<T>(name, new NamedParameterOverloads(parameters));
		}

		public bool CanResolve<T>(string name, IDictionary<string, object> parameters) where T : class
		{
			return m_Container.CanResolve<T>(name, new NamedParameterOverloads(parameters));
		}

		public bool TryResolve<T>(string name, out T instance) where T : class
		{
			// Reports a missing registration for name through the return value instead of
			// throwing.
			return m_Container.TryResolve(name, out instance);
		}

		public void Install(IInstaller installer)
		{
			// The installer works on the same container, so anything it registers is resolvable
			// through this factory afterwards.
			installer.Install(m_Container);
		}

		private void RegisterInfrastructure()
		{
			// Registers this very instance, so types built by the container that ask for
			// IObjectFactory receive the factory that created them and can resolve further objects
			// through it.
			m_Container.Register<IObjectFactory>(this);
			m_Container.Register<ITemplateParser, TemplateParser>().AsSingleton();
			m_Container.Register<ITemplateItemFactory, TemplateItemFactory>().AsSingleton();
			// Unlike the singleton services around it, each resolve yields a new renderer, so
			// Initialize can be called on each renderer separately.
			m_Container.Register<IPBarsRendererInternal, PBarsRenderer>().AsMultiInstance();
			m_Container.Register<IExpressionParser, ExpressionParser>().AsSingleton();
			m_Container.Register<IPipeFactory, PipeFactory>().AsSingleton();
			m_Container.Register<IParsedTemplateRegistry, ParsedTemplateRegistry>().AsSingleton();
			m_Container.Register<IStringHelper, StringHelper>().AsSingleton();
			// Utilities receives the IStringHelper singleton through constructor injection.
			m_Container.Register<IUtilities, Utilities>().AsSingleton();
		}

		private void RegisterTemplateItems()
		{
			// These are registered by concrete type with no interface, so callers resolve them as
			// the class itself and get a new object each time.
			m_Container.Register<IfTemplateItem>().AsMultiInstance();
			m_Container.Register<EachTemplateItem>().AsMultiInstance();
			m_Container.Register<DataTemplateItem>().AsMultiInstance();
			m_Container.Register<LineBreakTemplateItem>().AsMultiInstance();
			m_Container.Register<TemplateTemplateItem>().AsMultiInstance();
		}

		private void RegisterPipes()
		{
			// The concrete registrations let these pipes be resolved by their own type;
			// TemplatePipe gets no named IPipe registration here, so it cannot be found by name.
			m_Container.Register<DataContextPipe>().AsMultiInstance();
			m_Container.Register<TruesyPipe>().AsMultiInstance();
			m_Container.Register<Strings.StringLiteralPipe>().AsMultiInstance();
			m_Container.Register<TemplatePipe>().AsMultiInstance();

			// In the named IPipe registrations, the string is the key used by Resolve, TryResolve
			// and CanResolve with a name, and each lookup creates a new pipe.
			m_Container.Register<IPipe, DataContextPipe>("DataContextPipe").AsMultiInstance();
			m_Container.Register<IPipe, TruesyPipe>("TruesyPipe").AsMultiInstance();
			m_Container.Register<IPipe, Strings.StringLiteralPipe>("StringLiteralPipe").AsMultiInstance();

			m_Container.Register<IPipe, Aggregates.IsFirstPipe>("IsFirstPipe").AsMultiInstance();
			m_Container.Register<IPipe, Aggregates.IsLastPipe>("IsLastPipe").AsMultiInstance();
			m_Container.Register<IPipe, NotPipe>("NotPipe").AsMultiInstance();

			m_Container.Register<IPipe, Aggregates.CountPipe>("CountPipe").AsMultiInstance();
			m_Container.Register<IPipe, Aggregates.EvenPipe>("EvenPipe").AsMultiInstance();
			m_Container.Register<IPipe, Aggregates.OddPipe>("OddPipe").AsMultiInstance();

			m_Container.Register<IPipe, Encoders.HtmlEncodePipe>("HtmlEncodePipe").AsMultiInstance();
			m_Container.Register<IPipe, Encoders.UrlEncodePipe>("UrlEncodePipe").AsMultiInstance();
			m_Container.Register<IPipe, Encoders.RawPipe>("RawPipe").AsMultiInstance();

			m_Container.Register<IPipe, Strings.TrimPipe>("TrimPipe").AsMultiInstance();
			m_Container.Register<IPipe, Strings.TrimLeftPipe>("TrimLeftPipe").AsMultiInstance();
			m_Container.Register<IPipe, Strings.TrimRightPipe>("TrimRightPipe").AsMultiInstance();
			m_Container.Register<IPipe, Aggregates.ReversePipe>("ReversePipe").AsMultiInstance();
			m_Container.Register<IPipe, Strings.ToUpperPipe>("ToUpperPipe").AsMultiInstance();
			m_Container.Register<IPipe, Strings.ToLowerPipe>("ToLowerPipe").AsMultiInstance();
			m_Container.Register<IPipe, Strings.PadLeftPipe>("PadLeftPipe").AsMultiInstance();
			m_Container.Register<IPipe, Strings.PadRightPipe>("PadRightPipe").AsMultiInstance();
			m_Container.Register<IPipe, Strings.CenterPipe>("CenterPipe").AsMultiInstance();
		}
	}
}
