/*
 * Caches parsed templates by name: the first request reads text from the store and parses it, and
 * later requests return that same ParsedTemplate.
 */
using System.Collections.Generic;
using Zennotec.Projects.PBars.Compiler;

namespace Zennotec.Projects.PBars.Templates
{
    internal class ParsedTemplateRegistry : IParsedTemplateRegistry
    {
        private ITemplateRegistry m_Store;
        private ITemplateParser m_TemplateParser;
        private Dictionary<string, ParsedTemplate> m_Cache;
        public ParsedTemplateRegistry(ITemplateRegistry store, ITemplateParser templateParser)
        {
            m_Store = store;
            m_TemplateParser = templateParser;
            m_Cache = new Dictionary<string, ParsedTemplate>();
        }
        public ParsedTemplate this[string templateName]
        {
            get
            {
                ParsedTemplate parsedTemplate;
                // Keys compare case-sensitively, so a.html and A.html are parsed and cached
                // separately.
                if (!m_Cache.TryGetValue(templateName, out parsedTemplate))
                {
                    // Parse it if not already cached
                    parsedTemplate = m_TemplateParser.Parse(m_Store[templateName]);
                    // Stored only after a successful read and parse; an exception leaves the cache
                    // unchanged.
                    m_Cache[templateName] = parsedTemplate;
                }
                return parsedTemplate;
            }
        }
    }
}
