/*
 * Right-aligns text in the PadPipe width by padding at the start; overflow is cut from the start.
 */
using System.Collections.Generic;
using System.Text;
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Pipes.Strings
{
    internal class PadLeftPipe : PadPipe
    {
        public PadLeftPipe(IUtilities utilities, string expression)
            : base(utilities, expression)
        {
        }
        protected override void PadAction(StringBuilder unpadded, char padCharacter, int charactersToAdd)
        {
            unpadded.Insert(0, new string(padCharacter, charactersToAdd));
        }
        protected override void TruncateAction(StringBuilder tooLongString, int charactersToTruncate)
        {
            // Keeps the end: abcdef at width 4 becomes cdef.
            tooLongString.Remove(0, charactersToTruncate);
        }
    }
}
