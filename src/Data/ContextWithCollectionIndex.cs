namespace Zennotec.Projects.PBars.Data
{
    /// <summary>
    /// A data context with state (position and length) for use when iterating over a collection in a template.
    /// </summary>
    internal class ContextWithCollectionIndex
    {
        /// <summary>
        /// Starts at index zero; the count stays zero until SetCollectionCount is called.
        /// </summary>
        public ContextWithCollectionIndex(object context)
        {
            this.Context = context;
            this.CollectionIndex = 0;
        }

        /// <summary>
        /// The data context
        /// </summary>
        public object Context { get; private set; }

        /// <summary>
        /// Position when iterating over the context the object.
        /// </summary>
        public int CollectionIndex { get; private set; }

        /// <summary>
        /// Total number of items in the collection
        /// </summary>
        public int CollectionCount { get; private set; }

        /// <summary>
        /// Set the total number of items in the collection.
        /// </summary>
        /// <param name="collectionCount"></param>
        public void SetCollectionCount(int collectionCount)
        {
            CollectionCount = collectionCount;
        }

        /// <summary>
        /// Move to the next index in the collection
        /// </summary>
        public void MoveNext()
        {
            CollectionIndex += 1;
        }
    }
}
