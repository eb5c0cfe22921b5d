using System;
using System.Collections.Generic;
using Zennotec.Projects.PBars.Templates;

namespace Zennotec.Projects.PBars
{
    public class CompilerOptions
    {
        public CompilerOptions()
        {
            // The defaults leave AutoEncoder null, TabWidth at 4 and tab conversion on.
            this.TemplateRegistry = new NullTemplateRegistry();
            this.CustomPipes = new Dictionary<string, Type>();
            this.ConvertTabsToSpaces = true;
            this.TabWidth = 4;
            this.ConverterSettings = new ConverterSettings();
        }

        /// <summary>
        /// Where our templates come from.
        /// </summary>
        public ITemplateRegistry TemplateRegistry { get; set; }

        /// <summary>
        /// We have a BAKED IN pipe collection.
        /// These are OPEN FOR REGISTRATION too.
        /// </summary>
        public IDictionary<string, Type> CustomPipes { get; set; }

        /// <summary>
        /// Which type of encoder we should use to make the templates xml-safe etc.
        /// </summary>
        public Type AutoEncoder { get; set; }

        /// <summary>
        /// Whether we convert tabs to TabWidth spaces before rendering
        /// </summary>
        public bool ConvertTabsToSpaces { get; set; }

        /// <summary>
        /// When converting tabs to spaces, the number of spaces to use. This defaults to 4.
        /// </summary>
        public int TabWidth { get; set; }

        /// <summary>
        /// Allow formatting of templates in sensible ways!
        /// </summary>
        public ConverterSettings ConverterSettings { get; private set; }
    }
}
