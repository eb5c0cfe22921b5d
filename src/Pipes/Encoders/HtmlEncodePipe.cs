/*
 * Turns the input into text with StringHelper.ToSafeString, then HTML-encodes it, so < becomes
 * &lt; and & becomes &amp;.
 */
using System.Net;
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Pipes.Encoders
{
    public class HtmlEncodePipe : Pipe
    {
        public HtmlEncodePipe(IUtilities utilities)
            : base(utilities) 
        { 
        }
        public override object Evaluate(object input, PipeContext context)
        {
            return WebUtility.HtmlEncode(m_Utilities.StringHelper.ToSafeString(input));
        }
    }
}
