/*
 * Tests the parity of the current collection index, with EvenPipe and OddPipe fixing which parity
 * answers true; the input is ignored.
 */
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Pipes.Aggregates
{
    internal abstract class EvenOddPipe : Pipe
    {
        private bool m_IsEven;
        internal EvenOddPipe(IUtilities utilities, bool isEven)
            : base(utilities)
        {
            m_IsEven = isEven;
        }
        public override object Evaluate(object input, PipeContext context)
        {
            // Use bitmask to handle odd/even
            bool isCurrentIndexEven = (context.DataContext.GetCollectionIndex() & 1) == 0;
            // True when the parity matches m_IsEven; index 3 gives 3 & 1 = 1, so OddPipe returns
            // true and EvenPipe false.
            return (isCurrentIndexEven && m_IsEven) || (!isCurrentIndexEven && !m_IsEven);
        }
    }
    internal class EvenPipe : EvenOddPipe
    {
        public EvenPipe(IUtilities utilities)
            : base(utilities, true)
        { 
        }
    }
    internal class OddPipe : EvenOddPipe
    {
        public OddPipe(IUtilities utilities)
            : base(utilities, false)
        {
        }
    }
}
