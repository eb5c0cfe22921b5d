/*
 * Checks the block tags: {{#if}} with {{#else}}, {{#each}} with its index and position pipes,
 * nested loops reading the outer index, and {{#with}}. Each case renders an anonymous model
 * through the Template helper and compares the whole output.
 */
using System.Collections.Generic;
using System.Globalization;
using Xunit;

namespace Zennotec.Projects.PBars.Tests
{
    public class BlockTests
    {
        private static readonly object Model = new
        {
            Title = "T",
            Customer = "Ann",
            Paid = false,
            Address = new { City = "Oslo" },
            Missing = (string)null,
            Empty = "",
            None = new object[0],
            Numbers = new int[0],
            Some = new[] { 4 },
            Items = new[] { new { Name = "a" }, new { Name = "b" }, new { Name = "c" } },
            Zero = 0,
            Small = (short)2
        };

        [Fact]
        public void IfElseFollowsTruthiness()
        {
            string template = "";
            foreach (string name in new[] { "Address", "Missing", "Empty", "None", "Numbers", "Some", "Items", "Zero", "Small", "Missing | Not", "Small | Not" })
            {
                template += "{{#if " + name + "}}1{{#else}}0{{/if}}";
            }
            // One digit per name, in order: the nested object, the non-empty arrays and the short
            // 2 count as true. Null, the empty string, the empty arrays and 0 count as false, and
            // Not inverts the result.
            Assert.Equal("10000110110\r\n", Template.Render(template, Model));

            // Lines holding only a block tag, even an indented one, produce no output line.
            Assert.Equal("due\r\nend\r\n", Template.Render("{{#if Paid}}\npaid\n  {{#else}}\ndue\n{{/if}}\nend", Model));
            Assert.Equal("paid\r\n", Template.Render("{{#if Title}}\npaid\n{{/if}}", Model));
        }

        [Fact]
        public void EachIteratesWithPositionPipes()
        {
            // Index counts from 0, Even matches items 0 and 2, and Odd matches item 1. Title is
            // not on an item, so it is found on the outer model.
            Assert.Equal("0aFeT;1boT;2cLeT;\r\n", Template.Render(
                "{{#each Items}}{{#index}}{{Name}}{{#if (this) | IsFirst}}F{{/if}}{{#if (this) | IsLast}}L{{/if}}"
                + "{{#if (this) | Even}}e{{/if}}{{#if (this) | Odd}}o{{/if}}{{Title}};{{/each}}", Model));
            // Count gives 3, Reverse iterates c, b, a, and a loop over an empty array renders
            // nothing.
            Assert.Equal("3 cba []\r\n", Template.Render("{{Items | Count}} {{#each Items | Reverse}}{{Name}}{{/each}} [{{#each None}}x{{/each}}]", Model));
            Assert.Equal("a\r\nb\r\nc\r\n", Template.Render("{{#each Items}}\n{{Name}}\n{{/each}}", Model));
        }

        [Fact]
        public void EachOverValueTypesAndNestedPaths()
        {
            var model = new
            {
                Title = "T",
                Prices = new[] { 1.5m, 2m },
                Counts = new List<int> { 7, 8, 9 },
                Account = new { Items = new[] { new { Name = "cup" }, new { Name = "mug" } } },
                Accounts = new[] { new { Items = new[] { new { Name = "a1" }, new { Name = "a2" } } }, new { Items = new[] { new { Name = "b1" } } } }
            };
            var options = new CompilerOptions();
            options.ConverterSettings.FormatCulture = CultureInfo.InvariantCulture;

            // Under the invariant culture the default decimal format prints 1.5m as 1.50, and a
            // List<int> iterates like an array.
            Assert.Equal("0:1.50T 1:2.00T |2|2.00 1.50 |789L\r\n", Template.Render(
                "{{#each Prices}}{{#index}}:{{(this)}}{{Title}} {{/each}}|{{Prices | Count}}|{{#each Prices | Reverse}}{{(this)}} {{/each}}|"
                + "{{#each Counts}}{{(this)}}{{#if (this) | IsLast}}L{{/if}}{{/each}}", model, options));
            // (parent).#index reads the outer loop's index, giving the outer.inner pairs 0.0, 0.1
            // and 1.0.
            Assert.Equal("0cup;1mug;|0.0a1 0.1a2 1.0b1 \r\n", Template.Render(
                "{{#each Account.Items}}{{#index}}{{Name}};{{/each}}|"
                + "{{#each Accounts}}{{#each Items}}{{(parent).#index}}.{{#index}}{{Name}} {{/each}}{{/each}}", model, options));
        }

        [Fact]
        public void SiblingLoopsEachCountFromZero()
        {
            // The second loop restarts at index 0 and works out its own first and last items.
            Assert.Equal("0F12L|0F12L\r\n", Template.Render(
                "{{#each Items}}{{#index}}{{#if (this) | IsFirst}}F{{/if}}{{#if (this) | IsLast}}L{{/if}}{{/each}}|"
                + "{{#each Items}}{{#index}}{{#if (this) | IsFirst}}F{{/if}}{{#if (this) | IsLast}}L{{/if}}{{/each}}", Model));
        }

        [Fact]
        public void WithRendersAgainstItsObject()
        {
            Assert.Equal("Oslo\r\nT\r\n", Template.Render("{{#with Address}}\n{{City}}\n{{Title}}\n{{/with}}", Model));
            // With a string, (this) is the string itself, and Title still resolves from the outer
            // model.
            Assert.Equal("Ann/T\r\n", Template.Render("{{#with Customer}}{{(this)}}/{{Title}}{{/with}}", Model));
        }
    }
}
