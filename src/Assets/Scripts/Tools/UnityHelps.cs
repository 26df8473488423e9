/*
 * Adds a GameObject extension that finds a descendant transform by name at any depth.
 */
using UnityEngine;

namespace WELRINOR
{
    public static class UnityHelps
    {
        /// <summary>
        /// 递归查找子节点
        /// </summary>
        public static Transform FindTheChild(this GameObject goParent, string childName)
        {
            // Depth-first: the first match in child order wins, each child checked before its own
            // children; if none matches, Transform.Find is tried, which also accepts a
            // slash-separated path.
            Transform searchTrans = SearchChild(goParent.transform, childName);
            return searchTrans != null ? searchTrans : goParent.transform.Find(childName);
        }

        private static Transform SearchChild(Transform parent, string childName)
        {
            foreach (Transform child in parent)
            {
                if (child.name == childName)
                {
                    return child;
                }
                Transform searchTrans = SearchChild(child, childName);
                if (searchTrans != null)
                {
                    return searchTrans;
                }
            }
            // Null means no descendant has that name.
            return null;
        }
    }
}
