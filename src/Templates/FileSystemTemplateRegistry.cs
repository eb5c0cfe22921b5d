/*
 * Loads template text from files under a root directory, mapping the slash-separated template name
 * onto a platform path.
 */
using System;
using System.IO;

namespace Zennotec.Projects.PBars.Templates
{
    public class FileSystemTemplateRegistry : ITemplateRegistry
    {
        private string m_RootDirectory;
        public FileSystemTemplateRegistry(string rootDirectory)
        {
            m_RootDirectory = rootDirectory;
        }
        public string this[string templateName]
        {
            get 
            {
                // NOTE: The path has forward slashes '/', replace those
                string templatePath = Path.Combine(m_RootDirectory, templateName.Replace('/', Path.DirectorySeparatorChar));
                // A missing file throws InvalidOperationException naming the full combined path;
                // otherwise the whole file is read as text.
                if (!File.Exists(templatePath))
                {
                    throw new InvalidOperationException("Could not find file '" + templatePath + "'.");
                }
                return File.ReadAllText(templatePath);
            }
        }
    }
}
