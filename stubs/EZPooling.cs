// Stand-in for EZ Pooling (EZ_Pooling): spawned instances are handed back on despawn and reused.
using System.Collections.Generic;
using UnityEngine;

namespace EZ_Pooling
{
    public static class EZ_PoolManager
    {
        static Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        static Dictionary<Transform, Stack<Transform>> idle = new Dictionary<Transform, Stack<Transform>>();

        public static Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
        {
            Transform instance = null;
            if (idle.TryGetValue(prefab, out Stack<Transform> stack))
            {
                while (instance == null && stack.Count > 0) instance = stack.Pop();
            }
            if (instance == null)
            {
                instance = Object.Instantiate(prefab, position, rotation);
                prefabOf[instance] = prefab;
            }
            instance.position = position;
            instance.rotation = rotation;
            instance.gameObject.SetActive(true);
            return instance;
        }

        public static void Despawn(Transform instance)
        {
            if (instance == null || !instance.gameObject.activeSelf) return;
            instance.gameObject.SetActive(false);
            if (!idle.ContainsKey(prefabOf[instance])) idle[prefabOf[instance]] = new Stack<Transform>();
            idle[prefabOf[instance]].Push(instance);
        }
    }
}
