/*
 * Describes one pipe parameter: its name, the ParameterType forms it accepts, an optional default
 * text and whether it is mandatory. Instances come only from the two factory methods and are
 * read-only afterwards.
 */
using System;

namespace Zennotec.Projects.PBars.Pipes
{
    public class PipeParameter
    {
        public static PipeParameter Mandatory(string name, params ParameterType[] type)
        {
            return new PipeParameter(name, type, null, true);
        }
        public static PipeParameter Optional(string name, string defaultValue, params ParameterType[] type)
        {
            return new PipeParameter(name, type, defaultValue, false);
        }
        private PipeParameter(string name, ParameterType[] type, string defaultValue, bool isMandatory)
        {
            this.Name = name;
            this.Type = type;
            this.DefaultValue = defaultValue;
            this.IsMandatory = isMandatory;
        }
        public string Name { get; private set; }
        /// <summary>
        /// Holds all accepted forms, for example both Literal and Expression.
        /// </summary>
        public ParameterType[] Type { get; private set; }
        public string DefaultValue { get; private set; }
        public bool IsMandatory { get; private set; }
    }
}
