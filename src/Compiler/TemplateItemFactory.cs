/*
 * Turns each node of the token tree into a template item by dispatching on the token's kind and
 * recursing into the children of block tags. Items are resolved through the object factory with
 * named arguments, so dictionary keys such as "expression", "ifItems" and "bodyItems" must match
 * constructor parameter names; the remaining parameters come from the container. The keyword
 * prefix is cut from a block tag's expression before it is parsed.
 */
using System.Collections.Generic;
using System.Linq;
using Zennotec.Projects.PBars.Expressions;
using Zennotec.Projects.PBars.Pipes;
using Zennotec.Projects.PBars.Templates;
using Zennotec.Projects.PBars.Util;

namespace Zennotec.Projects.PBars.Compiler
{
	internal class TemplateItemFactory : ITemplateItemFactory
	{
		private readonly IExpressionParser m_ExpressionParser;
		private readonly IObjectFactory m_ObjectFactory;

		public TemplateItemFactory(IExpressionParser expressionParser, IObjectFactory objectFactory)
		{
			m_ExpressionParser = expressionParser;
			m_ObjectFactory = objectFactory;
		}

		public TemplateItem Create(TokenContext tokenContext)
		{
			// Checks run in this order, and any token that matches none of them is treated as a
			// plain data expression.
			if (tokenContext.Token.IsLiteral) return CreateLiteralTemplateItem(tokenContext);
			if (tokenContext.Token.IsOpeningIf) return CreateIfTemplateItem(tokenContext);
			if (tokenContext.Token.IsOpeningEach) return CreateEachTemplateItem(tokenContext);
			if (tokenContext.Token.IsOpeningWith) return CreateWithTemplateItem(tokenContext);
			if (tokenContext.Token.IsLineBreak) return CreateLineBreakTemplateItem();
			if (tokenContext.Token.IsTemplate) return CreateTemplateItem(tokenContext);

			return CreateDataTemplateItem(tokenContext);
		}

		private LiteralTemplateItem CreateLiteralTemplateItem(TokenContext tokenContext)
		{
			return m_ObjectFactory.Resolve<LiteralTemplateItem>(
				new Dictionary<string, object> { { "literal", tokenContext.Token.ToString() } });
		}

		private IfTemplateItem CreateIfTemplateItem(TokenContext tokenContext)
		{
			// SingleOrDefault throws InvalidOperationException when an if block has more than one
			// else child.
			TokenContext elseContext = tokenContext.Children.SingleOrDefault(c => c.Token.IsElse);

			var ifItems = new List<TemplateItem>();
			var elseItems = new List<TemplateItem>();

			bool isInIf = true;

			// Children before the else marker go into the if branch and those after it into the
			// else branch; the marker itself produces no item.
			foreach (var c in tokenContext.Children)
			{
				if (c.Token.IsElse)
				{
					isInIf = false;
					continue;
				}

				(isInIf ? ifItems : elseItems).Add(Create(c));
			}

			// The "#if " prefix is four characters long, so for example "#if visible" leaves
			// "visible" for the expression parser.
			return m_ObjectFactory.Resolve<IfTemplateItem>(new Dictionary<string, object>
			{
				{ "expression", m_ExpressionParser.ParseExpression(tokenContext.Token.Expression.Substring("#if " .Length)) },
				{ "ifItems", ifItems.ToArray() },
				{ "elseItems", elseItems.ToArray() }
			});
		}

		private EachTemplateItem CreateEachTemplateItem(TokenContext tokenContext)
		{
			// Body items are built recursively through Create and keep their order in the
			// template.
			return m_ObjectFactory.Resolve<EachTemplateItem>(new Dictionary<string, object>
			{
				{ "expression", m_ExpressionParser.ParseExpression(tokenContext.Token.Expression.Substring("#each " .Length)) },
				{ "bodyItems", tokenContext.Children.Select(c => Create(c)).ToArray() }
			});
		}

		private WithTemplateItem CreateWithTemplateItem(TokenContext tokenContext)
		{
			return m_ObjectFactory.Resolve<WithTemplateItem>(new Dictionary<string, object>
			{
				{ "expression", m_ExpressionParser.ParseExpression(tokenContext.Token.Expression.Substring("#with ".Length)) },
				{ "bodyItems", tokenContext.Children.Select(c => Create(c)).ToArray() }
			});
		}
		private DataTemplateItem CreateDataTemplateItem(TokenContext tokenContext)
		{
			return m_ObjectFactory.Resolve<DataTemplateItem>(
				new Dictionary<string, object> { { "expression", m_ExpressionParser.ParseExpression(tokenContext.Token.Expression) } });
		}

		private LineBreakTemplateItem CreateLineBreakTemplateItem()
		{
			// Takes no named arguments, so every constructor parameter comes from the container.
			return m_ObjectFactory.Resolve<LineBreakTemplateItem>();
		}

		private TemplateTemplateItem CreateTemplateItem(TokenContext tokenContext)
		{
			// Uses the template-expression parser instead of the plain one, after cutting off
			// "#template ".
			return m_ObjectFactory.Resolve<TemplateTemplateItem>(new Dictionary<string, object>
			{
				{ "expression", m_ExpressionParser.ParseTemplateExpression(tokenContext.Token.Expression.Substring("#template " .Length)) }
			});
		}
	}
}
