using System;
using System.Collections.Generic;
using UnityEngine;

/*
 * The base scene's resources: the building prefabs by type, the block map of a base layout, the buildings the base
 * editor has taken off the map, the grounds of buildings by terrain, and the time the application was paused.
 */
public class ResourceGUI : MonoBehaviour 
{
	public const string buildingPrefabsPath		= "Prefabs/Buildings/";
	public const string decorationPrefabsPath	= "Prefabs/Decorations/";

	// the building grounds texture: one row of ground sprites for each terrain type
	public const int groundSpriteSize			= 256;

	[HideInInspector] public bool VipYardNeedRemove = false;

	private List<int> buildingsHiddenInEditorMode = new List<int>();

	void Awake() 
	{
		ControllerHelper.resourceGUI = this;
	}

	void OnApplicationPause(bool pauseStatus) 
	{
		NetClient.applicationPaused = pauseStatus;
		if (pauseStatus) 
		{
			NetClient.applicationPauseTime = DateTime.UtcNow;
		}
	}

	// after a purchase or a sign-in the time spent outside the game is not counted as a pause
	public void ResetPauseTime() 
	{
		NetClient.applicationPauseTime = DateTime.UtcNow;
	}

	public GameObject GetPrefabByType(Base.BuildingType buildingType) 
	{
		string path = buildingType.ToString().StartsWith("Decoration") ? decorationPrefabsPath + buildingType : buildingPrefabsPath + "Building" + buildingType;
		return Resources.Load(path) as GameObject;
	}

	#region BASE LAYOUT
	// canyons and bridges of the layout on the current map (the map is cleared before)
	public void ReadBaseBlockMap(string layoutId) 
	{
		int[] arrayOfObstacles = GeneratePathMap.Generate(layoutId);
		HqMap map = GVar.Instance.playerMap.GetCurrentMap();
		int size = HqMap.worldSideSize;

		for (int i = 0; i < size; i++) 
		{
			for (int j = 0; j < size; j++) 
			{
				int k = i * size + j;
				if (k >= arrayOfObstacles.Length) 
				{
					continue;
				}
				if (arrayOfObstacles[k] == 0) 	// canyon
				{
					map.SetCanyon(size - 1 - i, size - 1 - j, 1);
				}
				else if (arrayOfObstacles[k] == 2)	// bridge
				{
					map.SetBridge(size - 1 - i, size - 1 - j, 1);
				}
			}
		}
	}

	public void InitGridStuff() 
	{
		if (ControllerHelper.touchClicker != null) 
		{
			ControllerHelper.touchClicker.SetGrid();
		}
	}
	#endregion

	#region EDITOR MODE
	public void HideBuildingInEditorMode(int buildingId) 
	{
		GameObject building = ControllerHelper.touchClicker.GetBuildingWithId(buildingId);
		if (building != null) 
		{
			building.SetActive(false);
		}
		if (!buildingsHiddenInEditorMode.Contains(buildingId)) 
		{
			buildingsHiddenInEditorMode.Add(buildingId);
		}
	}

	public GameObject ShowBuildingInEditorMode(int buildingId) 
	{
		buildingsHiddenInEditorMode.Remove(buildingId);
		GameObject building = ControllerHelper.touchClicker.GetBuildingWithId(buildingId);
		if (building != null) 
		{
			building.SetActive(true);
		}
		return building;
	}

	public bool IsBuildingHiddenInEditorMode(int buildingId) 
	{
		return buildingsHiddenInEditorMode.Contains(buildingId);
	}
	#endregion

	// The ground under a building shows the base's terrain: its sprite is taken from the terrain's row of the grounds
	// texture, the column by the building's size.
	public static void SetBuildingGroundsRelatedToTerrainType(GameObject building, Base.BuildingType buildingType, Base.TerrainType terrainType) 
	{
		if (building == null) 
		{
			return;
		}

		Transform ground = building.transform.Find("Ground");
		if (ground == null || ground.GetComponent<MeshFilter>() == null || ground.GetComponent<MeshFilter>().mesh == null) 
		{
			return;
		}

		int column = Mathf.Max(0, GVar.Instance.GetBuildingSize(buildingType) / 2 - 1);
		Functions.SetBuildingGround(ground.GetComponent<MeshFilter>().mesh, groundSpriteSize, column * groundSpriteSize, (int)terrainType * groundSpriteSize);
	}
}
