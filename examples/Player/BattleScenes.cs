// The battle's part of the scenes, as their scene files hold it: the battle scene's people, projectiles, replay recorder
// and battle menu; the base scene's people (troops at home), and what a replay and the attack/defence log need there.
// And the prefabs these scripts load: the units with the parts UnitObject looks for, the projectiles and their hits.
using UnityEngine;

public static class BattleScenes
{
	static readonly string[] directions = { "N", "NNE", "NE", "ENE", "E", "ESE", "SE", "SSE", "S", "SSW", "SW", "WSW", "W", "WNW", "NW", "NNW" };
	const int unitSlotButtons = 8;
	const int battleCardButtons = 4;
	// The battle's submenus of the scene being built: the HUD's controller (built after them) is their parent script.
	static readonly System.Collections.Generic.List<SubMenuBase> subMenus = new System.Collections.Generic.List<SubMenuBase>();

	public static void RegisterPrefabs()
	{
		for (UnitBase.UnitType unitType = UnitBase.UnitType.Rifleman; unitType < UnitBase.UnitType.UnitTypesEnd; unitType++)
		{
			UnitBase.UnitType type = unitType;
			Host.RegisterResource("Prefabs/Units/" + type, () => MakeUnit(type));
		}
		Host.RegisterResource("Prefabs/Projectiles/TroopMissile", MakeTroopMissile);
		Host.RegisterResource("Prefabs/Projectiles/AAMissile", MakeAAMissile);
	}

	// The battle scene: Replay first, so that its fixed frame comes before the people's. Built before the HUD, whose
	// controller takes these submenus for its references of their names.
	public static void AddToBattle(SceneBuilder scene)
	{
		subMenus.Clear();
		scene.Add<Replay>("Replay");
		PeopleController people = scene.Add<PeopleController>("PeopleController");
		people.gameObject.tag = "PeopleController";
		AddProjectileController(scene);

		BattleSubMenu battleSubMenu = scene.Add<BattleSubMenu>("BattleSubMenu");
		for (int i = 1; i <= unitSlotButtons; i++)
			scene.Make("UnitSlot " + i, battleSubMenu.gameObject);
		for (int i = 1; i <= battleCardButtons; i++)
			scene.Make("BattleCard " + i, battleSubMenu.gameObject);
		scene.Wire(battleSubMenu);
		subMenus.Add(battleSubMenu);
	}

	public static void SetController(InGameGUIController gui)
	{
		foreach (SubMenuBase subMenu in subMenus)
			subMenu.parentScript = gui;
	}

	// The base scene: troops walk beside their barracks; a replay plays here (ReplayHq), the log opens here.
	public static void AddToBase(SceneBuilder scene)
	{
		subMenus.Clear();
		scene.Add<Replay>("Replay");
		PeopleController people = scene.Add<PeopleController>("PeopleController");
		people.gameObject.tag = "PeopleController";
		AddProjectileController(scene);
		AddReplaySubMenu(scene);
		AddAttackDefenceLogSubMenu(scene);
	}

	static void AddProjectileController(SceneBuilder scene)
	{
		ProjectileController projectiles = scene.Add<ProjectileController>("ProjectileController");
		projectiles.smallBulletPrefab = MakeBullet("SmallBullet");
		projectiles.mediumBulletPrefab = MakeBullet("MediumBullet");
		projectiles.largeBulletPrefab = MakeBullet("LargeBullet");
		projectiles.troopGrenadePrefab = MakeTroopGrenade();
		projectiles.smallHitPrefab = MakeHit("SmallHit");
		projectiles.mediumHitPrefab = MakeHit("MediumHit");
		projectiles.largeHitPrefab = MakeHit("LargeHit");
		projectiles.troopGrenadeHitPrefab = MakeHit("TroopGrenadeHit");
		projectiles.fireHitPrefab = MakeHit("FireHit");
	}

	static void AddReplaySubMenu(SceneBuilder scene)
	{
		ReplaySubMenu replaySubMenu = scene.Add<ReplaySubMenu>("ReplaySubMenu");
		GameObject targetParent = scene.Make("ReplaySubMenu targetParent", replaySubMenu.gameObject);
		replaySubMenu.targetParent = targetParent;
		GameObject attackBoost = scene.Make("AttackBoost", scene.Make("TopRight", targetParent));
		scene.Add<UILabel>("Label - Value", attackBoost);
		scene.Add<UILabel>("Label - Boosts", attackBoost);
		replaySubMenu.replayEnd = scene.Make("replayEnd", targetParent);
		scene.Add<UILabel>("Label", scene.Make("Button - Restart", replaySubMenu.replayEnd));
		scene.Wire(replaySubMenu);
		subMenus.Add(replaySubMenu);
	}

	static void AddAttackDefenceLogSubMenu(SceneBuilder scene)
	{
		AttackDefenceLogSubMenu log = scene.Add<AttackDefenceLogSubMenu>("AttackDefenceLogSubMenu");
		log.targetParent = scene.Make("AttackDefenceLogSubMenu targetParent", log.gameObject);
		log.defenceTabButton = MakeTabButton(scene, "DefenceTabButton", log.targetParent);
		log.attackTabButton = MakeTabButton(scene, "AttackTabButton", log.targetParent);
		log.defenceTab = scene.Make("DefenceTab", log.targetParent);
		log.attackTab = scene.Make("AttackTab", log.targetParent);
		log.clonableDefenceLogListItem = MakeLogList(scene, log.defenceTab);
		log.clonableAttackLogListItem = MakeLogList(scene, log.attackTab);
		log.visitPanel = scene.Make("VisitPanel", log.targetParent);
		GameObject contextMenu = scene.Make("PlayerContextMenu", log.visitPanel);
		scene.Add<UISprite>("BG", contextMenu);
		log.clonablePlayerContextMenuButton = scene.Make("ClonablePlayerContextMenuButton", contextMenu);
		scene.Add<UILabel>("Label", log.clonablePlayerContextMenuButton);
		scene.Wire(log);
		subMenus.Add(log);
	}

	static GameObject MakeTabButton(SceneBuilder scene, string name, GameObject parent)
	{
		GameObject button = scene.Make(name, parent);
		button.AddComponent<UIButton>();
		scene.Add<UILabel>("TabText", button);
		scene.Add<UISprite>("Background", button);
		return button;
	}

	// A scroll view with a grid holding the log list item that is cloned for each entry.
	static GameObject MakeLogList(SceneBuilder scene, GameObject tab)
	{
		GameObject scroll = scene.Make("Scroll View", tab);
		scroll.AddComponent<UIScrollView>();
		GameObject grid = scene.Make("Grid", scroll);
		grid.AddComponent<UIGrid>();
		GameObject item = scene.Make("ClonableLogListItem", grid);
		foreach (string label in new string[] { "Title", "PlayerName", "XpLevel", "PlayerRank", "AllianceName", "Percentage", "TimeStamp",
			"WarBulletsAmount", "WarBulletsText", "CoinStealAmount", "CoinStealIcon", "SteelStealAmount", "SteelStealIcon", "RankDelta",
			"WarAlliance", "replaynotavailable" })
			scene.Add<UILabel>(label, item);
		foreach (string sprite in new string[] { "Sprite - Bg", "Sprite - BgMid", "XpIcon", "Sprite - AllianceFrame", "Sprite - Banner", "WarBulletSprite" })
			scene.Add<UISprite>(sprite, item);
		GameObject bullets = scene.Make("BulletParent", item);
		for (int i = 1; i <= 3; i++)
			scene.Add<UISprite>("Sprite - Bullet" + i, bullets);
		GameObject rank = scene.Make("RankWithWreaths - Player", item);
		scene.Add<UISprite>("Sprite (HD_battlerank_frames_big)", rank);
		scene.Make("RankWithWreaths", item);
		// the attacker's expression on a defence entry: its face and its text (Expression.setExpression)
		GameObject expression = scene.Make("Expression", scene.Make("Panel - Expression", item));
		scene.Add<UISprite>("Sprite - character", expression);
		scene.Add<UILabel>("Label", expression);
		scene.Make("0", scene.Make("ReplayID", item));
		foreach (string button in new string[] { "Button - Replay", "Button - Revenge", "Button - Info" })
			scene.Add<UILabel>("Label", scene.Make(button, item));
		GameObject cardScroll = scene.Make("UnitCardScroll", item);
		cardScroll.AddComponent<UIScrollView>();
		GameObject cardGrid = scene.Make("Grid", cardScroll);
		cardGrid.AddComponent<UIGrid>();
		GameObject battleSlot = scene.Make("BattleSlotClonable", cardGrid);
		scene.Add<UISprite>("Sprite", scene.Make("SpriteParent", battleSlot));
		scene.Add<UILabel>("Amount", battleSlot);
		scene.Add<UISprite>("Sprite", scene.Make("CardSlotClonable", cardGrid));
		return item;
	}

	#region prefabs
	// A unit with its sprite plane, the GUI target of its bar, a highlight, and its weapon's muzzle and the muzzle's
	// position for each of the 16 directions (the grenadier throws from projectile positions, missiles fly from two).
	static GameObject MakeUnit(UnitBase.UnitType unitType)
	{
		GameObject unit = new GameObject("Unit" + unitType);
		GameObject wrapper = Child(Child(unit, "MovingPlane"), "Wrapper");
		Child(wrapper, "Part_01").AddComponent<MeshRenderer>();
		Child(unit, GVar.Instance.GUITarget);
		Child(unit, "Highlight");
		switch (unitType)
		{
			case UnitBase.UnitType.Grenadier:
			case UnitBase.UnitType.MissileTrooper:
			case UnitBase.UnitType.MissileTank:
			case UnitBase.UnitType.Gunship:
				AddDirectionParts(unit, "ProjectilePositions_01", "ProjectilePosition_");
				if (unitType != UnitBase.UnitType.Grenadier && unitType != UnitBase.UnitType.MissileTrooper)
					AddDirectionParts(unit, "ProjectilePositions_02", "ProjectilePosition_");
				break;
			case UnitBase.UnitType.Jetpack:
				Child(wrapper, "FireBurst").AddComponent<ParticleSystem>();
				AddDirectionParts(unit, "MuzzleSingleBarrelPositions", "MuzzlePosition_");
				break;
			default:
				Child(Child(wrapper, "MuzzleSingleBarrel"), "Muzzle").AddComponent<MeshRenderer>();
				AddDirectionParts(unit, "MuzzleSingleBarrelPositions", "MuzzlePosition_");
				break;
		}
		return unit;
	}

	static void AddDirectionParts(GameObject unit, string holder, string prefix)
	{
		GameObject parts = Child(unit, holder);
		for (int i = 0; i < directions.Length; i++)
		{
			GameObject part = Child(parts, prefix + directions[i]);
			part.transform.localPosition = Quaternion.AngleAxis(i * 22.5f, Vector3.up) * Vector3.forward * 0.4f + Vector3.up * 0.5f;
		}
	}

	static GameObject MakeTroopMissile()
	{
		GameObject missile = new GameObject("TroopMissile");
		missile.AddComponent<MeshRenderer>();
		missile.AddComponent<TroopMissile>();
		return missile;
	}

	static GameObject MakeAAMissile()
	{
		GameObject missile = new GameObject("AAMissile");
		missile.AddComponent<MeshRenderer>();
		missile.AddComponent<AAMissile>();
		return missile;
	}

	static GameObject MakeBullet(string name)
	{
		return Prefab(name, () =>
		{
			GameObject bullet = new GameObject(name);
			Child(bullet, "Tracer").AddComponent<MeshRenderer>();
			bullet.AddComponent<Bullet>();
			return bullet;
		});
	}

	static GameObject MakeTroopGrenade()
	{
		return Prefab("TroopGrenade", () =>
		{
			GameObject grenadeObject = new GameObject("TroopGrenade");
			GameObject grenade = Child(grenadeObject, "Grenade");
			grenade.AddComponent<MeshRenderer>();
			TroopGrenade troopGrenade = grenadeObject.AddComponent<TroopGrenade>();
			troopGrenade.grenade = grenade.transform;
			troopGrenade.trail = Child(grenadeObject, "Trail").AddComponent<ParticleSystem>();
			return grenadeObject;
		});
	}

	static GameObject MakeHit(string name)
	{
		return Prefab(name, () =>
		{
			GameObject hit = new GameObject(name);
			Child(hit, "Sprite");
			hit.AddComponent<Sprite3dAnimated>();
			return hit;
		});
	}

	// A prefab asset (built as the engine builds assets, so it is not in the scene) for an inspector reference.
	static GameObject Prefab(string name, System.Func<GameObject> build)
	{
		string path = "Prefabs/Battle/" + name;
		Host.RegisterResource(path, () => build());
		return Resources.Load(path) as GameObject;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}
	#endregion
}
