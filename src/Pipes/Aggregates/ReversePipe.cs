using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zennotec.Projects.PBars.Pipes.Aggregates
{
    internal class ReversePipe : Pipe
    {
        public ReversePipe(Util.IUtilities utilities)
            : base(utilities, null)
        {
        }

        public override object Evaluate(object input, PipeContext context)
        {
            // Throws if the input is null or not a sequence; the result is evaluated lazily.
            var collection = ((IEnumerable)input).Cast<object>();
            return collection.Reverse();
        }
    }
}
