// The scenes by the names the code loads, each built as its scene file would: the objects, the game's own scripts on
// them and their inspector references. A scene holds the scripts of it that are in the build; later work adds the rest.
using UnityEngine;

public static class Scenes
{
	// The start menu: Main's IMGUI menu with the name input and the server address label (LoginLogic, PaySDK load it by this name).
	public const string StartMenu = "MainMenuNew";
	public const string Login = "Login";

	public static void RegisterAll()
	{
		Host.RegisterScene(StartMenu, BuildStartMenu);
		Host.RegisterScene(Login, BuildLogin);
		Host.RegisterScene(StringHelper.GetIphoneBaseSceneName(), BuildBase);
		Host.RegisterScene(StringHelper.GetIpadBaseSceneName(), BuildBase);
		Host.RegisterScene(StringHelper.GetIphoneBattleSceneName(), BuildBattle);
		Host.RegisterScene(StringHelper.GetIpadBattleSceneName(), BuildBattle);
		EffectScenes.RegisterResources();
		BattleScenes.RegisterPrefabs();
		EditorScenes.RegisterResources();
	}

	static void BuildStartMenu()
	{
		SceneBuilder scene = new SceneBuilder();
		GameObject root = scene.Make("UI Root");
		root.AddComponent<UIRoot>();
		scene.Add<Camera>("Camera", root);
		UIInput nameInput = scene.Add<UIInput>("NameInput", root);
		nameInput.label = scene.Add<UILabel>("Label", nameInput.gameObject);
		scene.Add<UILabel>("ServerAddress", root);

		Main main = scene.Add<Main>("Main");
		scene.Wire(main);
		// The input's "On Submit" in the inspector.
		EventDelegate.Add(nameInput.onSubmit, main.OnNameEnter);
	}

	static void BuildLogin()
	{
		SceneBuilder scene = new SceneBuilder();
		GameObject root = scene.Make("UI Root");
		root.AddComponent<UIRoot>();
		Camera camera = scene.Add<Camera>("Camera", root);
		camera.gameObject.tag = "MainMenuCamera";

		GameObject warningTip = scene.Make("WarningTip", root);
		GameObject warningBack1 = scene.Make("WarningBoxBack1", warningTip);
		scene.Add<UILabel>("Label - word - topic", warningBack1);
		GameObject warningBack0 = scene.Make("WarningBoxBack0", warningTip);
		warningBack0.AddComponent<UISprite>();
		scene.Add<UILabel>("Label - word", warningBack0);

		GameObject dlgExit = scene.Make("DlgExit", root);
		scene.Add<UISprite>("Sprite (HD_window_base)", dlgExit);
		scene.Add<UILabel>("Label - Topic", dlgExit);
		scene.Add<UILabel>("Label - Body", dlgExit);
		GameObject exitButton = scene.Make("Button - Claim", dlgExit);
		scene.Add<UILabel>("Label", exitButton);
		GameObject closeButton = scene.Make("Button - Close", dlgExit);

		LoginLogic login = scene.Add<LoginLogic>("LoginLogic", root);
		scene.Wire(login);
		// the buttons' On Click in the inspector: the exit dialog's buttons and the login button
		UIButtonMessage exit = exitButton.AddComponent<UIButtonMessage>();
		exit.target = login.gameObject;
		exit.functionName = "onExit";
		UIButtonMessage close = closeButton.AddComponent<UIButtonMessage>();
		close.target = login.gameObject;
		close.functionName = "HideExit";
		UIButtonMessage signIn = login.btnLogin.AddComponent<UIButtonMessage>();
		signIn.target = login.gameObject;
		signIn.functionName = "onClickLogin";
	}

	static void BuildBase()
	{
		SceneBuilder scene = new SceneBuilder();
		scene.Add<UserActiveCheck>("UserActiveCheck");
		GameSceneStarter starter = scene.Add<GameSceneStarter>("GameSceneStarter");
		BattleScenes.AddToBase(scene);
		BaseWorld.Build(scene);
		// the civilians of the own base, that run off from a touch on the ground (TouchClicker) and hide in the editor
		scene.Wire(scene.Add<CivilianController>("CivilianController"));
		SubMenuScenes.Build(scene, scene.Make("SubMenus"));
		SocialScenes.Build(scene, scene.Find("SubMenus"));
		scene.Wire(starter);
		BattleScenes.SetController(HudBuilder.Build(scene));
		EffectScenes.Build(scene, true);
		EditorScenes.Build(scene);
	}

	static void BuildBattle()
	{
		SceneBuilder scene = new SceneBuilder();
		scene.Add<UserActiveCheck>("UserActiveCheck");
		GameSceneStarter starter = scene.Add<GameSceneStarter>("GameSceneStarter");
		BattleScenes.AddToBattle(scene);
		BaseWorld.Build(scene);
		// the building prefabs by type and the pause time, as in the base (InGameGUIController reads it each frame)
		scene.Add<ResourceGUI>("ResourceGUI");
		// the same GUI prefab as the base's: its controller's submenus
		SubMenuScenes.Build(scene, scene.Make("SubMenus"));
		SocialScenes.Build(scene, scene.Find("SubMenus"));
		scene.Wire(starter);
		BattleScenes.SetController(HudBuilder.Build(scene));
		EffectScenes.Build(scene, false);
	}
}
