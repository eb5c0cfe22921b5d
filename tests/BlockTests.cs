using Xunit;

namespace Zennotec.Projects.PBars.Tests
{
    public class BlockTests
    {
        private static readonly object Model = new
        {
            Title = "T",
            Paid = false,
            Address = new { City = "Oslo" },
            Missing = (string)null,
            Empty = "",
            None = new object[0],
            Numbers = new int[0],
            Items = new[] { new { Name = "a" }, new { Name = "b" }, new { Name = "c" } },
            Zero = 0,
            Small = (short)2
        };

        [Fact]
        public void IfElseFollowsTruthiness()
        {
            string template = "";
            foreach (string name in new[] { "Address", "Missing", "Empty", "None", "Numbers", "Items", "Zero", "Small", "Missing | Not", "Small | Not" })
            {
                template += "{{#if " + name + "}}1{{#else}}0{{/if}}";
            }
            Assert.Equal("1000010110\r\n", Template.Render(template, Model));

            Assert.Equal("due\r\nend\r\n", Template.Render("{{#if Paid}}\npaid\n  {{#else}}\ndue\n{{/if}}\nend", Model));
            Assert.Equal("paid\r\n", Template.Render("{{#if Title}}\npaid\n{{/if}}", Model));
        }

        [Fact]
        public void EachIteratesWithPositionPipes()
        {
            Assert.Equal("0aFeT;1boT;2cLeT;\r\n", Template.Render(
                "{{#each Items}}{{#index}}{{Name}}{{#if (this) | IsFirst}}F{{/if}}{{#if (this) | IsLast}}L{{/if}}"
                + "{{#if (this) | Even}}e{{/if}}{{#if (this) | Odd}}o{{/if}}{{Title}};{{/each}}", Model));
            Assert.Equal("3 cba []\r\n", Template.Render("{{Items | Count}} {{#each Items | Reverse}}{{Name}}{{/each}} [{{#each None}}x{{/each}}]", Model));
            Assert.Equal("a\r\nb\r\nc\r\n", Template.Render("{{#each Items}}\n{{Name}}\n{{/each}}", Model));
        }

        [Fact]
        public void SiblingLoopsEachCountFromZero()
        {
            Assert.Equal("0F12L|0F12L\r\n", Template.Render(
                "{{#each Items}}{{#index}}{{#if (this) | IsFirst}}F{{/if}}{{#if (this) | IsLast}}L{{/if}}{{/each}}|"
                + "{{#each Items}}{{#index}}{{#if (this) | IsFirst}}F{{/if}}{{#if (this) | IsLast}}L{{/if}}{{/each}}", Model));
        }

        [Fact]
        public void WithRendersAgainstItsObject()
        {
            Assert.Equal("Oslo\r\nT\r\n", Template.Render("{{#with Address}}\n{{City}}\n{{Title}}\n{{/with}}", Model));
        }
    }
}
