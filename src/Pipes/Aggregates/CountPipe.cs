using System;
using System.Collections.Generic;
using System.Linq;
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Pipes.Aggregates
{
    /// <summary>
    /// Counts the items of the input; anything that is not IEnumerable of object, null included,
    /// counts as 0.
    /// </summary>
    internal class CountPipe : Pipe
    {
        public CountPipe(IUtilities utilities)
            : base(utilities)
        {
        }
        public override object Evaluate(object input, PipeContext context)
        {
            // Collections of value types such as List of int are not IEnumerable of object by
            // covariance, so they count as 0.
            return ((input as IEnumerable<object>) ?? Enumerable.Empty<object>()).Count();
        }
    }
}
