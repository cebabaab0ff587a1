using System.Collections.Generic;
using UnityEngine;

namespace ExtensityMethodLibrary
{
    public static class ExtensityMethod
    {
        /// <summary>Drops null and destroyed entries.</summary>
        public static void ClearNullItem<T>(ref List<T> list) where T : Object
        {
            list.RemoveAll(item => item == null);
        }

        /// <summary>The names from the root down to the node (or its parent), joined by '/'.</summary>
        public static string GetPath(Transform node, bool includeSelf)
        {
            string path = includeSelf ? node.name : "";
            for (Transform parent = node.parent; parent != null; parent = parent.parent)
            {
                path = path.Length == 0 ? parent.name : parent.name + "/" + path;
            }
            return path;
        }

        /// <summary>Outside play mode (editor context menus) objects must go at once.</summary>
        public static void DestroyObject(GameObject obj)
        {
            if (Application.isPlaying)
            {
                Object.Destroy(obj);
            }
            else
            {
                Object.DestroyImmediate(obj);
            }
        }
    }
}
