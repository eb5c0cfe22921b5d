/*
 * Reports whether the current item is first, testing the data context's collection index against
 * zero and ignoring the input.
 */
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Pipes.Aggregates
{
    internal class IsFirstPipe : Pipe
    {
        public IsFirstPipe(IUtilities utilities)
            : base(utilities)
        {
        }
        public override object Evaluate(object input, PipeContext context)
        {
            return context.DataContext.GetCollectionIndex() == 0;
        }
    }
}
