/*
 * Base for every node of a parsed template: it keeps an optional expression and renders itself to
 * a string against a data context.
 */
using Zennotec.Projects.PBars.Data;
using Zennotec.Projects.PBars.Expressions;

namespace Zennotec.Projects.PBars.Compiler
{
	internal abstract class TemplateItem
	{
		protected IExpression m_Expression;

		protected TemplateItem(IExpression expression)
		{
			m_Expression = expression;
		}

		public abstract string Render(IDataContext context);
	}
}
