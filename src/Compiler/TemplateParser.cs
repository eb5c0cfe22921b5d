/*
 * Parses template text in two stages. First, each line (with backslash continuations joined) is
 * split by a tag regex into literal and tag tokens, and these are arranged into a tree of token
 * contexts; a stack checks that if, each and with blocks close in the order they opened. Second,
 * each top-level node is passed to the item factory. A line whose only non-whitespace token is a
 * flow-control tag contributes just that tag and no line break, while every other line ends with a
 * line-break token. Mismatched or unclosed blocks throw InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;

namespace Zennotec.Projects.PBars.Compiler
{
	/// <summary>
	/// Takes a template and parses it.
	/// </summary>
	internal class TemplateParser : ITemplateParser
	{
		private const char LineJoinCharacter = '\\';
		private readonly ITemplateItemFactory m_TemplateItemFactory;
		/// <summary>
		/// Matches "{{", an optional '#', '/' or '(' , a word, optional whitespace, then the
		/// shortest run up to "}}", so "{{#if x}}", "{{/each}}" and "{{name}}" all match.
		/// </summary>
		private readonly Regex TagRegex = new Regex(@"\{\{(?:#|\/|\()?\w+\s?.*?\}\}", RegexOptions.Compiled);

		/// <summary>
		/// These tags may stand alone on a line; TryGetFullLineToken uses them to decide whether
		/// that line's line break is dropped.
		/// </summary>
		private readonly Func<Token, bool>[] fullLineTokenPredicates = new Func<Token, bool>[] {
			token => token.IsOpeningIf,
			token => token.IsElse,
			token => token.IsClosingIf,
			token => token.IsOpeningEach,
			token => token.IsClosingEach,
			token => token.IsTemplate,
			token => token.IsOpeningWith,
			token => token.IsClosingWith
		};

		public TemplateParser(ITemplateItemFactory templateItemFactory)
		{
			m_TemplateItemFactory = templateItemFactory;
		}

		/// <summary>
		/// Parses the specified template.
		/// </summary>
		/// <param name="template">The template.</param>
		public ParsedTemplate Parse(string template)
		{
			TokenContext tokenTree = GetTokenTree(template);
			return new ParsedTemplate(GetTemplateItems(tokenTree));
		}

		private TokenContext GetTokenTree(string template)
		{
			var stringReader = new StringReader(template);
			var tokenTree = new TokenContext(null, null);
			TokenContext currentTokenContext = tokenTree;
			// GetJoinedLine increments this for every physical line it reads, so after each call
			// it holds the number of the next line to read, not of the line just returned.
			var lineIndex = 1;

			JoinedLine line;
			Stack<NestingTokenType> nestingTokenTypeStack = new Stack<NestingTokenType>();

			do
			{
				line = GetJoinedLine(stringReader, ref lineIndex);

				// line == null indicates EOF
				if (line != null)
				{
					var tokens = Tokenize(line).ToArray();
					Token fullLineToken;
					if (TryGetFullLineToken(tokens, out fullLineToken))
					{
						// Line only contains full line token, process this token only
						tokens = new[] { fullLineToken };
					}

					foreach (var token in tokens)
					{
						// Created for every token, but only the literal and opening-tag branches
						// add this instance to the tree.
						TokenContext newChildTokenContext = currentTokenContext.CreateChild(token);

						if (token.IsLiteral)
						{
							currentTokenContext.Add(newChildTokenContext);
						}
						else if (token.IsOpeningIf)
						{
							currentTokenContext.Add(newChildTokenContext);
							currentTokenContext = newChildTokenContext;
							nestingTokenTypeStack.Push(NestingTokenType.If);
						}
						else if (token.IsElse)
						{
							// Check if we are in if / else context
							var peekNestingTokenType = nestingTokenTypeStack.Peek();
							// Peek throws the stack's own InvalidOperationException on an empty
							// stack, so an else outside every block fails before this check runs.
							if (peekNestingTokenType != NestingTokenType.If)
							{
								throw new InvalidOperationException("Found {{#else}} without matching {{#if}} in line " + token.LineIndex + ".");
							}

							// Recorded as a marker child of the current if context;
							// CreateIfTemplateItem later splits that context's children at this
							// marker.
							currentTokenContext.Add(currentTokenContext.CreateChild(Token.Else(lineIndex)));
						}
						else if (token.IsClosingIf)
						{
							currentTokenContext = currentTokenContext.ParentContext;
							// Pop on an empty stack throws the stack's own exception, so a closing
							// tag with no open block fails here, not at the check below.
							var previousNestingTokenType = nestingTokenTypeStack.Pop();
							if (previousNestingTokenType != NestingTokenType.If)
							{
								throw new InvalidOperationException("Found {{/if}} without matching {{#if}} in line " + token.LineIndex + ".");
							}
						}
						else if (token.IsOpeningEach)
						{
							// Open inner context
							currentTokenContext.Add(newChildTokenContext);
							currentTokenContext = newChildTokenContext;
							nestingTokenTypeStack.Push(NestingTokenType.Each);
						}
						else if (token.IsClosingEach)
						{
							// Go back to parent context
							currentTokenContext = currentTokenContext.ParentContext;
							var previousNestingTokenType = nestingTokenTypeStack.Pop();
							if (previousNestingTokenType != NestingTokenType.Each)
							{
								throw new InvalidOperationException("Found {{/each}} without matching {{#each}} in line " + token.LineIndex + ".");
							}
						}
						else if (token.IsOpeningWith)
						{
							currentTokenContext.Add(newChildTokenContext);
							currentTokenContext = newChildTokenContext;
							nestingTokenTypeStack.Push(NestingTokenType.With);
						}
						else if (token.IsClosingWith)
						{
							currentTokenContext = currentTokenContext.ParentContext;
							var previousNestingTokenType = nestingTokenTypeStack.Pop();
							if (previousNestingTokenType != NestingTokenType.With)
							{
								throw new InvalidOperationException("Found {{/with}} without matching {{#with}} in line " + token.LineIndex + ".");
							}
						}
						else // IsExpression
						{
							currentTokenContext.Add(currentTokenContext.CreateChild(token));
						}
					}

					// Null exactly when the line was not a lone flow-control tag, so only such
					// lines are kept without a trailing break.
					if (fullLineToken == null)
					{
						currentTokenContext.Add(currentTokenContext.CreateChild(Token.LineBreak(lineIndex)));
					}
				}
			} while (line != null);


			// Anything left on the stack at end of input is a block that was opened but never
			// closed.
			if (nestingTokenTypeStack.Any())
			{
				// Some unclosed tokens remain
				throw new InvalidOperationException("The template did not close all {{#if}} / {{#each}} / {{#with}} expressions.");
			}

			return tokenTree;
		}

		private JoinedLine GetJoinedLine(StringReader stringReader, ref int lineIndex)
		{
			// Reads a "line" from the stream, but treats lines ending with the LineJoinCharacter as contination of the next line
			// Returns null when EOF is reached.

			var contents = new StringBuilder();
			// Records where each physical line starts inside the joined contents; for example,
			// "ab\" followed by "cd" gives contents "abcd" and offsets [0, 2].
			var offsets = new List<int> { 0 };
			string line = String.Empty;
			var numberOfLines = 0;

			var startLineIndex = lineIndex;

			do
			{
				line = stringReader.ReadLine();
				lineIndex++;

				if (line == null)
				{
					// EOF 
					if (numberOfLines == 0)
					{
						// Null is returned only when no line at all was read, so the caller's loop
						// stops at end of input.
						return null;
					}
					break;
				}

				contents.Append(line);

				// An empty line ends the joined line; testing it first also keeps Last() from
				// running on an empty string.
				if (line == String.Empty || line.Last() != LineJoinCharacter)
				{
					break;
				}

				// The trailing backslash is dropped before the offset is recorded, so the offset
				// points at the first character of the next physical line.
				contents.Remove(contents.Length - 1, 1);
				offsets.Add(contents.Length);

				numberOfLines++;
			} while (true);

			return new JoinedLine(startLineIndex, contents.ToString(), offsets.ToArray());
		}

		private IEnumerable<Token> Tokenize(JoinedLine line)
		{
			var stringTokens = TagRegex.Matches(line.Contents);
			var lastIndex = 0;

			foreach (Match token in stringTokens)
			{
				// Text between the previous tag and this one becomes a literal token, tagged with
				// the line where it starts.
				if (token.Index > lastIndex)
				{
					// Preceding literal block
					yield return Token.CreateLiteral(line.GetLineIndexOf(lastIndex), line.Contents.Substring(lastIndex, token.Index - lastIndex));
				}

				// Expression
				yield return Token.CreateExpression(line.GetLineIndexOf(token.Index), line.Contents.Substring(token.Index, token.Length));

				// Moves past the tag so the next literal starts right after it.
				lastIndex = token.Index + token.Length;
			}

			if (lastIndex < line.Contents.Length)
			{
				// Literal block after the last token
				yield return Token.CreateLiteral(line.GetLineIndexOf(lastIndex), line.Contents.Substring(lastIndex));
			}
		}

		/// <summary>
		/// Succeeds only when exactly one flow-control tag is present and every other token is
		/// whitespace; for example, "  {{#if x}}  " qualifies but "a {{#if x}}" does not.
		/// </summary>
		private bool TryGetFullLineToken(Token[] tokens, out Token fullLineToken)
		{
			fullLineToken = null;

			// Determine whether this line contains just a single flow control token
			Token[] flowControlTokens = tokens.Where(t => fullLineTokenPredicates.Any(p => p.Invoke(t))).ToArray();

			// We're only interested in lines with a single flow control token 
			if (flowControlTokens.Length != 1)
			{
				return false;
			}

			// Compares tokens by reference, so only that one tag instance is exempt from the
			// whitespace test.
			if (!tokens.All(t => t == flowControlTokens.Single() || t.IsWhiteSpace))
			{
				// Check if all other tokens on this line are white space
				return false;
			}

			fullLineToken = flowControlTokens.Single();
			return true;
		}

		private TemplateItem[] GetTemplateItems(TokenContext tokenTree)
		{
			// Only the root's direct children are converted here; the factory recurses into nested
			// blocks itself.
			return tokenTree.Children.Select(c => m_TemplateItemFactory.Create(c)).ToArray();
		}
	}
}
