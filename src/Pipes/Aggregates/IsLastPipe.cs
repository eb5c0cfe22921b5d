/*
 * Reports whether the current item is last: the collection index must equal count minus one, so
 * index 4 of 5 gives true.
 */
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Pipes.Aggregates
{
    internal class IsLastPipe : Pipe
    {
        public IsLastPipe(IUtilities utilities)
            : base(utilities)
        { 
        }
        public override object Evaluate(object input, PipeContext context)
        {
            return context.DataContext.GetCollectionIndex() == context.DataContext.GetCollectionCount() - 1;
        }
    }
}
