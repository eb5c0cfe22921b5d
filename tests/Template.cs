namespace Zennotec.Projects.PBars.Tests
{
    /// <summary>
    /// Compiles and renders a template the way a caller does.
    /// </summary>
    internal static class Template
    {
        public static string Render(string template, object model, CompilerOptions options = null)
        {
            return new PBarsCompiler(options ?? new CompilerOptions()).Compile(template).Render(model);
        }
    }
}
