// Stand-in for PathologicalGames' PoolManager: pools by name, spawning reuses a despawned instance
// or copies the prefab under the pool; despawning deactivates the instance.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName;
		public List<Transform> prefabs = new List<Transform>();
		readonly List<KeyValuePair<string, Transform>> despawned = new List<KeyValuePair<string, Transform>>();
		readonly Dictionary<Transform, string> spawned = new Dictionary<Transform, string>();

		void Awake()
		{
			PoolManager.Pools[poolName] = this;
		}

		public Transform Spawn(string prefabName)
		{
			Transform inst = null;
			int i = despawned.FindIndex(p => p.Key == prefabName);
			if (i >= 0)
			{
				inst = despawned[i].Value;
				despawned.RemoveAt(i);
			}
			else
			{
				Transform prefab = prefabs.Find(p => p.name == prefabName);
				inst = ((GameObject)Instantiate(prefab.gameObject)).transform;
				inst.parent = transform;
			}
			spawned[inst] = prefabName;
			inst.gameObject.SetActive(true);
			return inst;
		}

		public void Despawn(Transform instance)
		{
			if (instance == null || !spawned.ContainsKey(instance)) return;
			instance.gameObject.SetActive(false);
			despawned.Add(new KeyValuePair<string, Transform>(spawned[instance], instance));
			spawned.Remove(instance);
		}
	}
}
