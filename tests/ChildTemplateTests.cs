/*
 * Checks {{#template}} against three registries: files under a folder, embedded resources beside a
 * type, and a caller's own ITemplateRegistry. It also checks the error raised when no registry is
 * set. Most cases share one loop template, whose row child renders against each item and whose
 * title child receives (parent), the outer model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;
using Zennotec.Projects.PBars.Templates;

namespace Zennotec.Projects.PBars.Tests
{
    public class ChildTemplateTests
    {
        /// <summary>
        /// Each item renders folder/row.html with the item as its model, then title.html with
        /// (parent), which is the outer model holding Title.
        /// </summary>
        private const string RowsTemplate = "{{#each Items}}\n{{#template \"folder/row.html\"}}\n{{#template \"title.html\" (parent)}}\n{{/each}}";

        private static readonly object Model = new { Title = "T", Items = new[] { new { Name = "a" }, new { Name = "b" } } };

        private class DictionaryRegistry : ITemplateRegistry
        {
            /// <summary>
            /// Public so a test can fill it directly; a missing name makes the indexer throw the
            /// dictionary's KeyNotFoundException.
            /// </summary>
            public Dictionary<string, string> Templates = new Dictionary<string, string>();

            public string this[string templateName]
            {
                get { return Templates[templateName]; }
            }
        }

        [Fact]
        public void FileSystemRegistryReadsTemplatesAtRootAndInSubfolders()
        {
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(root, "folder"));
            File.WriteAllText(Path.Combine(root, "title.html"), "<{{Title}}>");
            File.WriteAllText(Path.Combine(root, "folder", "row.html"), "[{{#index}}{{Name}}]");
            var options = new CompilerOptions { TemplateRegistry = new FileSystemTemplateRegistry(root) };

            // The child sees the loop position, so the {{#index}} in row.html prints 0 and then 1.
            Assert.Equal("[0a]\r\n<T>\r\n[1b]\r\n<T>\r\n", Template.Render(RowsTemplate, Model, options));
            // A missing file surfaces as an InvalidOperationException that carries the file error
            // text.
            Assert.Contains("Could not find file", Assert.Throws<InvalidOperationException>(
                () => Template.Render("{{#template \"folder/none.html\"}}", Model, options)).Message);
            Directory.Delete(root, true);
        }

        [Fact]
        public void EmbeddedResourceRegistryFindsResourcesBesideAType()
        {
            var options = new CompilerOptions { TemplateRegistry = new EmbeddedResourceTemplateRegistry(typeof(ChildTemplateTests)) };

            // Resources are looked up relative to the given type, and the expected output puts
            // each item's name in brackets.
            Assert.Equal("[a]\r\n[b]\r\n", Template.Render("{{#each Items}}\n{{#template \"folder/row.html\"}}\n{{/each}}", Model, options));
            // A missing resource also surfaces as an InvalidOperationException, and its message
            // names the resource.
            Assert.Contains("Could not find resource 'none.html'", Assert.Throws<InvalidOperationException>(
                () => Template.Render("{{#template \"none.html\"}}", Model, options)).Message);
        }

        [Fact]
        public void CallersRegistryServesTemplates()
        {
            var registry = new DictionaryRegistry();
            registry.Templates["folder/row.html"] = "({{Name}})";
            registry.Templates["title.html"] = "{{Title | ToLower}}";

            // The registry's strings are compiled like files, so pipes such as ToLower work inside
            // them.
            Assert.Equal("(a)\r\nt\r\n(b)\r\nt\r\n", Template.Render(RowsTemplate, Model, new CompilerOptions { TemplateRegistry = registry }));
        }

        [Fact]
        public void WithoutRegistryChildTemplatesAreNotSupported()
        {
            // With no TemplateRegistry set, a {{#template}} tag fails with NotSupportedException.
            Assert.Throws<NotSupportedException>(() => Template.Render("{{#template \"title.html\"}}", Model));
        }
    }
}
