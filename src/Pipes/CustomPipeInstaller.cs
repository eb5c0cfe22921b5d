/*
 * Registers caller-supplied pipe types in the container as IPipe under their key plus Pipe, the
 * name form that PipeFactory.CreatePipe resolves.
 */
using System;
using System.Collections.Generic;
using Zennotec.Projects.PBars.Util;
using TinyIoC;

namespace Zennotec.Projects.PBars.Pipes
{
    internal class CustomPipeInstaller : IInstaller
    {
        private IDictionary<string, Type> m_CustomPipes;
        public CustomPipeInstaller(IDictionary<string, Type> customPipes)
        {
            m_CustomPipes = customPipes;
        }
        public void Install(TinyIoCContainer container)
        {
            // A null map registers nothing.
            if (m_CustomPipes != null)
            {
                foreach (var customPipe in m_CustomPipes)
                {
                    // Multi-instance, so each resolution builds a new pipe.
                    container.Register(typeof(IPipe), customPipe.Value, customPipe.Key + "Pipe").AsMultiInstance();
                }
            }
        }
    }
}
