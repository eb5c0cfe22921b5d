using System;
using System.Linq;

namespace Zennotec.Projects.PBars.Compiler
{
	/// <summary>
	/// A logical line built from physical lines joined by a trailing backslash; offsets record
	/// where each physical line starts in Contents.
	/// </summary>
	internal class JoinedLine
	{
		private readonly int[] m_LineOffsets;
		private readonly int m_StartLineIndex;

		public JoinedLine(int startLineIndex, string contents, int[] lineOffsets)
		{
			Contents = contents;
			m_LineOffsets = lineOffsets;
			m_StartLineIndex = startLineIndex;
		}

		public string Contents
		{
			get;
			private set;
		}

		/// <summary>
		/// Maps a character index in Contents back to a line number. With start 1 and offsets {0,
		/// 5}, index 7 falls after offset 5 and gives 1 + 2 - 1 - 0 = 2.
		/// </summary>
		public int GetLineIndexOf(int index)
		{
			// Get the first line index with the offset before this index, starting from the end
			var match = m_LineOffsets.Reverse()
				.Select((offset, idx) => new { offset, idx })
				.FirstOrDefault(o => o.offset <= index);

			if (match != null)
			{
				// Line index is start line index + line offset index
				return m_StartLineIndex + m_LineOffsets.Length - 1 - match.idx;
			}

			// just take the last
			return m_StartLineIndex + m_LineOffsets.Length - 1;
		}
	}
}
