/*
 * Builds the HQ world when the scene starts and places destroyable props on it. Start sizes the
 * current map grid, spawns an invisible ground object and has the map create its world. Props are
 * either rebuilt from the current base's saved list or scattered at random on a fresh base, and
 * each placement blocks cells on the shared map grid and registers the instance with the touch
 * clicker when one exists. OnDestroy finishes construction, corrects tutorial progress, saves and
 * disconnects depending on the global transition flags.
 */
using UnityEngine;
using Vector2i = BasicTypes.Vector2i;
using System.Xml.Serialization;

public class WorldCreator3 : MonoBehaviour
{
    /// <summary>
    /// A new destroyable type needs its prefab here, a branch in both type-to-prefab chains and a
    /// call in AddDestroyables.
    /// </summary>
    public GameObject		terrainPrefab;
    public GameObject		rock01Prefab;
    public GameObject		rock02Prefab;
    public GameObject		ruins01Prefab;
    public GameObject		tree01Prefab;
    public GameObject		tree02Prefab;
    public GameObject		tree03Prefab;
    public GameObject		tree04Prefab;
    public GameObject		treeStump01Prefab;
    public GameObject		giftBox01Prefab;
    
    /// <summary>
    /// Private and false, so it is not set from the Inspector and Start skips building the HUD
    /// texture.
    /// </summary>
    bool guiDrawEnabled = false;
    Texture2D hudTexture = null;
    Rect minimap;
    /// <summary>
    /// Side of the square grid in cells; world positions are centred on the origin, so cell = world
    /// coordinate + 48, e.g. world x -48 is cell 0 and 47 is cell 95.
    /// </summary>
    int worldDimension = 96;

    /// <summary>
    /// Last id given to a randomly placed destroyable; Start adds 1000, so the first generated id
    /// is 1001.
    /// </summary>
    int destroyableId = 0;

    // Use this for initialization
    void Start()
    {
        destroyableId += 1000;
        minimap = new Rect(10f, 10f, worldDimension, worldDimension);

        GVar.Instance.playerMap.InitCurrentMap(worldDimension);

        GenerateGround();

        if (guiDrawEnabled == true)
        {
            UpdateHudTexture();
        }

        GVar.Instance.playerMap.GetCurrentMap().CreateWorld();
    }


    void GenerateGround()
    {
        // Ground is scaled on x and z by worldDimension / 10 (9.6 for 96) and its renderer
        // switched off, so it exists without being drawn.
        GameObject obj = Instantiate(terrainPrefab, Vector3.zero, terrainPrefab.transform.rotation) as GameObject;
        obj.transform.localScale = new Vector3(worldDimension / 10f, 1, worldDimension / 10f);
        obj.GetComponent<Renderer>().enabled = false;
    }

    /// <summary>
    /// Position (-1,-1) selects the random-placement branch, which makes new ids and records each
    /// prop in the current base; FindBuildingAreas runs once after every type is placed.
    /// </summary>
    public void AddDestroyables()
    {
        CreateDestroyable(rock01Prefab, DestroyableBase.DestroyableType.Rock01, new Vector2i(-1, -1), -1);
        CreateDestroyable(rock02Prefab, DestroyableBase.DestroyableType.Rock02, new Vector2i(-1, -1), -1);
        CreateDestroyable(ruins01Prefab, DestroyableBase.DestroyableType.Ruins01, new Vector2i(-1, -1), -1);
        CreateDestroyable(tree01Prefab, DestroyableBase.DestroyableType.Tree01, new Vector2i(-1, -1), -1);
		CreateDestroyable(tree02Prefab, DestroyableBase.DestroyableType.Tree02, new Vector2i(-1, -1), -1);
		CreateDestroyable(tree03Prefab, DestroyableBase.DestroyableType.Tree03, new Vector2i(-1, -1), -1);
		CreateDestroyable(tree04Prefab, DestroyableBase.DestroyableType.Tree04, new Vector2i(-1, -1), -1);
		CreateDestroyable(treeStump01Prefab, DestroyableBase.DestroyableType.TreeStump01, new Vector2i(-1, -1), -1);
		CreateDestroyable(giftBox01Prefab, DestroyableBase.DestroyableType.GiftBox01, new Vector2i(-1, -1), -1);

        if (ControllerHelper.touchClicker != null)
        {
            ControllerHelper.touchClicker.FindBuildingAreas();
        }
    }
    
    /// <summary>
    /// Rebuilds the props saved in the current base at their stored positions and ids, choosing
    /// each prefab by type; nothing new is recorded in the base.
    /// </summary>
    public void LoadDestroyables()
    {
        int destroyableAmount = GVar.Instance.GetCurrentBase().baseDestroyables.Count;

        GameObject	obj = null;

        for (int i = 0; i < destroyableAmount; ++i)
        {
            if (GVar.Instance.GetCurrentBase().baseDestroyables[i].destroyableType == DestroyableBase.DestroyableType.Rock01)
            {
                obj = rock01Prefab;
            }
            else if (GVar.Instance.GetCurrentBase().baseDestroyables[i].destroyableType == DestroyableBase.DestroyableType.Rock02)
            {
                obj = rock02Prefab;
            }
            else if (GVar.Instance.GetCurrentBase().baseDestroyables[i].destroyableType == DestroyableBase.DestroyableType.Ruins01)
            {
                obj = ruins01Prefab;
            }
            else if (GVar.Instance.GetCurrentBase().baseDestroyables[i].destroyableType == DestroyableBase.DestroyableType.Tree01)
            {
                obj = tree01Prefab;
            }
			else if (GVar.Instance.GetCurrentBase().baseDestroyables[i].destroyableType == DestroyableBase.DestroyableType.Tree02)
			{
				obj = tree02Prefab;
			}
			else if (GVar.Instance.GetCurrentBase().baseDestroyables[i].destroyableType == DestroyableBase.DestroyableType.Tree03)
			{
				obj = tree03Prefab;
			}
			else if (GVar.Instance.GetCurrentBase().baseDestroyables[i].destroyableType == DestroyableBase.DestroyableType.Tree04)
			{
				obj = tree04Prefab;
			}
			else if (GVar.Instance.GetCurrentBase().baseDestroyables[i].destroyableType == DestroyableBase.DestroyableType.TreeStump01)
			{
				obj = treeStump01Prefab;
			}
			else if (GVar.Instance.GetCurrentBase().baseDestroyables[i].destroyableType == DestroyableBase.DestroyableType.GiftBox01)
			{
				obj = giftBox01Prefab;
			}
            
            CreateDestroyable(obj, GVar.Instance.GetCurrentBase().baseDestroyables[i]);
        }

        if (ControllerHelper.touchClicker != null)
        {
            ControllerHelper.touchClicker.FindBuildingAreas();
        }
    }

    /// <summary>
    /// Places one saved destroyable; a type with no matching prefab leaves obj null and nothing is
    /// created, and FindBuildingAreas is not called here.
    /// </summary>
    public void CreateDestroyable(DestroyableBase destroyable)
    {
        GameObject	obj = null;
        if (destroyable.destroyableType == DestroyableBase.DestroyableType.Rock01)
        {
            obj = rock01Prefab;
        }
        else if (destroyable.destroyableType == DestroyableBase.DestroyableType.Rock02)
        {
            obj = rock02Prefab;
        }
        else if (destroyable.destroyableType == DestroyableBase.DestroyableType.Ruins01)
        {
            obj = ruins01Prefab;
        }
        else if (destroyable.destroyableType == DestroyableBase.DestroyableType.Tree01)
        {
            obj = tree01Prefab;
        }
		else if (destroyable.destroyableType == DestroyableBase.DestroyableType.Tree02)
		{
			obj = tree02Prefab;
		}
		else if (destroyable.destroyableType == DestroyableBase.DestroyableType.Tree03)
		{
			obj = tree03Prefab;
		}
		else if (destroyable.destroyableType == DestroyableBase.DestroyableType.Tree04)
		{
			obj = tree04Prefab;
		}
		else if (destroyable.destroyableType == DestroyableBase.DestroyableType.TreeStump01)
		{
			obj = treeStump01Prefab;
		}
		else if (destroyable.destroyableType == DestroyableBase.DestroyableType.GiftBox01)
		{
			obj = giftBox01Prefab;
		}
        
        if (obj != null)
        {
            CreateDestroyable(obj, destroyable);
        }
    }

    /// <summary>
    /// Places a destroyable exactly as stored: pos.y is the world z, and its grid cells are blocked
    /// under its own id.
    /// </summary>
    void CreateDestroyable(GameObject destroyable, DestroyableBase destroyableBase)
    {
        HqMap currentMap = GVar.Instance.playerMap.GetCurrentMap();
        int destroyableSize = GVar.Instance.GetDestroyableSize(destroyableBase.destroyableType);

        int realX = destroyableBase.pos.x;
        int realZ = destroyableBase.pos.y;

		GameObject destroyableInstance = Instantiate(destroyable, new Vector3(realX, 0, realZ), Quaternion.identity) as GameObject;
        Functions.SetupBuildingAndTroopsMovingPlane(destroyableInstance, destroyableSize);
        Functions.AddAreaFadeScript(destroyableInstance, false);
        currentMap.SetBlockage(realX + worldDimension / 2, realZ + worldDimension / 2, destroyableSize, destroyableBase.id);
        destroyableInstance.name = GVar.Instance.GetGameObjectNameDestroyable(destroyableBase.id);

        // While destruction is under way the countdown timer is attached to the child named by
        // GVar.Instance.GUITarget.
        if (destroyableBase.IsDestructionUnderWork() == true)
        {
            // Setup timer to the destroyable
            ControllerHelper.inGameGUIController.SetupTimerToDestroyable(destroyableInstance.transform.FindChild(GVar.Instance.GUITarget), destroyableBase, true);
        }

        // Add the destroyable into TouchClicker
        if (ControllerHelper.touchClicker != null)
        {
            ControllerHelper.touchClicker.AddDestroyable(destroyableInstance, destroyableBase.id);
        }
    }

    /// <summary>
    /// Creates GetDestroyableStartCount copies of one type; with pos.x == -1 each gets a random
    /// free spot and a new id and is added to the base, otherwise the given pos and id are used and
    /// the base is untouched.
    /// </summary>
    void CreateDestroyable(GameObject destroyable, DestroyableBase.DestroyableType destroyableType, Vector2i pos, int id)
    {
        HqMap currentMap = GVar.Instance.playerMap.GetCurrentMap();
        int startCount = GVar.Instance.GetDestroyableStartCount(destroyableType);
        
        for (int i = 0; i < startCount; ++i)
        {
            int destroyableSize = GVar.Instance.GetDestroyableSize(destroyableType);
            // Half the footprint rounded up: size 3 gives 2, size 4 gives 2.
            int borderSize = (int)System.Math.Ceiling(destroyableSize / (double)2);

            int realX, realZ;

            if (pos.x == -1)
            {
                // Integer Random.Range excludes its maximum; with borderSize 2 this draws -38 to
                // 36, keeping 8 cells plus half the footprint from each edge.
                realX = Random.Range(-(worldDimension / 2) + 8 + borderSize, (worldDimension / 2) - 8 - borderSize - 1);
                realZ = Random.Range(-(worldDimension / 2) + 8 + borderSize, (worldDimension / 2) - 8 - borderSize - 1);

                // Checks a footprint one cell larger so neighbours keep a gap, redrawing with no
                // attempt limit until the map reports it empty.
                while (currentMap.IsEmptyAtSize(realX + worldDimension / 2, realZ + worldDimension / 2, destroyableSize + 1) == false)
                {
                    realX = Random.Range(-(worldDimension / 2) + 8 + borderSize, (worldDimension / 2) - 8 - borderSize - 1);
                    realZ = Random.Range(-(worldDimension / 2) + 8 + borderSize, (worldDimension / 2) - 8 - borderSize - 1);
                }
            }
            else
            {
                realX = pos.x;
                realZ = pos.y;
            }

			GameObject destroyableInstance = Instantiate(destroyable, new Vector3(realX, 0, realZ), Quaternion.identity) as GameObject;
            Functions.SetupBuildingAndTroopsMovingPlane(destroyableInstance, destroyableSize);
            Functions.AddAreaFadeScript(destroyableInstance, false);
			
            if (pos.x == -1)
            {
                // Incremented before use, and the cells are blocked inside the loop so the next
                // copy's IsEmptyAtSize check avoids this one.
                destroyableId++;
                currentMap.SetBlockage(realX + worldDimension / 2, realZ + worldDimension / 2, destroyableSize, destroyableId);
                GVar.Instance.GetCurrentBase().AddDestroyable(destroyableType, destroyableId, new Vector2i(realX, realZ));
                destroyableInstance.name = GVar.Instance.GetGameObjectNameDestroyable(destroyableId);

                // Add the destroyable into TouchClicker
                if (ControllerHelper.touchClicker != null)
                {
                    ControllerHelper.touchClicker.AddDestroyable(destroyableInstance, destroyableId);
                }
            }
            else
            {
                currentMap.SetBlockage(realX + worldDimension / 2, realZ + worldDimension / 2, destroyableSize, id);
                destroyableInstance.name = GVar.Instance.GetGameObjectNameDestroyable(id);

                // Add the destroyable into TouchClicker
                if (ControllerHelper.touchClicker != null)
                {
                    ControllerHelper.touchClicker.AddDestroyable(destroyableInstance, id);
                }
            }
        }
    }

    // Need to be called every time the building map changes
    void UpdateHudTexture()
    {
        hudTexture = GVar.Instance.playerMap.GetCurrentMap().GenerateFreeAreaMap();
    }

    /// <summary>
    /// Construction is finished everywhere except enemy and replay HQ views; the tutorial, save and
    /// disconnect steps run only when no transition flag is set and the map is not a visited HQ.
    /// </summary>
    void OnDestroy()
    {
        if (GVar.Instance.GetCurrentBase() == null)
        {
            return;
        }

        if (GVar.Instance.playerMap.GetCurrentMapMode() != PlayerMap.MapMode.EnemyHq && GVar.Instance.playerMap.GetCurrentMapMode() != PlayerMap.MapMode.ReplayHq)
        {
            GVar.Instance.GetCurrentBase().FinishAllConstruction();
        }

        if (GVar.Instance.returningToOwnBase == false && 
			GVar.Instance.goingToBattle == false && 
			GVar.Instance.goingToWarBattle == false && 
			GVar.Instance.goingToReplay == false && 
			GVar.Instance.goingToRevengeBattle == false && 
			GVar.Instance.playerMap.GetCurrentMapMode() != PlayerMap.MapMode.VisitHq &&
			GVar.Instance.comingFromMainMenu == false
			)
        {
			// Need to have this fix because the tutorial jumps back from attack if you are returning or leaving the battle back to your base
			// Similar fix for other battles
			if(GVar.Instance.user.tutorial.currentStep > TutorialStep.Attack1 && GVar.Instance.user.tutorial.currentStep < TutorialStep.Attack2)
			{
				// Relies on TutorialStep order: steps strictly between Attack1 and Attack2 are
				// reset to Attack2.
				Debug.Log("Exitted in the middle of battle in tutorial -> Jump back a few steps");
				GVar.Instance.user.tutorial.JumpBackToStep(TutorialStep.Attack2);
			}
			else if(GVar.Instance.user.tutorial.currentStep >= TutorialStep.Attack2 && GVar.Instance.user.tutorial.currentStep < TutorialStep.Engineer1)
			{
				// Steps from Attack2 up to, but not including, Engineer1 move on to Engineer1.
				Debug.Log("Exitted in the middle of battle in tutorial -> Jump over the battle");
				GVar.Instance.user.tutorial.JumpBackToStep(TutorialStep.Engineer1);
			}


			// Autosaves only the player's own HQ, only in slot 1, and only when not loaded from
			// the network.
			if(GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq && GVar.Instance.saveSystem.saveSlotNumber == 1 && GVar.Instance.loadFromNet == false)
			{
				GVar.Instance.saveSystem.Save(false);
			}


			// If we are in net game, mark us as offline and disconnect
			if(GVar.Instance.loadFromNet == true)
			{
				GVar.Instance.isPlaying = false;
				NetClient.Disconnect();
			}
        }
    }
}
