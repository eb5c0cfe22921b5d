using Zennotec.Projects.PBars.Data;
using Zennotec.Projects.PBars.Expressions;
using Zennotec.Projects.PBars.Renderer;
using Zennotec.Projects.PBars.Templates;

namespace Zennotec.Projects.PBars.Compiler
{
	internal class TemplateTemplateItem : TemplateItem
	{
		private readonly IParsedTemplateRegistry m_ParsedTemplateRegistry;
		private readonly IPBarsRendererInternal m_Renderer;

		public TemplateTemplateItem(IParsedTemplateRegistry parsedTemplateRegistry, IPBarsRendererInternal renderer, IExpression expression)
			: base(expression)
		{
			m_ParsedTemplateRegistry = parsedTemplateRegistry;
			m_Renderer = renderer;
		}

		/// <summary>
		/// Each call re-initializes the shared renderer with the template looked up by name, so the
		/// template must be registered and the renderer is not reentrant.
		/// </summary>
		public override string Render(IDataContext context)
		{
			// Determine which template to render, given the template expression
			TemplateNameWithDataContext templateName = (TemplateNameWithDataContext)m_Expression.Evaluate(context, null);

			// Find template with name
			ParsedTemplate template = m_ParsedTemplateRegistry[templateName.TemplateName];

			// Initialize renderer with it
			m_Renderer.Initialize(template);

			// Enter new data context
			context.EnterSubContext(templateName.DataContext, 0);

			// Render
			var templateOutput = m_Renderer.Render(context);

			// Leave datacontext
			context.LeaveSubContext();

			return templateOutput;
		}
	}
}
