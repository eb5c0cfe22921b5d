/*
 * Splits pipe expressions and pipe arguments into parts while keeping quoted text intact. It also
 * strips a matching pair of quotes or brackets from a single part and turns null into an empty
 * string. Both splitters share GetParts and differ only in the delimiter character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Zennotec.Projects.PBars.Util
{
	internal class StringHelper : IStringHelper
	{
		/// <summary>
		/// Openers and closers are paired by index with the closing array passed alongside; for
		/// quotes both arrays are this same one.
		/// </summary>
		private readonly char[] QuoteChars = { '"', '\'' };
		private readonly char[] DataExpressionOpeningChars = { '[' };
		private readonly char[] DataExpressionClosingChars = { ']' };


		private const char PipeDelimiter = '|';
		private const char ParameterDelimiter = ' ';

		public string[] ParseExpression(string expression)
		{
			return GetParts(expression, PipeDelimiter);
		}

		public string[] ParsePipe(string expression)
		{
			return GetParts(expression, ParameterDelimiter);
		}

		public bool TryGetStringExpressionPart(string expression, out string stringExpressionPart)
		{
			return TryGetExpressionPartCore(QuoteChars, QuoteChars, expression, out stringExpressionPart);
		}

		public bool TryDataContextExpressionPart(string expression, out string dataContextExpressionPart)
		{
			return TryGetExpressionPartCore(DataExpressionOpeningChars, DataExpressionClosingChars, expression, out dataContextExpressionPart);
		}

		public string ToSafeString(object value)
		{
			if (value == null)
				return String.Empty;
			else
				return value.ToString();
		}

		/// <summary>
		/// Scans once and cuts at each delimiter outside quotes, keeping the quote characters in
		/// the part and trimming each part; with '|', "a | Trim" gives ["a", "Trim"].
		/// </summary>
		private string[] GetParts(string expression, char expressionDelimiter)
		{
			var parts = new List<string>();
			var buffer = new StringBuilder();
			bool insideQuotes = false;
			// Overwritten before any use, because insideQuotes only becomes true together with
			// setting quoteChar.
			char quoteChar = '\"';

			foreach (char c in expression)
			{
				if (insideQuotes)
				{
					// Only the quote character that opened the run closes it, so an apostrophe
					// inside double quotes is plain text.
					if (c == quoteChar)
						insideQuotes = false;
					buffer.Append(c);
				}
				else
				{
					if (c == expressionDelimiter)
					{
						// Empty parts between two delimiters are kept, so with a space delimiter
						// "a  b" gives ["a", "", "b"].
						parts.Add(buffer.ToString().Trim());
						buffer = new StringBuilder();
					}
					else if (QuoteChars.Contains(c))
					{
						insideQuotes = true;
						quoteChar = c;
						buffer.Append(c);
					}
					else
						buffer.Append(c);
				}
			}

			// Throws rather than returning parts when a quote was opened and never closed.
			if (insideQuotes)
				throw new InvalidOperationException($"The expression '{expression}' contains unclosed quotes.");

			string remaining = buffer.ToString().Trim();
			// A trailing empty part is dropped, unlike empty parts that come before a delimiter.
			if (!String.IsNullOrEmpty(remaining))
				parts.Add(remaining);

			return parts.ToArray();
		}

		private bool TryGetExpressionPartCore(char[] openingChars, char[] closingChars, string expression, out string expressionPart)
		{
			expressionPart = null;

			// Requires room for an opener and a closer; "''" passes and yields an empty string.
			if (String.IsNullOrEmpty(expression) || expression.Length < 2)
				return false;

			int delimiterIndex = openingChars.ToList().IndexOf(expression[0]);
			if (delimiterIndex == -1)
				return false;

			// The last character must be the closer paired with the opener found, so 'abc" fails.
			if (expression.Last() != closingChars[delimiterIndex])
				return false;

			// Strips exactly the first and last character; any inner quotes or brackets stay.
			expressionPart = expression.Substring(1, expression.Length - 2);
			return true;
		}
	}
}
