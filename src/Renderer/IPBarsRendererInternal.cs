/*
 * Internal renderer contract: initialized with a ParsedTemplate, then renders against an
 * IDataContext as well as a plain object.
 */
using Zennotec.Projects.PBars.Compiler;
using Zennotec.Projects.PBars.Data;

namespace Zennotec.Projects.PBars.Renderer
{
	internal interface IPBarsRendererInternal : IPBarsRenderer
	{
		void Initialize(ParsedTemplate parsedTemplate);
		string Render(IDataContext dataContext);
	}
}
