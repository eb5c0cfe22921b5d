/*
 * Builds compiler options whose child templates are read from a templates folder next to the
 * running program. It then compiles a template joined from lines and writes it to the console,
 * rendered against one order. The template upper-cases the customer, renders a child template once
 * for each item inside the list, and picks a closing line by the Paid flag.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Zennotec.Projects.PBars;
using Zennotec.Projects.PBars.Templates;

namespace Example
{
    public class Item
    {
        public string Name { get; set; }
        public decimal Price { get; set; }
    }

    public class Order
    {
        public string Customer { get; set; }
        public bool Paid { get; set; }
        public List<Item> Items { get; set; }
    }

    /// <summary>
    /// Compiles a template with a loop, a condition, a pipe and a child template read from the
    /// templates folder beside the program, and prints it rendered against a small order.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var options = new CompilerOptions
            {
                TemplateRegistry = new FileSystemTemplateRegistry(Path.Combine(AppContext.BaseDirectory, "templates"))
            };
            // Values are formatted under the invariant culture, so the output does not change with
            // the machine's culture settings.
            options.ConverterSettings.FormatCulture = CultureInfo.InvariantCulture;

            string template = string.Join("\n",
                "Order for {{Customer | ToUpper}}",
                "<ul>",
                "{{#each Items}}",
                "{{#template \"row.html\"}}",
                "{{/each}}",
                "</ul>",
                "{{#if Paid}}",
                "Paid, thank you.",
                "{{#else}}",
                "Payment is due.",
                "{{/if}}");

            var order = new Order
            {
                Customer = "Ada Lovelace",
                Paid = false,
                Items = new List<Item>
                {
                    new Item { Name = "Pen", Price = 1.5m },
                    new Item { Name = "Notebook", Price = 4.25m }
                }
            };

            // The template is compiled once into a renderer, and the model is passed only at
            // Render.
            Console.Write(new PBarsCompiler(options).Compile(template).Render(order));
        }
    }
}
