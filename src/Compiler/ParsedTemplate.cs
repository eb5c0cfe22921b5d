/*
 * Holds the top-level items of one parsed template in a list copied from the given array, and
 * enumerates them in their original order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zennotec.Projects.PBars.Compiler
{
	internal class ParsedTemplate : IEnumerable<TemplateItem>
	{
		private readonly List<TemplateItem> m_Items;

		public ParsedTemplate(TemplateItem[] items)
		{
			m_Items = items.ToList();
		}

		public IEnumerator<TemplateItem> GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}
	}
}
