// Stands in for PoolManager 5 (Path-o-logical Games, namespace PathologicalGames): PoolManager.Pools, SpawnPool, prefab lookup.
// A SpawnPool is a component the scene holds; it registers itself under its poolName in Awake. The host gives it its prefabs
// (prefabList: Transforms, best kept inactive so they do not run themselves). Spawn reuses a despawned instance of the prefab or
// instantiates a new one at the position, named like the prefab and parented under the pool's object; then it places and
// activates it and sends "OnSpawned" to it and its children. Despawn sends "OnDespawned" and deactivates it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();

		static PoolManager()
		{
			EngineHost.OnReset += Pools.Clear;
		}
	}

	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		public SpawnPool this[string key]
		{
			get
			{
				SpawnPool pool;
				if (pools.TryGetValue(key, out pool)) return pool;
				throw new KeyNotFoundException(string.Format("A Pool with the name '{0}' not found. Pools={1}", key, string.Join(", ", pools.Keys)));
			}
		}

		internal void Add(SpawnPool pool) { pools[pool.poolName] = pool; }

		internal void Remove(SpawnPool pool)
		{
			SpawnPool registered;
			if (pools.TryGetValue(pool.poolName, out registered) && ReferenceEquals(registered, pool)) pools.Remove(pool.poolName);
		}

		internal void Clear() { pools.Clear(); }
	}

	public class PrefabsDict
	{
		readonly SpawnPool pool;

		internal PrefabsDict(SpawnPool pool) { this.pool = pool; }

		public Transform this[string name]
		{
			get
			{
				foreach (Transform prefab in pool.prefabList)
					if (prefab != null && prefab.name == name) return prefab;
				throw new KeyNotFoundException(string.Format("A Prefab with the name '{0}' not found in pool '{1}'.", name, pool.poolName));
			}
		}
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		public List<Transform> prefabList = new List<Transform>();

		readonly Dictionary<Transform, List<Transform>> instances = new Dictionary<Transform, List<Transform>>();
		readonly HashSet<Transform> spawned = new HashSet<Transform>();
		PrefabsDict prefabDict;

		public PrefabsDict prefabs
		{
			get
			{
				if (prefabDict == null) prefabDict = new PrefabsDict(this);
				return prefabDict;
			}
		}

		void Awake()
		{
			if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name.Replace("Pool", "");
			PoolManager.Pools.Add(this);
		}

		void OnDestroy()
		{
			PoolManager.Pools.Remove(this);
		}

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			if (!prefabList.Contains(prefab)) prefabList.Add(prefab);
			List<Transform> list;
			if (!instances.TryGetValue(prefab, out list))
			{
				list = new List<Transform>();
				instances[prefab] = list;
			}
			list.RemoveAll(t => t == null);
			Transform inst = null;
			foreach (Transform t in list)
				if (!spawned.Contains(t))
				{
					inst = t;
					break;
				}
			if (inst == null)
			{
				inst = Instantiate(prefab.gameObject, pos, rot).transform;
				inst.name = prefab.name;
				inst.parent = transform;
				list.Add(inst);
			}
			spawned.Add(inst);
			inst.position = pos;
			inst.rotation = rot;
			inst.gameObject.SetActive(true);
			Broadcast(inst, "OnSpawned");
			return inst;
		}

		public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot)
		{
			return Spawn(prefab.transform, pos, rot).GetComponent<ParticleSystem>();
		}

		public void Despawn(Transform instance)
		{
			if (!spawned.Remove(instance))
			{
				Debug.LogWarning("SpawnPool " + poolName + ": " + instance.name + " is not spawned by this pool.");
				return;
			}
			Broadcast(instance, "OnDespawned");
			instance.gameObject.SetActive(false);
		}

		public bool IsSpawned(Transform instance)
		{
			return spawned.Contains(instance);
		}

		// PoolManager's BroadcastMessage(name, this pool, DontRequireReceiver) to the instance and its children.
		void Broadcast(Transform t, string message)
		{
			t.gameObject.SendMessage(message, this, SendMessageOptions.DontRequireReceiver);
			for (int i = 0; i < t.childCount; i++) Broadcast(t.GetChild(i), message);
		}
	}
}
