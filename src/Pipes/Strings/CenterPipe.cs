/*
 * Centers text within the PadPipe width, splitting the padding across both sides and cutting
 * overflow from the end.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Pipes.Strings
{
    internal class CenterPipe : PadPipe
    {
        public CenterPipe(IUtilities utilities, string expression)
            : base(utilities, expression)
        {
        }
        protected override void PadAction(StringBuilder unpadded, char padCharacter, int charactersToAdd)
        {
            // Odd padding puts the extra character on the right: 5 to add gives 2 left and 3
            // right.
            int left = charactersToAdd / 2;
            int right = charactersToAdd - left;
            unpadded.Insert(0, new string(padCharacter, left));
            unpadded.Append(new string(padCharacter, right));
        }
        protected override void TruncateAction(StringBuilder tooLongString, int charactersToTruncate)
        {
            // Keeps the start of the text.
            tooLongString.Remove(tooLongString.Length - charactersToTruncate, charactersToTruncate);
        }
    }
}
