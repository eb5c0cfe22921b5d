/*
 * Renders either the if branch or the else branch, and concatenates the chosen items rendered
 * against the same context. The branch is chosen by passing the expression's value through the
 * truthy pipe.
 */
using System.Text;
using Zennotec.Projects.PBars.Data;
using Zennotec.Projects.PBars.Expressions;
using Zennotec.Projects.PBars.Pipes;

namespace Zennotec.Projects.PBars.Compiler
{
	/// <summary>
	/// Handles the {if} and {else}  tags.
	/// </summary>
	internal class IfTemplateItem : TemplateItem
	{
		private readonly TruesyPipe m_TruesyPipe;
		private readonly TemplateItem[] m_IfItems;
		private readonly TemplateItem[] m_ElseItems;

		public IfTemplateItem(TruesyPipe truesyPipe, IExpression expression, TemplateItem[] ifItems, TemplateItem[] elseItems)
			: base(expression)
		{
			m_TruesyPipe = truesyPipe;
			m_IfItems = ifItems;
			m_ElseItems = elseItems;
		}

		public override string Render(IDataContext context)
		{
			var result = new StringBuilder();

			// Evaluated without a callback, so the truthy pipe sees the raw value, not converted
			// or encoded text.
			object data = m_Expression.Evaluate(context, null);

			// The pipe's result is cast to bool; when it is false and no else was written, the
			// else array is empty and nothing renders.
			var templateItems = (bool)m_TruesyPipe.Evaluate(data, null)
				? m_IfItems
				: m_ElseItems;

			foreach (var templateItem in templateItems)
			{
				result.Append(templateItem.Render(context));
			}

			return result.ToString();
		}
	}
}
