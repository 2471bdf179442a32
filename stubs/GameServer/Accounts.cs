// Stand-in of the game's server: the players and their saves, kept in the data folder (accounts.txt and <id>.save).
// A save is what the game's SaveSystem makes (GetCryptedArray); a new player's save is a new game made by GVar.InitNewGame,
// and the player's changes are applied to the save with the game's own GVar, Base and HqMap, one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using Vector2i = BasicTypes.Vector2i;

public class Account
{
	public long id;
	public long additionalId;
	public string name;
	public byte[] save;
	public Session session;
	public int coins = -1;
	public int supplies = -1;
	public int medals = -1;
	// The seeds with which the base editor scatters the obstacles on each layout; new ones after each saved layout.
	public int[] layoutRandomSeeds;

	public PlayerStats stats;
	public byte[] statsSave;

	public UserInfo GetUserInfo()
	{
		UserInfo info = new UserInfo();
		info.id = id;
		info.name = name;
		return info;
	}
}

// What the server reads from a player's save for the lists: battle rank, level and country.
public class PlayerStats
{
	public int battleRank;
	public int level = 1;
	public string countryCode = string.Empty;
}

public static partial class Accounts
{
	static readonly object gameLock = new object();
	static readonly Random random = new Random();
	static readonly Dictionary<long, Account> accounts = new Dictionary<long, Account>();
	static string folder;
	static long nextId = 1;
	// The player whose save GVar holds as it was kept last (see Change).
	static Account loadedAccount;
	static byte[] loadedSave;

	public static void Open(string dataFolder)
	{
		folder = Path.GetFullPath(dataFolder);
		Directory.CreateDirectory(folder);
		UnityEngine.Host.SetDataPath(Path.Combine(folder, "game"));
		MakeUnseenHud();
		string list = Path.Combine(folder, "accounts.txt");
		if (!File.Exists(list))
			return;
		foreach (string line in File.ReadAllLines(list))
		{
			string[] parts = line.Split(new char[] { '\t' }, 3);
			if (parts.Length < 3)
				continue;
			Account account = new Account();
			account.id = long.Parse(parts[0]);
			account.additionalId = long.Parse(parts[1]);
			account.name = parts[2];
			string savePath = Path.Combine(folder, account.id + ".save");
			account.save = File.Exists(savePath) ? File.ReadAllBytes(savePath) : null;
			accounts[account.id] = account;
			nextId = Math.Max(nextId, account.id + 1);
		}
	}

	public static Account Find(long id)
	{
		lock (accounts)
		{
			Account account;
			return accounts.TryGetValue(id, out account) ? account : null;
		}
	}

	public static Account Find(string name)
	{
		lock (accounts)
		{
			foreach (Account account in accounts.Values)
				if (account.name == name)
					return account;
			return null;
		}
	}

	public static Account GetOrCreate(string name)
	{
		lock (accounts)
		{
			return Find(name) ?? Create(name);
		}
	}

	public static Account Create(string name)
	{
		Account account = new Account();
		lock (accounts)
		{
			account.id = nextId++;
			account.additionalId = 1 + (long)(random.NextDouble() * int.MaxValue);
			account.name = string.IsNullOrEmpty(name) ? "player" + account.id : name;
			accounts[account.id] = account;
		}
		lock (gameLock)
		{
			try
			{
				loadedAccount = null;
				GVar.Clean();
				GVar.Instance.Init();
				GVar.Instance.LoadCsvAndForceInit(null);
				GVar.Instance.InitNewGame();
				GVar.Instance.user.userID = account.id;
				GVar.Instance.user.name = account.name;
				account.save = GVar.Instance.saveSystem.GetCryptedArray(false);
			}
			catch (Exception e)
			{
				Console.WriteLine("Could not make a new game for " + account.name + ": " + e);
			}
		}
		Store(account);
		Console.WriteLine("New player " + account.id + ": " + account.name);
		return account;
	}

	public static void Rename(Account account, string name)
	{
		account.name = name;
		Change(account, g => g.user.name = name);
	}

	public static void StoreResources(Account account, int coins, int supplies, int medals)
	{
		if (coins == account.coins && supplies == account.supplies && medals == account.medals)
			return;
		account.coins = coins;
		account.supplies = supplies;
		account.medals = medals;
		Change(account, g =>
		{
			g.user.coins = coins;
			g.user.supplies = supplies;
			g.user.medals = medals;
		});
	}

	// As TouchClicker.PlaceNewBuilding does on the client (the map is not in the save).
	public static void NewBuilding(Account account, NewBuildingAction action)
	{
		Act(account, action.timestamp, false, g =>
		{
			Base.BuildingType type = (Base.BuildingType)action.buildingType;
			Vector2i position = new Vector2i(action.x, action.y);
			// the map is not in the save: a new one takes the new building's blocks
			g.playerMap.InitCurrentMap(g.worldDimension);
			g.GetCurrentBase().AddBuilding(type);
			g.GetCurrentBase().SetBuildingPos(g.GetCurrentBase().GetIdOfLatestAddedBuilding(), position);
		});
	}

	// As the base does on the client after HqMap.MoveBuilding (the map is not in the save: the client makes it from the positions;
	// a new one gives the position its map size, as in NewBuilding).
	public static void Move(Account account, MoveAction action)
	{
		if (action.moveType != "building")
			return;
		Change(account, g =>
		{
			g.playerMap.InitCurrentMap(g.worldDimension);
			g.GetCurrentBase().SetBuildingPos(action.id, new Vector2i(action.x, action.y));
		});
	}

	// As the base editor leaves the base on the client when it saves (EditorController.RealSaveMapButtonClicked): the layout
	// chosen (layoutIndex -1: the layout stays), each building and obstacle where the editor put it. The map is not in the
	// save; a new one gives the positions their map size.
	public static void NewLayout(Account account, NewLayoutAction action)
	{
		Change(account, g =>
		{
			BaseLayout[] layouts = g.GetAllBaseLayouts();
			if (action.layoutIndex >= 0 && action.layoutIndex < layouts.Length)
				g.user.currentLayout = layouts[action.layoutIndex].id;
			g.playerMap.InitCurrentMap(g.worldDimension);
			int[] buildingIds = action.buildingIds ?? new int[0];
			for (int i = 0; i < buildingIds.Length; i++)
				g.GetCurrentBase().SetBuildingPos(buildingIds[i], new Vector2i(action.buildingPositionsX[i], action.buildingPositionsY[i]));
			int[] destroyableIds = action.destroyableIds ?? new int[0];
			for (int i = 0; i < destroyableIds.Length; i++)
			{
				DestroyableBase destroyable = g.GetCurrentBase().GetDestroyableWithId(destroyableIds[i]);
				if (destroyable != null)
					destroyable.pos = new Vector2i(action.destroyablePositionsX[i], action.destroyablePositionsY[i]);
			}
		});
		account.layoutRandomSeeds = null;
	}

	// One seed for each layout the editor offers.
	public static int[] GetLayoutRandomSeeds(Account account)
	{
		if (account.layoutRandomSeeds == null)
		{
			int count;
			lock (gameLock)
				count = GVar.Instance.GetAllBaseLayouts().Length;
			int[] seeds = new int[count];
			lock (random)
				for (int i = 0; i < count; i++)
					seeds[i] = random.Next();
			account.layoutRandomSeeds = seeds;
		}
		return account.layoutRandomSeeds;
	}

	// The base's terrain theme (Base.ChangeTerrain with informServer).
	public static void ChangeTerrain(Account account, int terrainType)
	{
		Change(account, g => g.playerBase.terrainType = (Base.TerrainType)terrainType);
	}

	// The base editor's Commands: a theme bought with medals (the medals come with the sync), layouts and themes seen.
	public static bool HandleEditorCommand(Account account, Command command)
	{
		switch (command.name)
		{
			case "UnlockTerrain":
				Change(account, g =>
				{
					if (!g.user.unlockedTerrains.Contains((Base.TerrainType)command.parameter))
						g.user.unlockedTerrains.Add((Base.TerrainType)command.parameter);
				});
				return true;
			case "ThemeViewed":
				Change(account, g =>
				{
					if (!g.user.viewedTerrains.Contains((Base.TerrainType)command.parameter))
						g.user.viewedTerrains.Add((Base.TerrainType)command.parameter);
				});
				return true;
			case "LayoutViewed":
				Change(account, g =>
				{
					if (!g.user.viewedLayouts.Contains(command.parameter + 1))
						g.user.viewedLayouts.Add(command.parameter + 1);
				});
				return true;
			case "ResetNewEditorLayoutsCount":
				Change(account, g => g.user.newEditorLayoutsCount = 0);
				return true;
		}
		return false;
	}

	// Loads the player's save into the game's GVar, applies the change and keeps the save that comes out. The GVar stays as
	// it is for the player's next change (loading takes long) until another save is loaded into it.
	static void Change(Account account, Action<GVar> change)
	{
		lock (gameLock)
		{
			try
			{
				if (loadedAccount != account || loadedSave != account.save)
				{
					loadedAccount = null;
					GVar.Clean();
					GVar.Instance.Init();
					GVar.Instance.LoadCsvAndForceInit(null);
					GVar.Instance.saveSystem.Load(account.save, false);
				}
				loadedAccount = null;
				change(GVar.Instance);
				account.save = GVar.Instance.saveSystem.GetCryptedArray(false);
				loadedAccount = account;
				loadedSave = account.save;
			}
			catch (Exception e)
			{
				Console.WriteLine("Could not apply a change to " + account.name + "'s save: " + e.Message);
				return;
			}
		}
		Store(account);
	}

	public static List<Account> All()
	{
		lock (accounts)
		{
			return new List<Account>(accounts.Values);
		}
	}

	// A value of the game's data (GVar as it stands: the shipped data and the save last worked on).
	public static T Read<T>(Func<GVar, T> read)
	{
		lock (gameLock)
		{
			return read(GVar.Instance);
		}
	}

	// The player's battle rank, level and country as its save holds them (read again when the save changes).
	public static PlayerStats Stats(Account account)
	{
		lock (gameLock)
		{
			if (account.stats != null && account.statsSave == account.save)
				return account.stats;
			PlayerStats stats = new PlayerStats();
			try
			{
				if (account.save != null)
				{
					loadedAccount = null;
					GVar.Clean();
					GVar.Instance.Init();
					GVar.Instance.LoadCsvAndForceInit(null);
					GVar.Instance.saveSystem.Load(account.save, false);
					stats.battleRank = GVar.Instance.user.battleRank;
					stats.level = GVar.Instance.user.level;
					stats.countryCode = GVar.Instance.user.countryCode ?? string.Empty;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("Could not read " + account.name + "'s save: " + e.Message);
			}
			account.stats = stats;
			account.statsSave = account.save;
			return stats;
		}
	}

	static void Store(Account account)
	{
		lock (accounts)
		{
			if (account.save != null)
				File.WriteAllBytes(Path.Combine(folder, account.id + ".save"), account.save);
			List<string> lines = new List<string>();
			foreach (Account a in accounts.Values)
				lines.Add(a.id + "\t" + a.additionalId + "\t" + a.name);
			File.WriteAllLines(Path.Combine(folder, "accounts.txt"), lines);
		}
	}
}
