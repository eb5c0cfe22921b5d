/*
 * Contract for turning a TokenContext into a single TemplateItem.
 */
namespace Zennotec.Projects.PBars.Compiler
{
	internal interface ITemplateItemFactory
	{
		TemplateItem Create(TokenContext tokenContext);
	}
}
