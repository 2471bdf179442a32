// The base editor as its UI root prefab holds it (UiRootSwitcher makes it from "Prefabs/UI/UiRoots/UI Root (2D) - Editor
// ..." when the HUD's editor button is pressed): the root tagged "MapEditor" with its camera and AtlasHandler, the
// "GUIController" with the EditorController and the parts it finds by name (the building and layout scroll lists with the
// item they clone, the theme buttons, the save/exit/clear/erase/layouts buttons, the popup with its EditorPopup), and the
// panel with the button that removes an obstacle. The base scene also gets its ResourceGUI (layouts, prefabs, the
// buildings the editor takes off the map) when no other part of the scene made one.
using UnityEngine;

public static class EditorScenes
{
	// The assets loaded by path: called once with the scenes.
	public static void RegisterResources()
	{
		// Each lambda captures its own iteration's name, so the iPad and iPhone paths each build a
		// root named after their own prefab.
		foreach (string name in new string[] { StringHelper.GetIpadEditorPrefabName(), StringHelper.GetIphoneEditorPrefabName() })
			Host.RegisterResource(UiRootSwitcher.uiRootsPath + name, () => EditorRoot(name));
	}

	public static void Build(SceneBuilder scene)
	{
		// Only one ResourceGUI per scene: it is added only when no other part of the scene has
		// made one.
		if (Object.FindObjectOfType<ResourceGUI>() == null)
			scene.Add<ResourceGUI>("ResourceGUI");
	}

	static GameObject EditorRoot(string name)
	{
		SceneBuilder prefab = new SceneBuilder();
		GameObject root = prefab.Make(name);
		root.tag = "MapEditor";
		root.AddComponent<UIRoot>();
		Camera uiCamera = prefab.Add<Camera>("UICamera", root);
		// Same tag as the HUD's UI camera.
		uiCamera.gameObject.tag = "SecondCamera";

		// the save and clear buttons are greyed out by swapping their sprites' atlas (assets of their own, not in the root)
		UIAtlas normalAtlas = new GameObject("HD_softEdges").AddComponent<UIAtlas>();
		AtlasHandler atlasHandler = prefab.Add<AtlasHandler>("AtlasHandler", root);
		// Each array holds one atlas. The highlighted state reuses the normal atlas instance, so
		// highlighting shows the normal look.
		atlasHandler.normalAtlases = new UIAtlas[] { normalAtlas };
		atlasHandler.greyScaledAtlases = new UIAtlas[] { new GameObject("HD_softEdges_grey").AddComponent<UIAtlas>() };
		atlasHandler.highlightedAtlases = new UIAtlas[] { normalAtlas };

		// the obstacle's remove button follows the obstacle tapped in the editor
		GameObject buildingSprites = prefab.Make("BuildingSpritesPanel", root);
		buildingSprites.tag = "BuildingSpritesPanel";
		GameObject instantRemove = prefab.Make("InstantRemove", buildingSprites);
		GameObject removeButton = Button(prefab, "Button - InstantRemove", instantRemove, null);
		// The remove button starts hidden.
		removeButton.SetActive(false);

		GameObject guiController = prefab.Make("GUIController", root);
		guiController.tag = "GUIController";
		EditorController editor = guiController.AddComponent<EditorController>();
		// The message target is set here rather than in Button, because GUIController did not
		// exist yet when the button was made.
		removeButton.GetComponent<UIButtonMessage>().functionName = "RemoveSelectedDestroyableButtonClicked";
		removeButton.GetComponent<UIButtonMessage>().target = guiController;

		// bottom: the buildings taken off the map
		editor.bottomLayoutElement = Frame(prefab, "BottomLayout", root);
		GameObject buildingScrollParent = prefab.Make("BuildingScrollParent", editor.bottomLayoutElement);
		prefab.Add<UISprite>("Sprite (HD_baseEditor_blackBG)", buildingScrollParent);
		editor.buildingScroll = ScrollList(prefab, "BuildingScroll", buildingScrollParent);
		// The path depends on the names ScrollList gives, "UIGrid" and "Item 0".
		GameObject buildingItem = prefab.Make("Button - ClonableBuildingItem", editor.buildingScroll.transform.Find("UIGrid/Item 0").gameObject);
		// Unlike the other buttons, this one calls a static delegate rather than sending a message
		// to a target.
		EventDelegate.Add(buildingItem.AddComponent<UIButton>().onClick, BuildingItemClicked);
		buildingItem.AddComponent<BoxCollider>();
		prefab.Add<UILabel>("Label - Level", buildingItem);
		prefab.Add<UILabel>("Label - Amount", buildingItem);
		prefab.Make("amount BG", buildingItem);

		// left: the layouts and the themes
		editor.leftLayoutElement = prefab.Make("LeftLayout", root);
		editor.layoutScroll = ScrollList(prefab, "LayoutScroll", editor.leftLayoutElement);
		GameObject layoutItem = Button(prefab, "Button - ClonableLayoutItem", editor.layoutScroll.transform.Find("UIGrid/Item 0").gameObject, guiController);
		layoutItem.GetComponent<UIButtonMessage>().functionName = "LayoutSelectionButtonClicked";
		prefab.Add<UISprite>("Sprite (HD_baseEditor_selectedMap_borders)", layoutItem);
		prefab.Add<UILabel>("Label - Level", layoutItem);
		prefab.Add<UISprite>("Sprite - Layout Icon", layoutItem);
		prefab.Add<UILabel>("Label - Locked", layoutItem);
		prefab.Add<UISprite>("Sprite - Lock", layoutItem);
		prefab.Make("ParentNew", layoutItem);

		editor.leftThemesElement = prefab.Make("LeftThemes", root);
		prefab.Make("selected frames", editor.leftThemesElement);
		prefab.Add<UISprite>("ThemeSprite", editor.leftThemesElement);
		prefab.Add<UILabel>("Label - Theme name", editor.leftThemesElement);
		// One theme button per TerrainType name, numbered from 1.
		for (int i = 0; i < System.Enum.GetNames(typeof(Base.TerrainType)).Length; i++)
		{
			GameObject theme = Button(prefab, "Button - Theme " + (i + 1), editor.leftThemesElement, guiController);
			theme.GetComponent<UIButtonMessage>().functionName = "ThemeButtonClicked";
			// Stacked 100 units apart going down. For example, i = 2 gives y = -200.
			theme.transform.localPosition = new Vector3(0f, -100f * i, 0f);
			prefab.Make("ParentNew", theme);
		}

		// right: save, exit, clear all, erase mode
		editor.rightSideLayoutElement = Frame(prefab, "RightSide", root);
		GameObject saveMapParent = prefab.Make("SaveMapParent", editor.rightSideLayoutElement);
		editor.saveMapButton = Button(prefab, "Button - SaveMap", saveMapParent, guiController);
		editor.saveMapButton.GetComponent<UIButtonMessage>().functionName = "SaveMapButtonClicked";
		editor.exitButton = Button(prefab, "Button - Exit", editor.rightSideLayoutElement, guiController);
		editor.exitButton.GetComponent<UIButtonMessage>().functionName = "ExitButtonClicked";
		editor.clearAllButton = Button(prefab, "Button - ClearAll", editor.rightSideLayoutElement, guiController);
		editor.clearAllButton.GetComponent<UIButtonMessage>().functionName = "ClearAllButtonClicked";
		editor.eraseModeButton = Button(prefab, "Button - EraseMode", editor.rightSideLayoutElement, guiController);
		editor.eraseModeButton.GetComponent<UIButtonMessage>().functionName = "EraseModeButtonClicked";
		prefab.Make("highlight", editor.eraseModeButton);
		// "Background" is the sprite that Button makes.
		editor.eraseButtonBG = editor.eraseModeButton.transform.Find("Background").GetComponent<UISprite>();
		// These sprites start on the same atlas instance that is listed in the AtlasHandler's
		// normalAtlases.
		foreach (GameObject button in new GameObject[] { editor.saveMapButton, editor.clearAllButton })
		{
			button.transform.Find("Background").GetComponent<UISprite>().atlas = normalAtlas;
			button.transform.Find("Sprite").GetComponent<UISprite>().atlas = normalAtlas;
		}

		// top: the layouts button with its badge, the medals, the header
		editor.topRightLayoutElement = Frame(prefab, "TopRight", root);
		editor.layoutsButton = Button(prefab, "Button - Layouts", editor.topRightLayoutElement, guiController);
		editor.layoutsButton.GetComponent<UIButtonMessage>().functionName = "LayoutsButtonClicked";
		editor.layoutsButton.AddComponent<UIPlaySound>();
		// Nested as TotalCount / Shop - New total / Label - RankBadge under the layouts button.
		prefab.Add<UILabel>("Label - RankBadge", prefab.Make("Shop - New total", prefab.Make("TotalCount", editor.layoutsButton)));
		editor.medalsAmount = prefab.Add<UILabel>("Label - Medals", editor.topRightLayoutElement);
		editor.topMidElement = Frame(prefab, "TopMid", root);
		editor.baseEditorViewLabel = prefab.Add<UILabel>("Label - Base editor view", prefab.Make("HeaderParent", editor.topMidElement));

		// the popup that asks before saving, leaving, removing an obstacle or buying a theme
		EditorPopup popup = prefab.Add<EditorPopup>("FinishWithMedalsPopup", root);
		editor.doWithMedalsPopup = popup.gameObject;
		// The popup shows its parts under its own object.
		popup.targetParent = popup.gameObject;
		popup.editorController = editor;
		popup.topicTextLabel = prefab.Add<UILabel>("Label - Topic", popup.gameObject);
		popup.bodyTextLabel = prefab.Add<UILabel>("Label - Body", popup.gameObject);
		// OK and Close send their messages to the popup's object, not to GUIController.
		GameObject okButton = Button(prefab, "Button - FinishWithMedalsOk", popup.gameObject, popup.gameObject);
		okButton.GetComponent<UIButtonMessage>().functionName = "FinishWithMedalsOkClicked";
		// "Label" is the label that Button makes.
		popup.buttonTextLabel = okButton.transform.Find("Label").GetComponent<UILabel>();
		GameObject closeButton = Button(prefab, "Button - FinishWithMedalsClose", popup.gameObject, popup.gameObject);
		closeButton.GetComponent<UIButtonMessage>().functionName = "FinishWithMedalsCloseButtonClicked";

		editor.notificationParent = prefab.Make("NotificationParent", root);
		UILabel whiteText = prefab.Add<UILabel>("WhiteNotificationText", editor.notificationParent);
		whiteText.gameObject.AddComponent<NotificationHandler>();
		// Hidden until a notification is shown.
		whiteText.gameObject.SetActive(false);
		editor.whiteNotificationText = whiteText.gameObject;

		// Called once every part exists under the root.
		prefab.Wire(editor);
		return root;
	}

	// The event delegate of the list's item (EditorController.BuildingButtonArrayClicked: "Handled by eventdelegate!"): the
	// building of the item pressed (its name ends in the building's id) comes back to the map where the finger is, to be
	// put down there.
	static void BuildingItemClicked()
	{
		// The item's parent names the building. For example, "Item 12" gives id 12. A name with no
		// space is parsed whole, and int.Parse throws on text that is not a number.
		string item = UIButton.current.transform.parent.name;
		int buildingId = ControllerHelper.GetEditorController().ReturnBuildingFromScrollToMap(int.Parse(item.Substring(item.LastIndexOf(' ') + 1)));
		ControllerHelper.touchClicker.TurnOnBuildingPlacementWithCertainBuilding(buildingId);
	}

	// A panel that slides in and out.
	static GameObject Frame(SceneBuilder prefab, string name, GameObject parent)
	{
		GameObject frame = prefab.Make(name, parent);
		frame.AddComponent<UIFrameAnimator>();
		return frame;
	}

	// An NGUI button: background, sprite and label, a collider, and the message it sends on a click.
	static GameObject Button(SceneBuilder prefab, string name, GameObject parent, GameObject target)
	{
		// The target may be null; the caller then sets it afterwards.
		GameObject button = prefab.Make(name, parent);
		button.AddComponent<UIButton>();
		button.AddComponent<BoxCollider>();
		button.AddComponent<UIButtonMessage>().target = target;
		prefab.Add<UISprite>("Background", button);
		prefab.Add<UISprite>("Sprite", button);
		prefab.Add<UILabel>("Label", button);
		return button;
	}

	// A scroll view with its grid and the item the editor clones into it.
	static GameObject ScrollList(SceneBuilder prefab, string name, GameObject parent)
	{
		GameObject scroll = prefab.Make(name, parent);
		scroll.AddComponent<UIPanel>();
		scroll.AddComponent<UIScrollView>();
		GameObject grid = prefab.Make("UIGrid", scroll);
		grid.AddComponent<UIGrid>();
		// The name EditorRoot looks up to reach the item to clone.
		prefab.Make("Item 0", grid);
		return scroll;
	}
}
