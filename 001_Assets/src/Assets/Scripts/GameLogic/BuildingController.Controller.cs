using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps a BuildingObject for each building of the loaded base and runs them: hits, boosts, harvest particles, mines.
/// </summary>
public partial class BuildingController : MonoBehaviour
{
	#region Inspector
	// Set these from inspector.
	public GameObject projectileAAMissile;
	public GameObject projectileMortarBomb;
	public GameObject buildingBoostParticlePrefab;
	public GameObject buildingStartBoostParticlePrefab;
	#endregion

	private List<BuildingObject> buildingObjects = new List<BuildingObject>();

	// Damaged buildings are rebuilt only after the player has seen the attack log.
	private bool isAttackLogMessageDialogClosed = true;

	private float startBoostParticleLifeTime = 3f;

	void Start()
	{
		if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq && GVar.Instance.user != null &&
			GVar.Instance.user.DoesBattleLogContainUnreadMessageLogMessages())
		{
			isAttackLogMessageDialogClosed = false;
		}
	}

	void Update()
	{
		for (int i = 0; i < buildingObjects.Count; i++)
		{
			if (buildingObjects[i].buildingGameObject != null)
			{
				buildingObjects[i].UpdateBuilding(Time.deltaTime, isAttackLogMessageDialogClosed);
			}
		}
	}

	#region Buildings
	public void AddBuilding(GameObject buildingGameObject, BuildingBase buildingBase, bool isDefensiveBuilding)
	{
		if (buildingGameObject == null || buildingBase == null)
		{
			return;
		}

		BuildingObject buildingObject = new BuildingObject(buildingGameObject, buildingBase, isDefensiveBuilding);
		buildingObjects.Add(buildingObject);

		buildingObject.SetSnowIfSnowTerrain();
		buildingObject.SetShadowColorRelatedToTerrain();
		buildingObject.UpdateBuildingBorderAreaCache();

		if (buildingBase.IsBoostActive() && GVar.Instance.playerMap.GetCurrentMapMode() != PlayerMap.MapMode.EnemyHq)
		{
			buildingObject.AddBoostParticle(buildingBoostParticlePrefab);
		}

		if (buildingBase.needRearming)
		{
			buildingObject.ShowBrokenMine();
		}

		// TouchClicker finds the building by its id.
		if (ControllerHelper.touchClicker != null)
		{
			ControllerHelper.touchClicker.AddBuilding(buildingGameObject, buildingBase.id);
		}
	}

	public void RemoveBuilding(int buildingId)
	{
		BuildingObject buildingObject = GetBuildingObject(buildingId);
		if (buildingObject == null)
		{
			return;
		}

		buildingObject.HandleBuildingInEnd(ControllerHelper.inGameGUIController);
		buildingObjects.Remove(buildingObject);
		if (buildingObject.buildingGameObject != null)
		{
			Destroy(buildingObject.buildingGameObject);
		}
	}

	public BuildingObject GetBuildingObject(int buildingId)
	{
		for (int i = 0; i < buildingObjects.Count; i++)
		{
			if (buildingObjects[i].buildingBase.id == buildingId)
			{
				return buildingObjects[i];
			}
		}
		return null;
	}

	public Transform GetBuildingArea(int buildingId)
	{
		BuildingObject buildingObject = GetBuildingObject(buildingId);
		return (buildingObject != null) ? buildingObject.buildingArea : null;
	}

	public void UpdateBuildingBorderAreaCache(int buildingId)
	{
		BuildingObject buildingObject = GetBuildingObject(buildingId);
		if (buildingObject != null)
		{
			buildingObject.UpdateBuildingBorderAreaCache();
		}
	}

	public void CheckBuildingsSingUpgradeAndArmor()
	{
		for (int i = 0; i < buildingObjects.Count; i++)
		{
			buildingObjects[i].CheckBuildingSingUpgradeAndArmor();
		}
	}

	public void SetBuildingGroundRelatedToArmorLevel(int buildingId)
	{
		BuildingObject buildingObject = GetBuildingObject(buildingId);
		if (buildingObject != null)
		{
			buildingObject.SetBuildingGroundRelatedToArmorLevel();
			buildingObject.CheckBuildingSingUpgradeAndArmor();
		}
	}

	public void AttackLogMessageDialogClosed()
	{
		isAttackLogMessageDialogClosed = true;
	}
	#endregion

	#region Battle
	public void TakeHit(GameObject shooterGameObject, UnitBase unitBase, int buildingId, float damageBonus)
	{
		BuildingObject buildingObject = GetBuildingObject(buildingId);
		if (buildingObject == null || buildingObject.buildingBase.GetBuildingState() == BuildingBase.BuildingState.Destroyed)
		{
			return;
		}

		buildingObject.TakeHit(unitBase, GetDirectionFromShooter(shooterGameObject, buildingObject), GVar.Instance.battleController, damageBonus);
	}

	public void TakeAreaHit(GameObject shooterGameObject, UnitBase unitBase, Vector3 centerPoint, float areaDamageRadius,
		Base.AreaDamageHitPositionLevel areaDamageHitPositionLevel, bool isHitFromEnemy, float damageBonus)
	{
		// The defender's own troops do not damage its buildings.
		if (isHitFromEnemy)
		{
			return;
		}

		// Copy: a destroyed building may change the list.
		BuildingObject[] hitBuildings = buildingObjects.ToArray();
		for (int i = 0; i < hitBuildings.Length; i++)
		{
			BuildingObject buildingObject = hitBuildings[i];
			if (buildingObject.buildingGameObject == null || buildingObject.buildingBase.GetBuildingState() == BuildingBase.BuildingState.Destroyed)
			{
				continue;
			}

			if (Functions.IsBuildingInAreaHit(centerPoint, buildingObject.buildingGameObject, buildingObject.buildingBase, areaDamageRadius))
			{
				float damageReduction = Functions.GetDamageReductionFromBuildingDistance(centerPoint, buildingObject.buildingGameObject, buildingObject.buildingBase, areaDamageRadius);
				buildingObject.TakeHit(unitBase, GetDirectionFromShooter(shooterGameObject, buildingObject), GVar.Instance.battleController, damageBonus,
					BattleCardBase.CardType.NONE, damageReduction);
			}
		}
	}

	private PeopleController.Direction GetDirectionFromShooter(GameObject shooterGameObject, BuildingObject buildingObject)
	{
		if (shooterGameObject == null)
		{
			return PeopleController.Direction.W;
		}
		return PeopleController.CalculateNewDirectionZ(shooterGameObject.transform.position, buildingObject.buildingGameObject.transform.position);
	}
	#endregion

	#region Particles
	public void ActivateCollectParticle(int buildingId, int amount)
	{
		BuildingObject buildingObject = GetBuildingObject(buildingId);
		if (buildingObject != null)
		{
			buildingObject.InstantiateCollectParticle(buildingObject.buildingBase.generateType, amount);
			buildingObject.CheckAmountVisualization();
		}
	}

	public void AddBuildingStartBoostParticle(int buildingId)
	{
		BuildingObject buildingObject = GetBuildingObject(buildingId);
		if (buildingObject != null && buildingStartBoostParticlePrefab != null)
		{
			Vector3 position = (buildingObject.buildingArea != null) ? buildingObject.buildingArea.position : buildingObject.buildingGameObject.transform.position;
			GameObject startBoostParticle = Instantiate(buildingStartBoostParticlePrefab, position, buildingStartBoostParticlePrefab.transform.rotation) as GameObject;
			if (startBoostParticle != null)
			{
				Destroy(startBoostParticle, startBoostParticleLifeTime);
			}
		}
	}

	public void AddBuildingBoostParticle(int buildingId)
	{
		BuildingObject buildingObject = GetBuildingObject(buildingId);
		if (buildingObject != null)
		{
			buildingObject.AddBoostParticle(buildingBoostParticlePrefab);
		}
	}

	public void ShowBoostParticles()
	{
		for (int i = 0; i < buildingObjects.Count; i++)
		{
			buildingObjects[i].ShowBoostParticle();
		}
	}

	public void HideBoostParticles()
	{
		for (int i = 0; i < buildingObjects.Count; i++)
		{
			buildingObjects[i].HideBoostParticle();
		}
	}

	public void RearmMine(int buildingId)
	{
		BuildingObject buildingObject = GetBuildingObject(buildingId);
		if (buildingObject != null)
		{
			buildingObject.RearmMine();
			buildingObject.ShowArmedMine();
		}
	}
	#endregion
}
