/*
 * Read-only lookup of parsed templates by template name.
 */
using Zennotec.Projects.PBars.Compiler;

namespace Zennotec.Projects.PBars.Templates
{
	internal interface IParsedTemplateRegistry
	{
		ParsedTemplate this[string templateName] { get; }
	}
}
