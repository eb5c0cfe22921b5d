/*
 * Renders its body items with the expression's value as the current data context, and joins their
 * output in order.
 */
using System.Linq;
using System.Text;
using Zennotec.Projects.PBars.Data;
using Zennotec.Projects.PBars.Expressions;

namespace Zennotec.Projects.PBars.Compiler
{
    /// <summary>
    /// An Item that renders its body items within the data context of its Expression value.
    /// </summary>
	internal class WithTemplateItem : TemplateItem
	{
        public WithTemplateItem(IExpression expression, TemplateItem[] bodyItems)
            :base(expression)
        {
            m_BodyItems = bodyItems;
        }

        public override string Render(IDataContext context)
        {
            var sb = new StringBuilder();

            object item = m_Expression.Evaluate(context);
            // The value is entered with a collection count of 0; this push must pair with
            // LeaveSubContext below so that items rendered after this one see the outer context
            // again.
            context.EnterSubContext(item, 0);

            foreach (var bodyItem in m_BodyItems)
            {
                sb.Append(bodyItem.Render(context));
            }

            context.LeaveSubContext();
            return sb.ToString();
        }

        private TemplateItem[] m_BodyItems;
    }
}
