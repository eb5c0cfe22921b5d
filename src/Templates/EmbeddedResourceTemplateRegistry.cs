using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Zennotec.Projects.PBars.Templates
{
    /// <summary>
    /// A template registry that loads templates from manifest resources.
    /// </summary>
    public class EmbeddedResourceTemplateRegistry : ITemplateRegistry
    {
        // The type to use as the basis for locating a resource
        private Type m_BaseType;
        /// <summary>
        /// Creates a new instance of <see cref="EmbeddedResourceTemplateRegistry"/>.
        /// </summary>
        /// <param name="baseType">The type to use as the basis for locating a resource.</param>
        public EmbeddedResourceTemplateRegistry(Type baseType)
        {
            m_BaseType = baseType;
        }
        /// <summary>
        /// Loads the template with the specified name from a manifest resource.
        /// </summary>
        public string this[string templateName]
        {
            get 
            {
                // NOTE: Slashes in the template name are converted to dots,
                //  e.g. 'folder/mytemplate.html' becomes 'folder.mytemplate.html' that can be resolved as a manifest resource
                var stream = m_BaseType.Assembly.GetManifestResourceStream(m_BaseType, templateName.Replace('/', '.'));
                if (stream == null)
                {
                    throw new InvalidOperationException("Could not find resource '" + templateName + "'.");
                }
                // Disposing the reader also closes the resource stream.
                using (var sr = new StreamReader(stream))
                {
                    return sr.ReadToEnd();
                }
            }
        }
    }
}
