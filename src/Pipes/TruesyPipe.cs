using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Pipes
{
    internal class TruesyPipe : Pipe
    {
        public TruesyPipe(IUtilities utilities)
            : base(utilities) 
        { 
        }
        /// <summary>
        /// Listed types are falsy only when they equal the stored zero or false value; values of
        /// types not in this table are always true.
        /// </summary>
        private readonly Dictionary<Type, object> FalsyValueTypeValues = new Dictionary<Type, object>()
        {
            { typeof(bool), false },
            { typeof(int), 0 },
            { typeof(double), 0.0 },
            { typeof(float), 0.0f },
            { typeof(long), 0L },
            { typeof(short), (short)0 },
            { typeof(ushort), (ushort)0 },
            { typeof(byte), (byte)0 },
            { typeof(sbyte), (sbyte)0 },
            { typeof(uint), 0U },
            { typeof(ulong), 0UL },
            { typeof(decimal), new decimal(0) }
        };
        public override object Evaluate(object input, PipeContext context)
        {
            // Null is falsy
            if (input == null)
            {
                return false;
            }
            // Empty strings are false
            string castInput = input as string;
            if (castInput != null)
            {
                return !string.IsNullOrEmpty(castInput);
            }
            // Empty collections are false
            var collection = (input as IEnumerable)?.Cast<object>();
            if (collection != null)
            {
                // Count enumerates the whole sequence just to check it is non-empty.
                return collection.Count() > 0;
            }
            object value;
            // Lookup is by exact type; any other value, such as an object or a date, is true.
            return FalsyValueTypeValues.TryGetValue(input.GetType(), out value) ? !value.Equals(input) : true;
        }
    }
}
