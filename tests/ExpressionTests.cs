/*
 * Checks expressions and literal text: dotted paths, (parent) steps, line joining and tab
 * expansion. It also covers string pipes with literal and [member] arguments, the encoders and the
 * AutoEncoder option, a custom pipe from CompilerOptions, and errors raised at compile and render
 * time.
 */
using System;
using Xunit;
using Zennotec.Projects.PBars.Pipes;
using Zennotec.Projects.PBars.Pipes.Encoders;
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Tests
{
    public class ExpressionTests
    {
        private static readonly object Model = new
        {
            Name = "Acme",
            Fill = "#",
            Width = 9,
            Padded = "  x  ",
            Html = "<b>&",
            Query = "a b&c",
            Customer = new { Address = new { City = "Oslo" } }
        };

        /// <summary>
        /// A test pipe that repeats its string input. Times is an optional literal defaulting to
        /// "1", and it is parsed as an int on each evaluation.
        /// </summary>
        public class RepeatPipe : Pipe
        {
            public RepeatPipe(IUtilities utilities, string expression)
                : base(utilities, expression)
            {
            }

            protected override PipeParameter[] Parameters
            {
                get { return new[] { PipeParameter.Optional("Times", "1", ParameterType.Literal) }; }
            }

            public override object Evaluate(object input, PipeContext context)
            {
                int times = int.Parse((string)GetParameterValue(context, "Times"));
                return string.Concat(System.Linq.Enumerable.Repeat((string)input, times));
            }
        }

        [Fact]
        public void DataExpressionsAndLiteralText()
        {
            // Each \n in the template becomes CRLF in the output.
            Assert.Equal("City: Oslo\r\nnext\r\n", Template.Render("City: {{Customer.Address.City}}\nnext", Model));
            // Inside with on Customer.Address, two (parent) steps reach the model's Name. A plain
            // Name, which is not found on Address, also falls back to it.
            Assert.Equal("Oslo Acme Acme\r\n",
                Template.Render("{{#with Customer.Address}}{{City}} {{(parent).(parent).Name}} {{Name}}{{/with}}", Model));
            // A backslash before a newline joins the two lines.
            Assert.Equal("joined\r\n", Template.Render("jo\\\nined", Model));

            // By default one tab becomes four spaces; TabWidth sets the count, and
            // ConvertTabsToSpaces = false keeps the tab.
            Assert.Equal("a    b\r\n", Template.Render("a\tb", Model));
            Assert.Equal("a  b\r\n", Template.Render("a\tb", Model, new CompilerOptions { TabWidth = 2 }));
            Assert.Equal("a\tb\r\n", Template.Render("a\tb", Model, new CompilerOptions { ConvertTabsToSpaces = false }));
        }

        [Fact]
        public void StringPipesTakeParameters()
        {
            // The second argument is the fill character, a space by default. Center 2 truncates
            // Acme to Ac, and [Fill] reads the fill from the model.
            Assert.Equal("**Acme|Acme  |--Acme--|Ac|##Acme\r\n",
                Template.Render("{{Name | PadLeft 6 *}}|{{Name | PadRight 6}}|{{Name | Center 8 -}}|{{Name | Center 2}}|{{Name | PadLeft 6 [Fill]}}", Model));
            // The overflow flag keeps a value longer than the width instead of cutting it.
            Assert.Equal("Acme|x|ACME|acme\r\n",
                Template.Render("{{Name | PadLeft 2 x overflow}}|{{Padded | Trim}}|{{Name | ToUpper}}|{{Name | ToLower}}", Model));
            // [Width] gives 9, so PadLeft adds five spaces, and Center splits the five fill
            // characters two to the left and three to the right.
            Assert.Equal("[     Acme][--Acme---]\r\n", Template.Render("[{{Name | PadLeft [Width]}}][{{Name | Center [Width] -}}]", Model));
        }

        [Fact]
        public void EncodersAndAutoEncoder()
        {
            // UrlEncode turns the space into + and the & into %26.
            Assert.Equal("&lt;b&gt;&amp; a+b%26c\r\n", Template.Render("{{Html | HtmlEncode}} {{Query | UrlEncode}}", Model));

            var options = new CompilerOptions { AutoEncoder = typeof(HtmlEncodePipe) };
            // The auto encoder applies to every output, and Raw skips it for one expression.
            Assert.Equal("&lt;b&gt;&amp; <b>&\r\n", Template.Render("{{Html}} {{Html | Raw}}", Model, options));
        }

        [Fact]
        public void CustomPipeFromCompilerOptions()
        {
            var options = new CompilerOptions();
            options.CustomPipes["Repeat"] = typeof(RepeatPipe);

            // Repeat without an argument uses the default of 1.
            Assert.Equal("AcmeAcmeAcme Acme\r\n", Template.Render("{{Name | Repeat 3}} {{Name | Repeat}}", Model, options));
        }

        [Fact]
        public void MalformedTemplatesGiveClearErrors()
        {
            var compiler = new PBarsCompiler();

            // An unknown pipe name is reported with the Pipe suffix added.
            Assert.Contains("'NopePipe'", Assert.Throws<InvalidOperationException>(() => compiler.Compile("{{Name | Nope}}")).Message);
            Assert.Contains("unclosed quotes", Assert.Throws<InvalidOperationException>(() => compiler.Compile("{{Name | PadLeft 5 \"*}}")).Message);
            // Block errors name the mismatched tags and the line, counted from 1.
            Assert.Contains("{{/each}} without matching {{#each}} in line 2",
                Assert.Throws<InvalidOperationException>(() => compiler.Compile("{{#if Name}}\nx{{/each}}")).Message);
            Assert.Contains("{{#else}} without matching {{#if}}",
                Assert.Throws<InvalidOperationException>(() => compiler.Compile("{{#each Items}}{{#else}}{{/each}}")).Message);
            Assert.Contains("did not close all", Assert.Throws<InvalidOperationException>(() => compiler.Compile("{{#if Name}}\nx")).Message);

            // A missing mandatory parameter passes compilation and only fails at Render.
            var renderer = compiler.Compile("{{Name | PadLeft}}");
            Assert.Contains("'Width' is mandatory", Assert.Throws<ArgumentException>(() => renderer.Render(Model)).Message);
        }
    }
}
