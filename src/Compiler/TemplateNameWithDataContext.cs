/*
 * An immutable pair of a template name and the data object to render that template with, both set
 * once in the constructor.
 */
namespace Zennotec.Projects.PBars.Compiler
{
	internal class TemplateNameWithDataContext
	{
		public TemplateNameWithDataContext(string templateName, object dataContext)
		{
			TemplateName = templateName;
			DataContext = dataContext;
		}

		public string TemplateName
		{
			get;
			private set;
		}

		public object DataContext
		{
			get;
			private set;
		}
	}
}
