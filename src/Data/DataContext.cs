using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Zennotec.Projects.PBars.Data
{
    /// <summary>
    /// A data context that maintains callstack-style contexts with knowledge of a collection.
    /// </summary>
    internal class DataContext : IDataContext
    {
        // for splitting "this.Company.Address.City" into its component parts
        private const char PathDelimiter = '.';

        // some dynamic property names we intentionally special-case
        private const string Current = "(this)";
        private const string Parent = "(parent)";
        private const string Index = "#index";

        /// <summary>
        /// The root is pushed as the bottom frame and its object graph is walked once up front, so
        /// parent lookups work before any path has been resolved.
        /// </summary>
        public DataContext(object rootContext)
        {
            m_RootContext = rootContext;
            m_CurrentContext = new Stack<ContextWithCollectionIndex>();
            m_CurrentContext.Push(new ContextWithCollectionIndex(rootContext));

            this.AddToAscensionMap(rootContext);
        }

        public void MoveNext()
        {
            m_CurrentContext.Peek().MoveNext();
        }

        /// <summary>
        /// The count is stored on the enclosing frame, the one that iterates, not on the new item
        /// frame.
        /// </summary>
        public void EnterSubContext(object current, int collectionCount)
        {
            m_CurrentContext.Peek().SetCollectionCount(collectionCount);
            m_CurrentContext.Push(new ContextWithCollectionIndex(current));
        }

        public void LeaveSubContext()
        {
            m_CurrentContext.Pop();
        }

        /// <summary>
        /// Reads the frame just below the top, which is the one holding the loop state; with only
        /// the root on the stack First throws.
        /// </summary>
        public int GetCollectionIndex()
        {
            return m_CurrentContext.Skip(1).First().CollectionIndex;
        }

        public int GetCollectionCount()
        {
            return m_CurrentContext.Skip(1).First().CollectionCount;
        }

        /// <summary>
        /// Everything but the last path segment is walked first; the last segment is then resolved
        /// against that object or, failing that, its ancestors.
        /// </summary>
        public object GetValue(string path)
        {
            // keep track of parents so we can get back up for (parent) properties or collection index
            object value = MoveCore(m_CurrentContext.Peek().Context, path, true);
            string property = path.Split(PathDelimiter).Last();

            // For "#index" the loop position is kept in the frame just below the lowest frame that
            // holds the resolved object (a #with or child template over it lies above that one);
            // with no such frame it falls through to property lookup.
            if (property == Index)
            {
                ContextWithCollectionIndex above = null;
                foreach (var context in m_CurrentContext)
                {
                    if (above != null && above.Context == value && context.Context != value)
                    {
                        return context.CollectionIndex;
                    }
                    above = context;
                }
            }
            if (property == Current)
            {
                return value;
            }
            else if (property == Parent)
            {
                return m_AscensionMap[value];
            }

            // Walks up through recorded parents until an object has the property, so a name
            // missing on the current item can come from an enclosing object.
            object parent;
            while (value != null && value.GetType().GetProperty(property) == null)
            {
                if (!m_AscensionMap.TryGetValue(value, out parent))
                {
                    throw new InvalidOperationException("The value of '" + path
                        + "' could not be resolved");
                }
                value = parent;
            }

            // A null along the chain yields null instead of an error.
            if (value == null)
            {
                return null;
            }

            try
            {
                value = value.GetType().GetProperty(property).GetValue(value);
            }
            catch (Exception)
            {
                throw new InvalidOperationException("The value of '" + path + "' could not be retrieved.");
            }
            return value;
        }

        /// <summary>
        /// Records every reachable non-primitive object's parent; the processed set stops cycles
        /// and repeated visits.
        /// </summary>
        private void AddToAscensionMap(object root)
        {
            if (root == null || root.GetType().IsPrimitive || m_ItemsProcessed.Contains(root))
            {
                return;
            }

            m_ItemsProcessed.Add(root);

            foreach (var rootProperty in root.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.CanRead))
            {
                // we don't want indexes.
                if (rootProperty.GetGetMethod().GetParameters().Any())
                {
                    continue;
                }

                if (rootProperty.PropertyType.IsPrimitive)
                {
                    continue;
                }

                var obj = rootProperty.GetValue(root);

                // The items of any collection, value types included, ascend to this object; a string
                // stays a single value.
                var enumerable = obj is string ? null : obj as System.Collections.IEnumerable;
                if (enumerable != null)
                {
                    foreach (object child in enumerable)
                    {
                        // collections can sometimes have nulls. dont' worry about them.
                        if (child == null)
                        {
                            continue;
                        }

                        // we want to ascend to the collection object not the collection proper.
                        m_AscensionMap[child] = root;
                        AddToAscensionMap(child);
                    }
                }
                else
                {
                    if (obj != null)
                    {
                        m_AscensionMap[obj] = root;
                        AddToAscensionMap(obj);
                    }
                }
            }
        }

        /// <summary>
        /// Reduce the object at the specified path recursively until we reach the leaf or target node.
        /// </summary>
        private object MoveCore(object current, string path, bool skipProperty)
        {
            var parts = path.Split(PathDelimiter);

            object value;
            // When skipProperty is true the last segment is left for the caller; "(this)" is
            // skipped and "(parent)" climbs one level.
            foreach (string nextProperty in parts.Take(parts.Length - (skipProperty ? 1 : 0)))
            {
                if (nextProperty == Current)
                {
                    continue;
                }

                if (nextProperty == Parent)
                {
                    current = m_AscensionMap[current];
                    continue;
                }

                // A missing property gives a NullReferenceException here, as does a null
                // intermediate value.
                value = current.GetType().GetProperty(nextProperty).GetValue(current);
                if (value != null && !current.GetType().IsPrimitive)
                {
                    m_AscensionMap[value] = current;
                }
                current = value;
            }
            return current;
        }

        private Stack<ContextWithCollectionIndex> m_CurrentContext = new Stack<ContextWithCollectionIndex>();
        private object m_RootContext;
        private Dictionary<object, object> m_AscensionMap = new Dictionary<object, object>();
        private HashSet<object> m_ItemsProcessed = new HashSet<object>();
    }
}
