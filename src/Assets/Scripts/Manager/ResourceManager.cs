/*
 * Instantiates prefabs from Resources by path, keeping the loaded prefab in a cache when asked so
 * later loads of that path skip Resources.Load.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// 资源加载: 实例化Resources下的预制体
    /// </summary>
    public class ResourceManager
    {
        private Dictionary<string, GameObject> _DicCache = new Dictionary<string, GameObject>();

        public GameObject LoadAsset(string path, bool isCache)
        {
            if (!_DicCache.ContainsKey(path))
            {
                GameObject prefab = Resources.Load<GameObject>(path);
                // Uncached loads instantiate without storing; once a path is cached, later calls
                // use the cache whatever isCache says.
                if (!isCache)
                {
                    return Object.Instantiate(prefab);
                }
                _DicCache.Add(path, prefab);
            }
            return Object.Instantiate(_DicCache[path]);
        }
    }
}
