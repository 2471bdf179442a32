/*
 * FixedUpdate drives both recording and playing and counts fixed frames. Recording starts on its
 * own in an attack on an enemy HQ once the enemy is ready during planning. Fresh random seeds are
 * applied and, with the unit types of the slots, recorded at frame 0. Other code then calls
 * TakeCommand as the player acts, until EndRecording saves the replay and files a copy under the
 * player's base. In ReplayHq mode, Awake loads the replay selected by the player's base and moves
 * the recorded bases into GVar. Each fixed frame then plays every command due by then, while
 * ValidityCheck and EndReplay compare the results. OnDestroy puts the player's base back and
 * resets the game speed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records a battle as the player's commands by fixed frame (with the random seeds of the controllers), and plays such
/// a recording again: the same seeds and the same commands at the same fixed frames give the same battle.
/// </summary>
[AddComponentMenu("Jalvovik/GameLogic/Replay")]
public class Replay : MonoBehaviour
{
	// Replay debugging: when on, NetClient sends the replay debug items to the server.
	public static bool useReplayDebug = false;

	/// <summary>
	/// Game speeds that ChangeReplaySpeed steps through, as Time.timeScale values.
	/// </summary>
	private static readonly int[] replaySpeeds = { 1, 2, 4 };

	// The player's own base while a replay shows the attacker's units in its place.
	private static Base ownPlayerBaseDuringReplay;

	private int fixedUpdateFrameCounter;
	private bool isRecording;
	private bool isPlaying;
	/// <summary>
	/// Becomes false for good once a recorded result differs from the replayed one.
	/// </summary>
	private bool isReplayOk = true;
	private ReplayObject recordingReplayObject;
	private ReplayObject playingReplayObject;
	private int playingCommandIndex;

	#region unity events
	void Awake()
	{
		// Playback is set up only in ReplayHq mode; elsewhere the component waits in FixedUpdate
		// to start recording.
		if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.ReplayHq)
		{
			SetUpReplay();
		}
	}

	void FixedUpdate()
	{
		// The battle's first frame comes when its buildings are in the scene, so that the seeds reach them.
		if (ControllerHelper.buildingController != null && !ControllerHelper.buildingController.AreBaseObjectsCreated())
		{
			// Frames do not count until the buildings exist; with no building controller at all
			// the wait is skipped.
			return;
		}
		// Starts only while neither recording nor playing and before any recording exists on this
		// instance, in an enemy HQ during planning with the enemy ready.
		if (!isRecording && !isPlaying && recordingReplayObject == null &&
		    GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq &&
		    GVar.Instance.battleController.currentBattleState == BattleController.BattleState.Planning &&
		    GVar.Instance.battleController.IsEnemyReady())
		{
			StartRecording();
		}

		if (isPlaying)
		{
			// Commands run before the counter moves on: a command stamped frame 0 plays in the
			// first counted FixedUpdate, just as it was taken before the first increment while
			// recording.
			PlayCommandsOfFrame(fixedUpdateFrameCounter);
		}
		if (isRecording || isPlaying)
		{
			// The counter stops when recording ends or the last command has been played.
			fixedUpdateFrameCounter++;
		}
	}

	void OnDestroy()
	{
		// Puts the player's own base back into GVar and the speed back to normal, so leaving a
		// replay leaves neither changed.
		if (ownPlayerBaseDuringReplay != null)
		{
			GVar.Instance.playerBase = ownPlayerBaseDuringReplay;
			ownPlayerBaseDuringReplay = null;
		}
		Time.timeScale = 1f;
	}
	#endregion

	#region recording
	/// <summary>
	/// The battle's start as it is: the enemy's base, the attacker's units and cards, and the random seeds.
	/// </summary>
	private void StartRecording()
	{
		recordingReplayObject = new ReplayObject(true);
		isRecording = true;
		// The counter is reset before the first TakeCommand, so the seeds and slot types are
		// stamped frame 0.
		fixedUpdateFrameCounter = 0;

		// Each seed is drawn, recorded and then applied to its controller; playback applies the
		// same five seeds in the same order from the recorded commands.
		int seed = BattleRandom.NewRandomSeed();
		TakeCommand(ReplayObject.ReplayCommandType.InitBuildingControllerRandomSeed, new ReplayObject.ReplayCommandParameters(seed));
		ApplySeed(ReplayObject.ReplayCommandType.InitBuildingControllerRandomSeed, seed);
		seed = BattleRandom.NewRandomSeed();
		TakeCommand(ReplayObject.ReplayCommandType.InitBuildingControllerBuildingObjectsRandomSeed, new ReplayObject.ReplayCommandParameters(seed));
		ApplySeed(ReplayObject.ReplayCommandType.InitBuildingControllerBuildingObjectsRandomSeed, seed);
		seed = BattleRandom.NewRandomSeed();
		TakeCommand(ReplayObject.ReplayCommandType.InitPeopleControllerRandomSeed, new ReplayObject.ReplayCommandParameters(seed));
		ApplySeed(ReplayObject.ReplayCommandType.InitPeopleControllerRandomSeed, seed);
		seed = BattleRandom.NewRandomSeed();
		TakeCommand(ReplayObject.ReplayCommandType.InitPeopleControllerEnemyUnitsBattleRandomForSeedRandom, new ReplayObject.ReplayCommandParameters(seed));
		ApplySeed(ReplayObject.ReplayCommandType.InitPeopleControllerEnemyUnitsBattleRandomForSeedRandom, seed);
		seed = BattleRandom.NewRandomSeed();
		TakeCommand(ReplayObject.ReplayCommandType.InitProjectileControllerRandomSeed, new ReplayObject.ReplayCommandParameters(seed));
		ApplySeed(ReplayObject.ReplayCommandType.InitProjectileControllerRandomSeed, seed);

		// The unit types of the slots at the battle's start (double click selects every slot of a type).
		if (ControllerHelper.touchClicker != null)
		{
			// Recorded only when a TouchClicker exists; the list is emptied first, then one type
			// is added for each slot.
			Base attackerBase = GVar.Instance.GetPlayerBase();
			ControllerHelper.touchClicker.NewUnitTypesAtBattleStart();
			TakeCommand(ReplayObject.ReplayCommandType.NewUnitTypesAtBattleStart, new ReplayObject.ReplayCommandParameters(0));
			// Runs over unitSlots.Count + 1 slot numbers starting at 1: 5 unit slots give slots 1
			// to 6.
			for (int slot = 1; slot <= attackerBase.unitSlots.Count + 1; slot++)
			{
				UnitBase.UnitType unitType = attackerBase.GetUnitTypeInSlot(slot);
				ControllerHelper.touchClicker.AddUnitTypeToUnitTypesAtBattleStart(unitType);
				TakeCommand(ReplayObject.ReplayCommandType.AddUnitTypeToUnitTypesAtBattleStart, new ReplayObject.ReplayCommandParameters(unitType));
			}
		}
	}

	/// <summary>
	/// A command of the player in the battle, kept with the fixed frame it came in (and sent to the server).
	/// </summary>
	public void TakeCommand(ReplayObject.ReplayCommandType commandType, ReplayObject.ReplayCommandParameters commandParameters)
	{
		// Outside a recording every command is ignored, so callers may call this at any time.
		if (!isRecording)
		{
			return;
		}
		// Stamped with the current counter, so a command taken in Update after the FixedUpdate
		// that moved the counter to N is replayed at the start of the FixedUpdate counted N.
		recordingReplayObject.NewCommand(fixedUpdateFrameCounter, commandType, commandParameters);
		if (useReplayDebug)
		{
			// With debugging on, the item is kept on the replay and also sent to the server at
			// once.
			string item = GetDebugItem(fixedUpdateFrameCounter, commandType);
			if (recordingReplayObject.replayDebugger == null)
			{
				recordingReplayObject.replayDebugger = new ReplayDebugger();
			}
			recordingReplayObject.replayDebugger.AddDebugItem(item);
			NetClient.sendReplayDebugMessage(item);
		}
	}

	/// <summary>
	/// What the replay debugger writes down for a command: its frame and type, and the state of the battle at it.
	/// </summary>
	private static string GetDebugItem(int frame, ReplayObject.ReplayCommandType commandType)
	{
		BattleController battleController = GVar.Instance.battleController;
		// For example "120 Deploy 35% 400 250": the frame, the type, the destroyed percentage, and
		// the coins and supplies given.
		return frame + " " + commandType + " " + battleController.GetBuildingsDestroyedPercentageInt() + "% " +
			battleController.coinsGivenToPlayerPlusOverflow + " " + battleController.suppliesGivenToPlayerPlusOverflow;
	}

	/// <summary>
	/// The battle's end: its result closes the recording, which is kept for the defender's log and, as the attacker's
	/// own copy, for the attack log. Returns the id of the attacker's copy (-1 when nothing was recorded).
	/// </summary>
	public int EndRecording(int coins, int supplies, int destroyedPercentage)
	{
		// Returns -1 when no recording is running, for example when EndRecording is called a
		// second time.
		if (!isRecording)
		{
			return -1;
		}
		// The result is recorded twice: ValidityCheck and EndReplay carry the same coins, supplies
		// and percentage, and both are compared on playback.
		TakeCommand(ReplayObject.ReplayCommandType.ValidityCheck, new ReplayObject.ReplayCommandParameters(coins, supplies, destroyedPercentage));
		TakeCommand(ReplayObject.ReplayCommandType.EndReplay, new ReplayObject.ReplayCommandParameters(coins, supplies, destroyedPercentage));
		isRecording = false;

		recordingReplayObject.SaveReplay();

		Base ownBase = GVar.Instance.playerBase;
		ReplayObject ownCopy = CopyReplayObject(recordingReplayObject);
		// The copy takes the base's next replay id, which then moves on: id 7 gives the copy 7 and
		// leaves the base at 8.
		ownCopy.replayId = ownBase.replayId;
		ownBase.replayId++;
		ownBase.AddNewReplayObject(ownCopy);
		return ownCopy.replayId;
	}

	public ReplayObject GetRecordingReplayObject()
	{
		return recordingReplayObject;
	}

	private static ReplayObject CopyReplayObject(ReplayObject source)
	{
		// The command and bonus lists get new List instances, so adding to one does not change the
		// other; the other fields are assigned as they are.
		ReplayObject copy = new ReplayObject();
		copy.commandId = source.commandId;
		copy.versionNumber = source.versionNumber;
		copy.replayStartedDateTime = source.replayStartedDateTime;
		copy.targetBaseBuildings = source.targetBaseBuildings;
		copy.targetBaseDestroyables = source.targetBaseDestroyables;
		copy.targetCurrentUnitLevels = source.targetCurrentUnitLevels;
		copy.targetTerrainType = source.targetTerrainType;
		copy.targetCoins = source.targetCoins;
		copy.targetSupplies = source.targetSupplies;
		copy.targetAllianceMoney = source.targetAllianceMoney;
		copy.targetCurrentLayout = source.targetCurrentLayout;
		copy.attackerBaseUnits = source.attackerBaseUnits;
		copy.attackerUnitSlots = source.attackerUnitSlots;
		copy.attackerRequestUnitSlot = source.attackerRequestUnitSlot;
		copy.attackerBaseBattleCards = source.attackerBaseBattleCards;
		copy.attackerCardSlots = source.attackerCardSlots;
		copy.attackerCurrentUnitLevels = source.attackerCurrentUnitLevels;
		copy.attackerCurrentBattleCardLevels = source.attackerCurrentBattleCardLevels;
		copy.replayCommands = new List<ReplayObject.ReplayCommand>(source.replayCommands);
		copy.blueprintBonusTypes = new List<BlueprintBonusType>(source.blueprintBonusTypes);
		return copy;
	}
	#endregion

	#region playing
	/// <summary>
	/// The replay's battle as it started: the defender's base in the enemy's place, the attacker's units in the player's.
	/// </summary>
	private void SetUpReplay()
	{
		// ownPlayerBaseDuringReplay is static and outlives one Replay; while it is held it is
		// taken as the player's own base instead of GVar's, and the replay is looked up in it
		// under playReplayId.
		Base ownBase = (ownPlayerBaseDuringReplay != null) ? ownPlayerBaseDuringReplay : GVar.Instance.playerBase;
		playingReplayObject = ownBase.GetReplayObject(ownBase.playReplayId);
		// With no replay under playReplayId nothing is swapped and playback never starts.
		if (playingReplayObject == null)
		{
			return;
		}

		Base targetBase = new Base();
		for (int i = 0; i < playingReplayObject.targetBaseBuildings.Count; i++)
		{
			targetBase.baseBuildings.Add(Base.CopyBuilding(playingReplayObject.targetBaseBuildings[i]));
		}
		for (int i = 0; i < playingReplayObject.targetBaseDestroyables.Count; i++)
		{
			targetBase.baseDestroyables.Add(Base.CopyDestroyable(playingReplayObject.targetBaseDestroyables[i]));
		}
		targetBase.currentUnitLevels = playingReplayObject.targetCurrentUnitLevels;
		targetBase.terrainType = playingReplayObject.targetTerrainType;
		GVar.Instance.enemyBase = targetBase;
		GVar.Instance.enemyUser.coins = playingReplayObject.targetCoins;
		GVar.Instance.enemyUser.supplies = playingReplayObject.targetSupplies;
		GVar.Instance.enemyUser.allianceMoney = playingReplayObject.targetAllianceMoney;
		GVar.Instance.enemyUser.currentLayout = playingReplayObject.targetCurrentLayout;

		// The attacker's army in the player's own base: the game reads the player's base (its HQ) in every map mode.
		Base attackerBase = new Base();
		// The attacker's base shares the player's buildings and replay list and takes its replay
		// ids, while units, slots and cards come from the recording.
		attackerBase.baseBuildings = ownBase.baseBuildings;
		for (int i = 0; i < playingReplayObject.attackerBaseUnits.Count; i++)
		{
			attackerBase.baseUnits.Add(Base.CopyUnitBase(playingReplayObject.attackerBaseUnits[i]));
		}
		for (int i = 0; i < playingReplayObject.attackerUnitSlots.Count; i++)
		{
			attackerBase.unitSlots.Add(new Base.UnitSlot(playingReplayObject.attackerUnitSlots[i]));
		}
		attackerBase.requestUnitSlot = new Base.RequestUnitSlot(playingReplayObject.attackerRequestUnitSlot);
		for (int i = 0; i < playingReplayObject.attackerBaseBattleCards.Count; i++)
		{
			attackerBase.baseBattleCards.Add(Base.CopyBattleCard(playingReplayObject.attackerBaseBattleCards[i]));
		}
		for (int i = 0; i < playingReplayObject.attackerCardSlots.Count; i++)
		{
			attackerBase.cardSlots.Add(new Base.CardSlot(playingReplayObject.attackerCardSlots[i]));
		}
		attackerBase.currentUnitLevels = playingReplayObject.attackerCurrentUnitLevels;
		attackerBase.currentBattleCardLevels = playingReplayObject.attackerCurrentBattleCardLevels;
		attackerBase.replayObjects = ownBase.replayObjects;
		attackerBase.replayId = ownBase.replayId;
		attackerBase.playReplayId = ownBase.playReplayId;

		// Kept before the swap so that OnDestroy can restore it.
		ownPlayerBaseDuringReplay = ownBase;
		GVar.Instance.playerBase = attackerBase;

		// The battle is cleared and the recorded blueprint boosts are set before the counter
		// starts at 0.
		GVar.Instance.battleController.ClearAll();
		GVar.Instance.battleController.SetBlueprintBoostsActiveInThisBattle(playingReplayObject.blueprintBonusTypes);
		playingCommandIndex = 0;
		fixedUpdateFrameCounter = 0;
		isReplayOk = true;
		isPlaying = true;
	}

	private void PlayCommandsOfFrame(int frame)
	{
		List<ReplayObject.ReplayCommand> commands = playingReplayObject.replayCommands;
		// Plays every command stamped up to this frame, so one frame can run several, such as the
		// five seeds at frame 0.
		while (playingCommandIndex < commands.Count && commands[playingCommandIndex].fixedFrameNumber <= frame)
		{
			PlayCommand(commands[playingCommandIndex]);
			playingCommandIndex++;
		}
		// After the last command the counter stops and nothing more is played.
		if (playingCommandIndex >= commands.Count)
		{
			isPlaying = false;
		}
	}

	/// <summary>
	/// Does again what the command did when it was recorded.
	/// </summary>
	private void PlayCommand(ReplayObject.ReplayCommand command)
	{
		if (useReplayDebug)
		{
			if (playingReplayObject.replayDebuggerForPlayReplay == null)
			{
				playingReplayObject.replayDebuggerForPlayReplay = new ReplayDebugger();
			}
			// Kept on a debugger separate from the one holding the recording's items.
			playingReplayObject.replayDebuggerForPlayReplay.AddDebugItem(GetDebugItem(command.fixedFrameNumber, command.commandType));
		}
		ReplayObject.ReplayCommandParameters parameters = command.commandParameters;
		TouchClicker touchClicker = ControllerHelper.touchClicker;
		PeopleController peopleController = ControllerHelper.peopleController;
		switch (command.commandType)
		{
			case ReplayObject.ReplayCommandType.InitBuildingControllerRandomSeed:
			case ReplayObject.ReplayCommandType.InitBuildingControllerBuildingObjectsRandomSeed:
			case ReplayObject.ReplayCommandType.InitPeopleControllerRandomSeed:
			case ReplayObject.ReplayCommandType.InitPeopleControllerEnemyUnitsBattleRandomForSeedRandom:
			case ReplayObject.ReplayCommandType.InitProjectileControllerRandomSeed:
				// Seeds go through ApplySeed, which recording also calls.
				ApplySeed(command.commandType, parameters.GetBattleRandomSeed());
				break;
			case ReplayObject.ReplayCommandType.Deploy:
				peopleController.DeployUnitSlot(parameters.GetDeploySlotNumber(), parameters.GetDeployMapposition());
				break;
			case ReplayObject.ReplayCommandType.SetUnitSlotDeployed:
			case ReplayObject.ReplayCommandType.SetRequestUnitSlotDeployed:
				// Both slot kinds are set through the same SetUnitSlotDeployed call.
				GVar.Instance.GetPlayerBase().SetUnitSlotDeployed(parameters.GetUnitSlotDeployed());
				break;
			case ReplayObject.ReplayCommandType.SetCurrentUnitSlotNumber:
				touchClicker.SetCurrentUnitSlotNumber(parameters.GetCurrentUnitSlotNumber());
				break;
			case ReplayObject.ReplayCommandType.ResetCurrentUnitSlotNumbers:
				touchClicker.ResetCurrentUnitSlotNumbers();
				break;
			case ReplayObject.ReplayCommandType.SetCurrentUnitSlotNumbers:
				touchClicker.SetCurrentUnitSlotNumbers(parameters.GetCurrentUnitSlotNumbers());
				break;
			case ReplayObject.ReplayCommandType.SetIsUnitSlotSelectedByDoubleClick:
				touchClicker.SetIsUnitSlotSelectedByDoubleClick(parameters.GetIsUnitSelectedByDoubleClick());
				break;
			case ReplayObject.ReplayCommandType.SetIsUnitSlotSelectedByMultiSelect:
				touchClicker.SetIsUnitSlotSelectedByMultiSelecting(parameters.GetIsUnitSelectedByMultiSelecting());
				break;
			case ReplayObject.ReplayCommandType.NewUnitTypesAtBattleStart:
				touchClicker.NewUnitTypesAtBattleStart();
				break;
			case ReplayObject.ReplayCommandType.AddUnitTypeToUnitTypesAtBattleStart:
				touchClicker.AddUnitTypeToUnitTypesAtBattleStart(parameters.GetUnitTypeAtBattleStart());
				break;
			case ReplayObject.ReplayCommandType.Move:
				touchClicker.MoveUnits(parameters.GetMoveMapPosition());
				break;
			case ReplayObject.ReplayCommandType.AttackToUnit:
				{
					// Skipped when the target unit no longer exists; otherwise the stored
					// selection state decides which units shoot.
					PeopleController.UnitObject enemyUnit = peopleController.GetUnitObjectWithId(parameters.GetEnemyUnitId(), true);
					if (enemyUnit != null)
					{
						bool isMultiSelect = touchClicker.IsUnitSelectedByMultiSelecting();
						peopleController.SetNewShootingTargetUnit(enemyUnit.GetUnitGameObject(), enemyUnit, touchClicker.GetCurrentUnitSlotNumber(), isMultiSelect || touchClicker.IsUnitSlotSelectedByDoubleClick(), isMultiSelect);
					}
				}
				break;
			case ReplayObject.ReplayCommandType.AttackToBuilding:
				{
					int buildingId = parameters.GetEnemyBuildingId();
					GameObject buildingGameObject = touchClicker.GetBuildingWithId(buildingId);
					BuildingBase buildingBase = GVar.Instance.GetCurrentBase().GetBuildingWithId(buildingId);
					// Needs both the building's object and its data; if either is missing the
					// command does nothing.
					if (buildingGameObject != null && buildingBase != null)
					{
						bool isMultiSelect = touchClicker.IsUnitSelectedByMultiSelecting();
						peopleController.SetNewShootingTarget(buildingGameObject, buildingBase, touchClicker.GetCurrentUnitSlotNumber(), parameters.GetEnemyBuildingMapPosition(), isMultiSelect || touchClicker.IsUnitSlotSelectedByDoubleClick(), isMultiSelect);
					}
				}
				break;
			case ReplayObject.ReplayCommandType.BattleCard:
				{
					// The hit point is rebuilt from its three stored coordinates.
					Vector3 hitPoint = new Vector3(parameters.GetBattleCardHitPositionX(), parameters.GetBattleCardHitPositionY(), parameters.GetBattleCardHitPositionZ());
					peopleController.UseBattleCard(parameters.GetBattleCardType(), hitPoint);
				}
				break;
			case ReplayObject.ReplayCommandType.ValidityCheck:
				// isReplayOk only goes from true to false: one failed check keeps it false.
				isReplayOk = isReplayOk && IsResultSame(parameters);
				break;
			case ReplayObject.ReplayCommandType.EndReplay:
				isReplayOk = isReplayOk && IsResultSame(parameters);
				// The recorded end command ends the replayed battle after its check.
				GVar.Instance.battleController.EndBattle();
				break;
		}
	}

	/// <summary>
	/// Is the replayed battle's result the recorded one.
	/// </summary>
	private bool IsResultSame(ReplayObject.ReplayCommandParameters parameters)
	{
		BattleController battleController = GVar.Instance.battleController;
		// Fewer than three ints counts as different; otherwise the coins, the supplies and the
		// destroyed percentage must all match.
		return parameters.intParameters.Length >= 3 &&
			parameters.intParameters[0] == battleController.coinsGivenToPlayerPlusOverflow &&
			parameters.intParameters[1] == battleController.suppliesGivenToPlayerPlusOverflow &&
			parameters.GetDestroyedAmount() == battleController.GetBuildingsDestroyedPercentageInt();
	}

	private void ApplySeed(ReplayObject.ReplayCommandType commandType, int seed)
	{
		// Each seed reaches one controller; a controller missing from the scene is skipped, seed
		// and all.
		switch (commandType)
		{
			case ReplayObject.ReplayCommandType.InitBuildingControllerRandomSeed:
				if (ControllerHelper.buildingController != null)
				{
					ControllerHelper.buildingController.InitBattleRandom(seed);
				}
				break;
			case ReplayObject.ReplayCommandType.InitBuildingControllerBuildingObjectsRandomSeed:
				if (ControllerHelper.buildingController != null)
				{
					ControllerHelper.buildingController.InitBuildingObjectsBattleRandom(seed);
				}
				break;
			case ReplayObject.ReplayCommandType.InitPeopleControllerRandomSeed:
				if (ControllerHelper.peopleController != null)
				{
					ControllerHelper.peopleController.InitBattleRandom(seed);
				}
				break;
			case ReplayObject.ReplayCommandType.InitPeopleControllerEnemyUnitsBattleRandomForSeedRandom:
				if (ControllerHelper.peopleController != null)
				{
					ControllerHelper.peopleController.InitEnemyUnitsBattleRandomForSeedRandom(seed);
				}
				break;
			case ReplayObject.ReplayCommandType.InitProjectileControllerRandomSeed:
				if (ControllerHelper.projectileController != null)
				{
					ControllerHelper.projectileController.InitBattleRandom(seed);
				}
				break;
		}
	}

	public int GetFixedUpdateFrameCounter()
	{
		return fixedUpdateFrameCounter;
	}

	public bool IsReplayOk()
	{
		return isReplayOk;
	}

	/// <summary>
	/// The next replay speed: x1, x2, x4 and again x1.
	/// </summary>
	public void ChangeReplaySpeed()
	{
		// Rounds the current speed and finds it in the list: 2 gives 4 and 4 gives 1; a speed not
		// in the list goes back to 1.
		int current = Mathf.RoundToInt(Time.timeScale);
		int next = replaySpeeds[0];
		for (int i = 0; i < replaySpeeds.Length; i++)
		{
			if (replaySpeeds[i] == current)
			{
				next = replaySpeeds[(i + 1) % replaySpeeds.Length];
				break;
			}
		}
		Time.timeScale = next;
	}

	public void ResetSpeed()
	{
		// Normal speed; OnDestroy does the same.
		Time.timeScale = 1f;
	}
	#endregion
}
