/*
 * Keeps one pool of five instances for each battle particle path, ready before any is needed.
 * Awake registers the manager in ControllerHelper, and Start builds every instance under it at the
 * hidden position, with a ParticleSetInactive component on each. Each getter maps a building size,
 * resource type or event to a path and returns the first idle instance of that path's pool.
 * Callers must check for null: it comes back when the pool is empty or every instance is busy.
 */
using System.Collections.Generic;
using UnityEngine;

/*
 * Where the particle prefabs are, and the pools of battle particles (explosions, collect effects) that are played at a
 * position and go back to the pool when they are done (ParticleSetInactive).
 */
public class ParticleManager : MonoBehaviour 
{
	public const string buildingUpgradeArmor			= "Prefabs/Particles/BuildingUpgradeArmor";
	public const string buildingPositioning				= "Prefabs/Particles/BuildingPositioning";
	public const string buildingPositioningSnow			= "Prefabs/Particles/BuildingPositioningSnow";
	public const string battleCardEMPActiveSmall		= "Prefabs/Particles/BattleCardEMPActiveSmall";
	public const string battleCardEMPActiveMedium		= "Prefabs/Particles/BattleCardEMPActiveMedium";
	public const string battleCardEMPActiveLarge		= "Prefabs/Particles/BattleCardEMPActiveLarge";
	public const string claimParticle					= "Prefabs/Particles/ClaimParticle";
	public const string gotoIndicator					= "Prefabs/Particles/GotoIndicator";
	public const string attackIndicator					= "Prefabs/Particles/AttackIndicator";

	public const string buildingExplosionSmall			= "Prefabs/Particles/BuildingExplosionSmall";
	public const string buildingExplosionLarge			= "Prefabs/Particles/BuildingExplosionLarge";
	public const string mineExplosion					= "Prefabs/Particles/MineExplosion";
	public const string empMineExplosion				= "Prefabs/Particles/EMPMineExplosion";
	public const string missileExplosion				= "Prefabs/Particles/MissileExplosion";
	public const string collectCoins					= "Prefabs/Particles/CollectCoins";
	public const string collectSupplies					= "Prefabs/Particles/CollectSupplies";

	// pooled particles wait here, out of sight
	public static Vector3 particleInactivePosition		= new Vector3(0f, -1000f, 0f);

	public GameObject rearmMine;

	private Dictionary<string, List<ParticleSetInactive>> pools = new Dictionary<string, List<ParticleSetInactive>>();

	// the battle particles are made before they are needed: each sets itself inactive at its start, ready to play
	private const int poolSize = 5;
	private static readonly string[] pooledParticles = { buildingExplosionSmall, buildingExplosionLarge, mineExplosion, empMineExplosion,
		missileExplosion, collectCoins, collectSupplies };

	void Awake() 
	{
		// Set in Awake so other scripts can reach the manager early, but the pools fill only in
		// Start; a getter called before then returns null.
		ControllerHelper.particleManager = this;
	}

	void Start() 
	{
		foreach (string path in pooledParticles) 
		{
			for (int i = 0; i < poolSize; i++) 
			{
				// Seven paths times five gives 35 instances made at scene start.
				AddParticle(path);
			}
		}
	}

	public ParticleSetInactive GetBuildingExplosionParticle(Base.BuildingType buildingType) 
	{
		// A size above 4 picks the large explosion: size 4 gives small, 5 gives large.
		return GetParticle(GVar.Instance.GetBuildingSize(buildingType) > 4 ? buildingExplosionLarge : buildingExplosionSmall);
	}

	public ParticleSetInactive GetCollectParticle(GameResource.ResourceType resourceType) 
	{
		// Every type other than Supplies plays the coins effect.
		return GetParticle(resourceType == GameResource.ResourceType.Supplies ? collectSupplies : collectCoins);
	}

	public ParticleSetInactive GetMineExplosionParticle() 
	{
		return GetParticle(mineExplosion);
	}

	public ParticleSetInactive GetEMPMineExplosionParticle() 
	{
		return GetParticle(empMineExplosion);
	}

	public ParticleSetInactive GetMissileExplosionParticle() 
	{
		return GetParticle(missileExplosion);
	}

	// a particle of the pool that is not playing (none when all are busy)
	private ParticleSetInactive GetParticle(string path) 
	{
		List<ParticleSetInactive> pool;
		// Only paths in pooledParticles have a list, so any other path returns null.
		if (!pools.TryGetValue(path, out pool)) 
		{
			return null;
		}

		for (int i = 0; i < pool.Count; i++) 
		{
			// An inactive instance counts as free. Destroyed entries are skipped. A caller that
			// never activates the returned instance gets the same one on the next call.
			if (pool[i] != null && !pool[i].gameObject.activeSelf) 
			{
				return pool[i];
			}
		}
		return null;
	}

	private void AddParticle(string path) 
	{
		List<ParticleSetInactive> pool;
		if (!pools.TryGetValue(path, out pool)) 
		{
			pool = new List<ParticleSetInactive>();
			// The list is stored before the prefab loads, so a path whose prefab is missing keeps
			// an empty pool and its getter returns null.
			pools[path] = pool;
		}

		GameObject prefab = Resources.Load(path) as GameObject;
		if (prefab == null) 
		{
			return;
		}

		GameObject particle = Instantiate(prefab, particleInactivePosition, prefab.transform.rotation) as GameObject;
		particle.transform.parent = transform;
		ParticleSetInactive particleSetInactive = particle.GetComponent<ParticleSetInactive>();
		if (particleSetInactive == null) 
		{
			// Ensures every pooled entry carries ParticleSetInactive, even when the prefab has
			// none.
			particleSetInactive = particle.AddComponent<ParticleSetInactive>();
		}
		pool.Add(particleSetInactive);
	}
}
