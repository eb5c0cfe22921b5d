/*
 * Left-aligns text in the PadPipe width by appending padding; overflow is cut from the end.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Pipes.Strings
{
    internal class PadRightPipe : PadPipe
    {
        public PadRightPipe(IUtilities utilities, string expression)
            : base(utilities, expression)
        {
        }
        protected override void PadAction(StringBuilder unpadded, char padCharacter, int charactersToAdd)
        {
            unpadded.Append(new string(padCharacter, charactersToAdd));
        }
        protected override void TruncateAction(StringBuilder tooLongString, int charactersToTruncate)
        {
            // Keeps the start: abcdef at width 4 becomes abcd, while ab at width 5 padded with -
            // becomes ab---.
            tooLongString.Remove(tooLongString.Length - charactersToTruncate, charactersToTruncate);
        }
    }
}
