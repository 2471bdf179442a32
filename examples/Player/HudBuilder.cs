// The in-game GUI of the base and battle scenes, as the GUI prefab holds it: the InGameGUIController (tag
// "GUIController") with the HUD parts its pieces find by name under its references, the context menu's seven buttons,
// OK and Cancel, and its submenus each wired to it; MyDeviceOrientation registers the scene's controllers.
using System.Collections.Generic;
using UnityEngine;

public static class HudBuilder
{
	public static InGameGUIController Build(SceneBuilder scene)
	{
		GameObject root = scene.Make("UI Root - HUD");
		root.AddComponent<UIRoot>();
		Camera uiCamera = scene.Add<Camera>("UICamera", root);
		uiCamera.gameObject.tag = "SecondCamera";
		// NGUI's camera of the interface: it sees the UI layer and tells the menus which camera a touch came through
		uiCamera.cullingMask = 1 << LayerMask.NameToLayer("UI");
		uiCamera.gameObject.AddComponent<UICamera>();

		InGameGUIController gui = scene.Add<InGameGUIController>("InGameGUIController", root);
		gui.gameObject.tag = "GUIController";
		// buttons flash and grey out by swapping their sprite's atlas (ControllerHelper finds it by its tag)
		AtlasHandler atlasHandler = scene.Add<AtlasHandler>("AtlasHandler", root);
		atlasHandler.gameObject.tag = "AtlasHandler";
		// Wired right away, separately from the controller.
		scene.Wire(atlasHandler);

		// the HUD corners slide in and out
		foreach (string corner in new[] { "topMid", "topRightCorner", "topLeftCorner", "botRightCorner", "botLeftCorner", "visitOtherHud" })
			scene.Make(corner, root).AddComponent<UIFrameAnimator>();

		// resources: label, max label, icon and a three-part bar each
		foreach (string resource in new[] { "coin", "supply", "allianceMoney" })
		{
			// The same topMid each time; it was made by the corners loop above.
			GameObject topMid = scene.Find("topMid");
			scene.Add<UILabel>(resource + "Label", topMid);
			scene.Add<UILabel>(resource + "MaxLabel", topMid);
			scene.Add<UISprite>(resource + "Icon", topMid);
			ThreePartBar(scene, scene.Make(resource + "SliderParent", topMid));
		}
		scene.Add<UILabel>("medalLabel", scene.Find("topMid"));
		scene.Add<UISprite>("medalIcon", scene.Find("topMid"));

		GameObject engineers = scene.Make("EngineersParent", scene.Find("topMid"));
		scene.Add<UILabel>("engineersLabel", engineers);
		scene.Add<UILabel>("Label - EngineersText", engineers);

		GameObject topLeft = scene.Find("topLeftCorner");
		GameObject nameLevel = scene.Make("nameLevelParent", topLeft);
		nameLevel.AddComponent<Animation>();
		gui.playerName = scene.Add<UILabel>("playerName", nameLevel);
		scene.Add<UILabel>("levelNumber", nameLevel);
		GameObject xpBar = scene.Make("experienceSliderParent", nameLevel);
		ThreePartBar(scene, xpBar);
		// The bar's background is added after its three foreground parts.
		scene.Add<UISprite>("Background", xpBar);
		GameObject allianceParent = scene.Make("allianceParent", topLeft);
		allianceParent.AddComponent<Animation>();
		gui.allianceName = scene.Add<UILabel>("allianceName", allianceParent);
		GameObject battleRank = scene.Make("battleRankParent", topLeft);
		scene.Add<UILabel>("rankLabel", battleRank);
		scene.Add<UILabel>("Label - RankTitle", battleRank);
		GameObject shield = scene.Make("ShieldParent", scene.Find("topRightCorner"));
		scene.Add<UILabel>("shieldDuration", shield);
		scene.Add<UILabel>("Label - ShieldText", shield);
		scene.Add<UISprite>("shieldIcon", shield);

		// the visited player's corner: name, level, xp bar, battle rank, alliance banner and the way back (made after the
		// own corner, whose parts the controller's fields name alike)
		GameObject visit = scene.Find("visitOtherHud");
		GameObject returnButton = scene.Make("Button - ReturnToBase", scene.Make("BotLeft", visit));
		scene.Add<UILabel>("Label", returnButton);
		returnButton.AddComponent<BoxCollider>();
		UIButtonMessage back = returnButton.AddComponent<UIButtonMessage>();
		back.target = gui.gameObject;
		back.functionName = "BackToBaseButtonClicked";
		GameObject visitTopLeft = scene.Make("TopLeft", visit);
		GameObject visitNameLevel = scene.Make("NameLevelParent", visitTopLeft);
		scene.Add<UILabel>("Label - RankTitle", visitNameLevel);
		gui.visitPlayerName = scene.Add<UILabel>("visitPlayerName", visitNameLevel);
		gui.visitLevel = scene.Add<UILabel>("visitLevel", visitNameLevel);
		gui.visitRank = scene.Add<UILabel>("Label - Rank", visitNameLevel);
		gui.visitXpSliderParent = scene.Make("visitXpSliderParent", visitNameLevel).transform;
		ThreePartBar(scene, gui.visitXpSliderParent.gameObject);
		scene.Add<UISprite>("Sprite (HD_hud2_barPointy) 2", visitNameLevel);
		scene.Add<UISprite>("Sprite (HD_hud2_battleRank_icon)", visitNameLevel);
		GameObject visitAlliance = scene.Make("AllianceParent", visitTopLeft);
		gui.visitAllianceName = scene.Add<UILabel>("visitAllianceName", visitAlliance);
		scene.Add<UISprite>("Sprite - Banner", visitAlliance);
		scene.Add<UISprite>("Sprite - Frame", visitAlliance);

		GameObject botRight = scene.Find("botRightCorner");
		// the attack button opens the find-match menu
		GameObject battleButton = scene.Make("battleButton", botRight);
		scene.Add<UILabel>("Label", battleButton);
		battleButton.AddComponent<BoxCollider>();
		UIButtonMessage attack = battleButton.AddComponent<UIButtonMessage>();
		// FindMatchSubMenu must already be in the scene here; the target is read only once.
		attack.target = scene.Find("FindMatchSubMenu");
		attack.functionName = "AttackButtonClicked";
		GameObject vip = scene.Make("vipButton", botRight);
		scene.Make("BtnDis", vip);
		scene.Make("BtnShine", vip);
		scene.Make("ParentNew", scene.Make("bagButton", botRight));
		// the war button, shown while the alliance is at war, with the war's time left
		scene.Add<UILabel>("Label - WarTimeLeft", scene.Make("warButton", botRight));
		// the shop button opens the shop
		GameObject shopButton = scene.Make("Button - Shop", scene.Find("botLeftCorner"));
		scene.Add<UILabel>("Label", shopButton);
		shopButton.AddComponent<BoxCollider>();
		UIButtonMessage shop = shopButton.AddComponent<UIButtonMessage>();
		shop.target = gui.gameObject;
		shop.functionName = "OpenRechageShop";

		// the context menu: seven buttons with their labels, sprites and reload bar
		GameObject contextMenu = scene.Make("contextMenuParent", root);
		scene.Add<UILabel>("contextBuildingLabel", contextMenu);
		scene.Add<UILabel>("contextBuildingReinforcementLabel", contextMenu);
		// For example, i = 0 gives "Button - Context1", which sends "ContextButton1Clicked". i = 6
		// gives Context7.
		gui.contextButtons = new GameObject[7];
		for (int i = 0; i < gui.contextButtons.Length; i++)
		{
			GameObject button = scene.Make("Button - Context" + (i + 1), contextMenu);
			// A 90 × 90 touch area, one unit deep.
			button.AddComponent<BoxCollider>().size = new Vector3(90f, 90f, 1f);
			button.AddComponent<UIButton>();
			UIButtonMessage message = button.AddComponent<UIButtonMessage>();
			message.target = gui.gameObject;
			message.functionName = "ContextButton" + (i + 1) + "Clicked";
			foreach (string label in new[] { "Label - Top", "Label - Bot", "Label - Boost", "Label - ArmourLevel", "Label" })
				scene.Add<UILabel>(label, button);
			scene.Add<UISprite>("Sprite", button);
			scene.Add<UISprite>("Background", button);
			GameObject reloadBar = scene.Make("ReloadBar", button);
			ThreePartBar(scene, reloadBar);
			gui.contextButtons[i] = button;
		}

		scene.Add<UISprite>("Sprite (white_16x16_transparency)", scene.Make("blackVeilParent", root));
		GameObject cinematicBars = scene.Make("cinematicBarsParent", root);
		scene.Add<UISprite>("Top", cinematicBars);
		scene.Add<UISprite>("Bottom", cinematicBars);
		GameObject looneyToons = scene.Make("looneyToonsParent", root);
		scene.Add<SceneChangeCircleAnimation>("circle", scene.Make("LooneyToonsEnd", looneyToons));

		GameObject notifications = scene.Make("notificationParent", root);
		foreach (string notification in new[] { "redNotificationText", "whiteNotificationText" })
		{
			GameObject go = scene.Make(notification, notifications);
			go.AddComponent<UILabel>();
			go.AddComponent<NotificationHandler>();
			// Notifications stay inactive until shown.
			go.SetActive(false);
		}

		// the world-space cloneables: timers above buildings, harvest buttons, amounts, bubbles, bars
		GameObject worldGui = scene.Make("BuildingSpritesPanel", root);
		worldGui.tag = "BuildingSpritesPanel";
		scene.Add<UILabel>("Timer", scene.Make("timerCloneable", worldGui));
		// a harvest button: HarvestHandler shows its "Button" (a collider, NGUI button calling Harvest) and sets its "Icon"
		GameObject harvestButton = scene.Make("Button", scene.Make("harvestButtonCloneable", worldGui));
		harvestButton.AddComponent<BoxCollider>();
		harvestButton.AddComponent<UIButton>();
		harvestButton.AddComponent<UIButtonMessage>().functionName = "Harvest";
		scene.Add<UISprite>("Icon", harvestButton);
		// an amount rising over a building: its tween calls DestroyItself at the end (SetupHarvestAmount)
		scene.Add<UILabel>("harvestAmountLabelCloneable", worldGui).gameObject.AddComponent<UILabelMover>();
		scene.Add<UILabel>("Label", scene.Make("buildingBubbleCloneable", worldGui));
		foreach (string bar in new[] { "barFriendliesCloneable", "barEnemiesCloneable" })
		{
			GameObject go = scene.Make(bar, worldGui);
			BarHandler barHandler = go.AddComponent<BarHandler>();
			barHandler.healthSprite = scene.Add<UISprite>("Health", go);
			barHandler.reinforcementSprite = scene.Add<UISprite>("Reinforcement", go);
			// The bars stay hidden until a building needs one.
			go.SetActive(false);
		}
		// OK and Cancel of a new building, above it in the world (GUISpawner finds them as "OkAndCancel/Button - Ok")
		GameObject okCancel = scene.Make("OkAndCancel", worldGui);
		gui.okCancelParent = okCancel;
		foreach (string button in new[] { "Button - Ok", "Button - Cancel" })
		{
			GameObject go = scene.Make(button, okCancel);
			scene.Add<UISprite>("Background", go);
			go.AddComponent<BoxCollider>();
			UIButtonMessage message = go.AddComponent<UIButtonMessage>();
			message.target = gui.gameObject;
			// Ok sends OkButtonClicked; Cancel sends CancelButtonClicked.
			message.functionName = button == "Button - Ok" ? "OkButtonClicked" : "CancelButtonClicked";
		}

		GameObject buildingText = scene.Make("BuildingText", worldGui);
		scene.Add<UILabel>("buildingTextLabel", buildingText);
		scene.Add<UILabel>("buildingLevelLabel", buildingText);

		// The controller is wired once all HUD parts exist, before the submenus that call back
		// into it.
		scene.Wire(gui);

		// each submenu shows its own objects under its own targetParent and calls back the controller
		List<SubMenuBase> subMenus = new List<SubMenuBase>(root.GetComponentsInChildren<SubMenuBase>(true));
		// The SubMenus object may be absent, so its lookup is checked before use.
		if (scene.Find("SubMenus") != null)
			subMenus.AddRange(scene.Find("SubMenus").GetComponentsInChildren<SubMenuBase>(true));
		foreach (SubMenuBase subMenu in subMenus)
		{
			subMenu.parentScript = gui;
			// An already set targetParent is kept. Otherwise, one named after the submenu is made
			// under it.
			if (subMenu.targetParent == null)
				subMenu.targetParent = scene.Make(subMenu.name + " targetParent", subMenu.gameObject);
			scene.Wire(subMenu);
		}

		// Added last, once the controller and submenus exist.
		scene.Add<MyDeviceOrientation>("MyDeviceOrientation");
		return gui;
	}

	// "Foreground - 1..3", the parts of the game's bars (GetUISpritesOfThreePartBar)
	static void ThreePartBar(SceneBuilder scene, GameObject parent)
	{
		// Numbered 1 to 3 inclusive, as the bar's readers expect.
		for (int i = 1; i <= 3; i++)
			scene.Add<UISprite>("Foreground - " + i, parent);
	}
}
