using Zennotec.Projects.PBars.Data;

namespace Zennotec.Projects.PBars.Pipes
{
    /// <summary>
    /// State for one pipe chain: the data in scope and whether output encoding is suppressed.
    /// </summary>
    public class PipeContext
    {
        public PipeContext(IDataContext dataContext)
        {
            DataContext = dataContext;
        }
        public IDataContext DataContext { get; private set; }
        /// <summary>
        /// Set by RawPipe; nothing resets it within one evaluation.
        /// </summary>
        public bool SuppressAutoEncoding { get; set; }
    }
}
