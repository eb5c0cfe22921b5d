/*
 * Registers converter pipe types in the TinyIoC container as IPipe, with a new instance on each
 * resolve, under names built from each type's ConverterPipeAttribute instances. Custom converters
 * are processed before the built-in ones. So when a custom and a built-in type claim the same
 * source type, the custom type keeps the source-based name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Zennotec.Projects.PBars.Util;
using TinyIoC;

namespace Zennotec.Projects.PBars.Pipes.Converters
{
    internal class ConverterPipeInstaller : IInstaller
    {
        /// <summary>
        /// Array of the builtin converters types.
        /// If you want to add another one, add it here.
        /// </summary>
        private readonly Type[] StandardConverters =
        {
            typeof(BooleanConverterPipe),
            typeof(NumberConverterPipe),
            typeof(GuidConverterPipe),
            typeof(DateTimeConverterPipe)
        };

        public ConverterPipeInstaller(IEnumerable<Type> customConverterPipes)
        {
            // The custom sequence is copied once here, so later changes to it are not seen.
            m_CustomConverterPipes = customConverterPipes.ToArray();
        }

        public void Install(TinyIoCContainer container)
        {
            // register our formatter pipes.
            var registeredNames = new HashSet<string>();
            // Concatenation order decides which type claims a source-type name first.
            var allConverters = m_CustomConverterPipes.Concat(StandardConverters);

            foreach (var converterType in allConverters)
            {
                // Inherited attributes count too, and a type with several attributes is registered
                // under the names from each one.
                var allAttributes = converterType.GetCustomAttributes(typeof(ConverterPipeAttribute), true).Cast<ConverterPipeAttribute>();
                foreach (var attr in allAttributes)
                {
                    // Formatting a Type gives its full name, so typeof(bool) yields
                    // "System.BooleanConverterPipe"; the HashSet lets only the first type for a
                    // source register under that name.
                    string defaultName = string.Format(CultureInfo.InvariantCulture, "{0}ConverterPipe", attr.Source);
                    if (!registeredNames.Contains(defaultName))
                    {
                        container.Register(typeof(IPipe), converterType, defaultName).AsMultiInstance();
                        registeredNames.Add(defaultName);
                    }

                    // Also registered under the attribute's own name, e.g. "DecimalConverterPipe".
                    container.Register(typeof(IPipe), converterType, attr.Name + "Pipe").AsMultiInstance();
                }
            }
        }

        Type[] m_CustomConverterPipes;
    }
}
