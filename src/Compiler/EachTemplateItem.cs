/*
 * Renders its body once for each element of a list expression and concatenates the output. Each
 * element gets its own sub-context so body items resolve against it, and all of these sit inside
 * one extra frame opened around the whole loop.
 */
using System.Linq;
using System.Text;
using Zennotec.Projects.PBars.Data;
using Zennotec.Projects.PBars.Expressions;

namespace Zennotec.Projects.PBars.Compiler
{
	internal class EachTemplateItem : TemplateItem
	{
		private readonly TemplateItem[] m_BodyItems;

		public EachTemplateItem(IExpression expression, TemplateItem[] bodyItems)
			: base(expression)
		{
			m_BodyItems = bodyItems;
		}

		public override string Render(IDataContext context)
		{
			var result = new StringBuilder();

			// Materialised first so the element count can be passed to each item's sub-context.
			object[] data = (m_Expression.EvaluateList(context)).ToArray();
			// The loop keeps its position in a frame of its own, so a sibling loop counts from 0.
			context.EnterSubContext(context.GetValue("(this)"), 0);
			foreach (object item in data)
			{
				context.EnterSubContext(item, data.Count());
				foreach (var templateItem in m_BodyItems)
				{
					result.Append(templateItem.Render(context));
				}
				// The item frame is left before MoveNext, so the position advances in the loop's
				// own frame rather than in the item's.
				context.LeaveSubContext();
				context.MoveNext();
			}
			context.LeaveSubContext();

			return result.ToString();
		}
	}
}
