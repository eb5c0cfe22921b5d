using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Pipes.Aggregates
{
    /// <summary>
    /// Counts the items of the input; anything that is not IEnumerable, null included, counts as 0.
    /// </summary>
    internal class CountPipe : Pipe
    {
        public CountPipe(IUtilities utilities)
            : base(utilities)
        {
        }
        public override object Evaluate(object input, PipeContext context)
        {
            return ((input as IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>()).Count();
        }
    }
}
