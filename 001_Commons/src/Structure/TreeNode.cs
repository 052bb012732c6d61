using System.Collections.Generic;
using System.Linq;

namespace Commons.Structure
{
    /// <summary>
    /// A node of a tree keyed by TKey: each node holds a value and its children.
    /// </summary>
    public class TreeNode<TKey, TValue>
    {
        public TreeNode(TKey key, TValue value)
        {
            Key = key;
            Value = value;
            Children = Enumerable.Empty<TreeNode<TKey, TValue>>();
        }

        public TKey Key { get; private set; }

        public TValue Value { get; set; }

        public IEnumerable<TreeNode<TKey, TValue>> Children { get; set; }

        /// <summary>
        /// The child with the given key, or null when there is none.
        /// </summary>
        public TreeNode<TKey, TValue> GetChild(TKey key)
        {
            return Children.FirstOrDefault(node => EqualityComparer<TKey>.Default.Equals(node.Key, key));
        }
    }
}
