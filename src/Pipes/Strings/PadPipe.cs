/*
 * Shared logic for the padding pipes: reads Width, PadCharacter and OverflowAction, pads short
 * text and optionally cuts long text, leaving where the characters go to the PadAction and
 * TruncateAction overrides.
 */
using System;
using System.Linq;
using System.Text;
using System.Globalization;
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Pipes.Strings
{
    internal abstract class PadPipe : Pipe
    {
        protected PadPipe(IUtilities utilities, string expression)
            : base(utilities, expression)
        {
        }
        protected override PipeParameter[] Parameters
        {
            get 
            {
                return new PipeParameter[] {
                    PipeParameter.Mandatory("Width", ParameterType.Literal, ParameterType.Expression),
                    PipeParameter.Optional("PadCharacter", " ", ParameterType.Literal, ParameterType.Expression),
                    PipeParameter.Optional("OverflowAction", "truncate", ParameterType.Literal, ParameterType.Expression),
                };
            }
        }
        public override object Evaluate(object input, PipeContext context)
        {
            // Width, text or a number, is read with the invariant culture; non-numeric text throws
            // FormatException, and a negative width makes the string constructor throw.
            int castWidth = Convert.ToInt32(GetParameterValue(context, "Width"), CultureInfo.InvariantCulture);
            // Only the first character of PadCharacter is used; an empty string makes First throw
            // InvalidOperationException.
            char castPadCharacter = ((string)GetParameterValue(context, "PadCharacter")).First();

            string castInput = input as string;
            // Non-string input, null included, yields a run of pad characters: width 3 with *
            // gives ***.
            if (castInput == null)
            {
                return new string(castPadCharacter, castWidth);
            }
            var padded = new StringBuilder(castInput);
            if (padded.Length < castWidth)
            {
                // Pads by the shortfall: ab at width 5 gets 3 characters added.
                PadAction(padded, castPadCharacter, castWidth - padded.Length);
            }
            // After padding the length equals the width, so this runs only for text that was
            // longer; any action other than truncate, in any letter case, returns it whole.
            if (padded.Length > castWidth && ((string)GetParameterValue(context, "OverflowAction")).Equals("truncate", StringComparison.OrdinalIgnoreCase))
            {
                TruncateAction(padded, padded.Length - castWidth);
            }
            return padded.ToString();
        }
        protected abstract void PadAction(StringBuilder unpadded, char padCharacter, int charactersToAdd);
        protected abstract void TruncateAction(StringBuilder tooLongString, int charactersToTruncate);
    }
}
