/*
 * Public read-only lookup of template source text by template name.
 */
using Zennotec.Projects.PBars.Compiler;

namespace Zennotec.Projects.PBars.Templates
{
	public interface ITemplateRegistry
	{
		string this[string templateName] { get; }
	}
}
