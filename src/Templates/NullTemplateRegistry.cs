/*
 * A template registry whose every lookup throws NotSupportedException, so any child template
 * request fails with a hint to configure a registry.
 */
using System;

namespace Zennotec.Projects.PBars.Templates
{
    internal class NullTemplateRegistry : ITemplateRegistry
    {
        public NullTemplateRegistry()
        {
        }
        public string this[string templateName]
        {
            get
            {
                throw new NotSupportedException("Specify a template registry in the compiler options to have child template support.");
            }
        }
    }
}
