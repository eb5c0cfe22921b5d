/*
 * Kinds of nesting tokens a template can open: If, Else, Each and With.
 */
namespace Zennotec.Projects.PBars.Compiler
{
	internal enum NestingTokenType
	{
		If,
		Else,
		Each,
		With
	}
}
