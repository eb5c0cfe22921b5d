/*
 * Represents one piece of a template: either literal text kept as given, or a tag whose two
 * delimiter characters on each side are stripped and the rest trimmed. The factory methods choose
 * which kind to build; Else and LineBreak build tags from fixed markup. The boolean properties
 * classify a tag by ordinal comparison of its trimmed content, and each of them except
 * IsWhiteSpace is false for a literal.
 */
using System;

namespace Zennotec.Projects.PBars.Compiler
{
    internal class Token
    {
        public static Token CreateLiteral(int lineIndex, string literal)
        {
            return new Token(lineIndex, literal, true);
        }

        public static Token CreateExpression(int lineIndex, string expression)
        {
            return new Token(lineIndex, expression, false);
        }

        public static Token Else(int lineIndex)
        {
            return new Token(lineIndex, "{{#else}}", false);
        }

        public static Token LineBreak(int lineIndex)
        {
            return new Token(lineIndex, "{{#br}}", false);
        }

        /// <summary>
        /// A tag needs at least four characters or Substring throws; "{{ #if ready }}" becomes "#if
        /// ready" and "{{#br}}" becomes "#br".
        /// </summary>
        protected Token(int lineIndex, string content, bool isLiteral)
        {
            if (!isLiteral)
            {
                m_Content = content.Substring(2, content.Length - 4).Trim();
            }
            else
            {
                m_Content = content;
            }
            this.IsLiteral = isLiteral;
            this.LineIndex = lineIndex;
        }

        public bool IsLiteral { get; private set; }

        public bool IsLineBreak { get { return !IsLiteral && m_Content.Equals("#br", StringComparison.Ordinal); } }

        public bool IsIndex { get { return !IsLiteral && m_Content.Equals("#index", StringComparison.Ordinal); } }

        /// <summary>
        /// The required trailing space means a bare "#if" with no condition is not an opening if;
        /// #each, #with and #template follow the same rule.
        /// </summary>
        public bool IsOpeningIf { get { return !IsLiteral && m_Content.StartsWith("#if ", StringComparison.Ordinal); } }

        public bool IsElse { get { return !IsLiteral && m_Content.Equals("#else", StringComparison.Ordinal); } }

        public bool IsClosingIf { get { return !IsLiteral && m_Content.Equals("/if", StringComparison.Ordinal); } }

        public bool IsOpeningEach { get { return !IsLiteral && m_Content.StartsWith("#each ", StringComparison.Ordinal); } }

        public bool IsClosingEach { get { return !IsLiteral && m_Content.Equals("/each", StringComparison.Ordinal); } }

        public bool IsOpeningWith { get { return !IsLiteral && m_Content.StartsWith("#with ", StringComparison.Ordinal); } }

        public bool IsClosingWith { get { return !IsLiteral && m_Content.Equals("/with", StringComparison.Ordinal); } }

        public bool IsWhiteSpace { get { return IsLiteral && string.IsNullOrWhiteSpace(m_Content); } }

        public bool IsTemplate { get { return !IsLiteral && m_Content.StartsWith("#template ", StringComparison.Ordinal); } }

        /// <summary>
        /// Literals give null here, so literal text can only be read through ToString.
        /// </summary>
        public string Expression { get { return (IsLiteral) ? null : m_Content; } }

        public int LineIndex { get; private set; }

        public override string ToString()
        {
            return m_Content;
        }

        private string m_Content;
    }
}
