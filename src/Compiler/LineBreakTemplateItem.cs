/*
 * Emits a CRLF for every line-break token the parser inserted, whatever the data context holds.
 */
using Zennotec.Projects.PBars.Data;

namespace Zennotec.Projects.PBars.Compiler
{
	internal class LineBreakTemplateItem : TemplateItem
	{
		public LineBreakTemplateItem() : base(null) { }

		public override string Render(IDataContext context)
		{
			return "\r\n";
		}
	}
}
