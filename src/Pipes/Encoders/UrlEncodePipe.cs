/*
 * Converts the input with StringHelper.ToSafeString and URL-encodes it with WebUtility, so the
 * text a b&c becomes a+b%26c.
 */
using System.Net;
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Pipes.Encoders
{
    internal class UrlEncodePipe : Pipe
    {
        public UrlEncodePipe(IUtilities utilities)
            : base(utilities) 
        { 
        }
        public override object Evaluate(object input, PipeContext context)
        {
            return WebUtility.UrlEncode(m_Utilities.StringHelper.ToSafeString(input));
        }
    }
}
