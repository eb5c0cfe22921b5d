using System;
using Zennotec.Projects.PBars.Data;

namespace Zennotec.Projects.PBars.Compiler
{
	/// <summary>
	/// Handles literal content (content which should not be processed by the view compiler).
	/// </summary>
	internal class LiteralTemplateItem : TemplateItem
	{
		private readonly CompilerOptions m_CompilerOptions;
		private readonly string m_Literal;

		public LiteralTemplateItem(CompilerOptions compilerOptions, string literal)
			: base(null)
		{
			m_CompilerOptions = compilerOptions;
			m_Literal = literal;
		}

		/// <summary>
		/// Tabs are replaced only in literal text, not in rendered values; each tab becomes
		/// TabWidth spaces.
		/// </summary>
		public override string Render(IDataContext context)
		{
			if (m_CompilerOptions.ConvertTabsToSpaces)
			{
				return m_Literal.Replace("\t", new String(' ', m_CompilerOptions.TabWidth));
			}

			return m_Literal;
		}
	}
}
