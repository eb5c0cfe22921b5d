/*
 * Contract for turning template source text into a ParsedTemplate.
 */
namespace Zennotec.Projects.PBars.Compiler
{
	internal interface ITemplateParser
	{
		ParsedTemplate Parse(string template);
	}
}
