using Zennotec.Projects.PBars.Compiler;
using Zennotec.Projects.PBars.Renderer;
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars
{
    /// <summary>
    /// Entry point: each compiler owns its own container configured from the options given.
    /// </summary>
    public class PBarsCompiler
    {
        public PBarsCompiler()
            : this(new CompilerOptions())
        {
        }

        /// <summary>
        /// The options are installed once; later changes to the same options object are not
        /// guaranteed to reach this compiler.
        /// </summary>
        public PBarsCompiler(CompilerOptions options)
        {
            m_ObjectFactory = new ObjectFactory();
            m_ObjectFactory.Install(new CompilerOptionsInstaller(options));
        }

        /// <summary>
        /// Compile the specified template.
        /// </summary>
        /// <param name="template">The template to compile.</param>
        /// <returns>A renderer capable of rendering the template with specific data models.</returns>
        public IPBarsRenderer Compile(string template)
        {
            ITemplateParser parser = m_ObjectFactory.Resolve<ITemplateParser>();
            IPBarsRendererInternal renderer = m_ObjectFactory.Resolve<IPBarsRendererInternal>();
            renderer.Initialize(parser.Parse(template));
            return renderer;
        }

        private IObjectFactory m_ObjectFactory;
    }
}
