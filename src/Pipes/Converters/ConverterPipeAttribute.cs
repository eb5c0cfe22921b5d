using System;

namespace Zennotec.Projects.PBars.Pipes.Converters
{
    /// <summary>
    /// This attribute is the magic that determines which built-in pipes to use.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ConverterPipeAttribute : Attribute
    {
        /// <summary>
        /// One class may carry several of these, one per name and source type it serves.
        /// </summary>
        public ConverterPipeAttribute(string name, Type source)
        {
            Name = name;
            Source = source;
        }

        public string Name { get; private set; }

        public Type Source { get; private set; }
    }
}
