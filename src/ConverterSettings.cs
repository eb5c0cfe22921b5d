using System;
using System.Collections.Generic;
using System.Globalization;

namespace Zennotec.Projects.PBars
{
    /// <summary>
    /// Options for how to do formatting in strings, integers, dates, custom classes, etc
    /// </summary>
    public class ConverterSettings
    {
        /// <summary>
        /// Defaults: decimals as "0.00", integers with group separators, booleans as "X" or a
        /// single space, dates in the culture's short pattern.
        /// </summary>
        public ConverterSettings()
        {
            CustomConverters = new List<Type>();
            // Captured when the settings are built, not at render time.
            FormatCulture = CultureInfo.CurrentCulture;
            DecimalFormatString = "0.00";
            IntegerFormatString = "#,0";
            BooleanTrueValue = "X";
            BooleanFalseValue = " ";
            GuidFormatString = "D";
            DateTimeFormatString = "d";
            DateTimeOffsetFormatString = "d";
            // Verbatim string so the format's escaped colons reach TimeSpan formatting intact.
            TimeSpanFormatString = @"hh\:mm\:ss";
        }

        /// <summary>
        /// Custom culture used to format numbers and dates
        /// </summary>
        public CultureInfo FormatCulture { get; set; }

        /// <summary>
        /// Booleans are printed as the values of these strings.
        /// </summary>
        public string BooleanTrueValue { get; set; }
        public string BooleanFalseValue { get; set; }

        /// <summary>
        /// Formatting of decimal numbers
        /// </summary>
        public string DecimalFormatString { get; set; }

        /// <summary>
        /// Formatting of Guids
        /// </summary>
        public string GuidFormatString { get; set; }

        /// <summary>
        /// Formatting of integers
        /// </summary>
        public string IntegerFormatString { get; set; }

        /// <summary>
        /// Formatting of DateTime values
        /// </summary>
        public string DateTimeFormatString { get; set; }

        /// <summary>
        /// Formatting of DateTimeOffset values
        /// </summary>
        public string DateTimeOffsetFormatString { get; set; }

        /// <summary>
        /// Formatting of TimeSpan values
        /// </summary>
        public string TimeSpanFormatString { get; set; }

        /// <summary>
        /// Custom formatter pipes
        /// </summary>
        public List<Type> CustomConverters { get; private set; }
    }
}
