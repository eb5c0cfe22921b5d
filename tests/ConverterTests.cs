/*
 * Checks how values turn into text: default formats for each type, overrides through
 * ConverterSettings, named converter pipes with arguments, and a custom converter registered for
 * decimal. Every case formats under the invariant culture, so the expected strings hold on any
 * machine.
 */
using System;
using System.Globalization;
using Xunit;
using Zennotec.Projects.PBars.Pipes;
using Zennotec.Projects.PBars.Pipes.Converters;
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Tests
{
    public class ConverterTests
    {
        /// <summary>
        /// One member of each converted type, separated by '|' so that each result can be read off
        /// in order.
        /// </summary>
        private const string AllTypes = "{{Total}}|{{Small}}|{{Price}}|{{Paid}}|{{Due}}|{{Id}}|{{When}}|{{WhenOffset}}|{{Duration}}";

        private static readonly object Model = new
        {
            Total = 12345,
            Small = (sbyte)3,
            Price = 1.5m,
            Paid = true,
            Due = false,
            Id = new Guid("0f8fad5b-d9cb-469f-a165-70867728950e"),
            When = new DateTime(2026, 12, 13, 14, 5, 0),
            WhenOffset = new DateTimeOffset(2026, 12, 13, 14, 5, 0, TimeSpan.FromHours(1)),
            Duration = new TimeSpan(1, 2, 3)
        };

        /// <summary>
        /// The attribute gives the pipe name used in templates and the value type it converts. Once
        /// the pipe is added to CustomConverters, it becomes the default for decimal values.
        /// </summary>
        [ConverterPipe("Money", typeof(decimal))]
        public class MoneyConverterPipe : ConverterPipe
        {
            public MoneyConverterPipe(IUtilities utilities, CompilerOptions compilerOptions, string expression)
                : base(utilities, compilerOptions, expression)
            {
            }

            protected override PipeParameter[] Parameters
            {
                // Format is an optional literal with no default, so GetFormatExpression falls back
                // to 0.00 when the template gives none.
                get { return new[] { PipeParameter.Optional("Format", null, ParameterType.Literal) }; }
            }

            public override object Evaluate(object input, PipeContext context)
            {
                // Formats with the configured culture and appends the currency text: 1.5m with no
                // argument gives 1.50 EUR, and with 0.0 it gives 1.5 EUR.
                return string.Format(m_CompilerOptions.ConverterSettings.FormatCulture, "{0:" + GetFormatExpression(context, "0.00") + "} EUR", input);
            }
        }

        private static CompilerOptions Invariant()
        {
            var options = new CompilerOptions();
            options.ConverterSettings.FormatCulture = CultureInfo.InvariantCulture;
            return options;
        }

        [Fact]
        public void ValuesConvertByTypeUnderConverterSettings()
        {
            // Defaults: integers get thousands separators, decimals two places, true prints as X
            // and false as a single space, dates show without time, and time spans show as
            // hh:mm:ss.
            Assert.Equal("12,345|3|1.50|X| |0f8fad5b-d9cb-469f-a165-70867728950e|12/13/2026|12/13/2026|01:02:03\r\n",
                Template.Render(AllTypes, Model, Invariant()));

            var options = Invariant();
            ConverterSettings settings = options.ConverterSettings;
            settings.IntegerFormatString = "0000";
            settings.DecimalFormatString = "0.0";
            settings.BooleanTrueValue = "yes";
            settings.BooleanFalseValue = "no";
            settings.GuidFormatString = "N";
            settings.DateTimeFormatString = "yyyy-MM-dd HH:mm";
            settings.DateTimeOffsetFormatString = "yyyy-MM-dd zzz";
            settings.TimeSpanFormatString = @"h\:mm";
            // The integer format applies to the sbyte too, so 3 becomes 0003, while 12345 already
            // has more than four digits.
            Assert.Equal("12345|0003|1.5|yes|no|0f8fad5bd9cb469fa16570867728950e|2026-12-13 14:05|2026-12-13 +01:00|1:02\r\n",
                Template.Render(AllTypes, Model, options));
        }

        [Fact]
        public void NamedConverterPipesTakeArguments()
        {
            // A quoted argument is one literal, and BooleanConverter takes the true text then the
            // false text. PadRight 8 cuts the 32-character N-format Guid down to 8 characters.
            Assert.Equal("12345.0|03|1.500|2026|0f8fad5b|yes|no\r\n", Template.Render(
                "{{Total | IntegerConverter \"0.0\"}}|{{Small | SByteConverter 00}}|{{Price | DecimalConverter 0.000}}|"
                + "{{When | DateTimeConverter yyyy}}|{{Id | GuidConverter N | PadRight 8}}|"
                + "{{Paid | BooleanConverter yes no}}|{{Due | BooleanConverter yes no}}",
                Model, Invariant()));
            // The namespace-qualified name resolves the same pipe, and each use keeps its own
            // argument.
            Assert.Equal("1.5|1.500\r\n", Template.Render("{{Price | System.DecimalConverter 0.0}}|{{Price | System.DecimalConverter 0.000}}", Model, Invariant()));
        }

        [Fact]
        public void CustomConverterTakesTheTypeDefaultAndItsName()
        {
            var options = Invariant();
            options.ConverterSettings.CustomConverters.Add(typeof(MoneyConverterPipe));

            // Money now formats every decimal by default, the built-in DecimalConverter stays
            // callable by name, and integers are untouched.
            Assert.Equal("1.50 EUR|1.5 EUR|1.500|12,345\r\n",
                Template.Render("{{Price}}|{{Price | Money 0.0}}|{{Price | DecimalConverter 0.000}}|{{Total}}", Model, options));
        }
    }
}
