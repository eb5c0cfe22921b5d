/*
 * Renders a parsed template against data: Initialize stores the template, then Render wraps raw
 * data in a DataContext and concatenates every template item's output in order.
 */
using System.Linq;
using System.Text;
using Zennotec.Projects.PBars.Compiler;
using Zennotec.Projects.PBars.Data;
using Zennotec.Projects.PBars.Pipes;

namespace Zennotec.Projects.PBars.Renderer
{
    internal class PBarsRenderer : IPBarsRendererInternal
    {
        private ParsedTemplate m_Template;
        private CompilerOptions m_CompilerOptions;
        public PBarsRenderer(CompilerOptions compilerOptions)
        {
            m_CompilerOptions = compilerOptions;
        }
        public void Initialize(ParsedTemplate template)
        {
            // Must precede Render; Render iterates this template, so an uninitialized renderer
            // throws NullReferenceException.
            m_Template = template;
        }
        public string Render(object context)
        {
            DataContext dataContext = new DataContext(context);
            return Render(dataContext);
        }
        public string Render(IDataContext dataContext)
        {
            var sb = new StringBuilder();
            foreach (TemplateItem item in m_Template)
            {
                // Every item sees the same data context.
                sb.Append(item.Render(dataContext));
            }
            return sb.ToString();
        }
    }
}
