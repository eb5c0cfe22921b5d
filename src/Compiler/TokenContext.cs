/*
 * Builds a tree of tokens in which each node holds one token, a link to its parent and an ordered
 * list of children. CreateChild only sets the parent link; the new node is not in Children until
 * it is passed to Add.
 */
using System.Collections.Generic;
namespace Zennotec.Projects.PBars.Compiler
{
    internal class TokenContext
    {
        public TokenContext(TokenContext parentContext, Token token)
        {
            this.ParentContext = parentContext;
            this.Token = token;
            this.Children = new List<TokenContext>();
        }

        public TokenContext ParentContext { get; private set; }

        public Token Token { get; private set; }

        public IList<TokenContext> Children { get; private set; }

        public void Add(TokenContext token)
        {
            Children.Add(token);
        }

        public TokenContext CreateChild(Token token)
        {
            return new TokenContext(this, token);
        }

        public override string ToString()
        {
            return this.Token.ToString();
        }
    }
}
