using System;
using UnityEngine;

/// <summary>
/// The battle's menu: the unit slots to choose (and double click for every slot of a type), the battle cards,
/// the battle's time, damage and loot, the end of the battle and the way back home.
/// </summary>
public class BattleSubMenu : SubMenuBase
{
	public UILabel battleTimer;
	public UILabel overallDamageValue;
	public UILabel coinsStolen;
	public UILabel suppliesStolen;
	public UILabel coinsAvailable;
	public UILabel suppliesAvailable;
	public GameObject battleEnd;
	public UILabel battleEndResult;

	private float battleSubMenuLastClickTime;
	private float lastUnitSlotClickTime = -1f;
	private int lastClickedUnitSlot = -1;
	private readonly float doubleClickTime = 0.4f;

	#region unity events
	void Update()
	{
		BattleController battleController = GVar.Instance.battleController;
		battleTimer.text = TimerHandler.GetStringWithColonSeparationFromTimeSpan(TimeSpan.FromSeconds(Mathf.CeilToInt(battleController.GetRemainingBattleTime())));
		overallDamageValue.text = battleController.GetBuildingsDestroyedPercentageInt() + "%";
		coinsStolen.text = StringHelper.GetSpaceToResourceAmount(battleController.coinsGivenToPlayerPlusOverflow);
		suppliesStolen.text = StringHelper.GetSpaceToResourceAmount(battleController.suppliesGivenToPlayerPlusOverflow);
		coinsAvailable.text = StringHelper.GetSpaceToResourceAmount(battleController.GetTotalPossibleCoinsAmount() - battleController.coinsGivenToPlayerPlusOverflow);
		suppliesAvailable.text = StringHelper.GetSpaceToResourceAmount(battleController.GetTotalPossibleSuppliesAmount() - battleController.suppliesGivenToPlayerPlusOverflow);

		if (battleController.currentBattleState == BattleController.BattleState.Ended && !battleEnd.activeSelf)
		{
			battleEnd.SetActive(true);
			battleEndResult.text = TextManager.GetText(battleController.GetBuildingsDestroyedAsBullets() > 0 ? "YOU_WON" : "YOU_LOST");
		}
	}
	#endregion

	public override void Init()
	{
		base.Init();
		battleEnd.SetActive(false);
	}

	#region callbacks
	/// <summary>
	/// A unit slot's card ("UnitSlot N"): the slot is selected, a second click soon after selects every slot of its unit type.
	/// The next tap on the map deploys the slot there, or gives its units their target. While the enemy's base is loading
	/// (the battle's recording not started yet) no slot is taken.
	/// </summary>
	public void UnitSlotButtonClicked(GameObject caller)
	{
		int slot = GetNumberFromName(caller);
		if (slot < 1 || ControllerHelper.touchClicker == null || GVar.Instance.battleController.currentBattleState == BattleController.BattleState.Ended
			|| ControllerHelper.replay.GetRecordingReplayObject() == null)
		{
			return;
		}

		bool isDoubleClick = slot == lastClickedUnitSlot && Time.realtimeSinceStartup - lastUnitSlotClickTime <= doubleClickTime;
		lastClickedUnitSlot = slot;
		lastUnitSlotClickTime = Time.realtimeSinceStartup;

		ControllerHelper.touchClicker.SetIsUnitSlotSelectedByMultiSelecting(false);
		ControllerHelper.touchClicker.ResetCurrentUnitSlotNumbers();
		ControllerHelper.touchClicker.SetCurrentUnitSlotNumber(slot);
		ControllerHelper.touchClicker.SetIsUnitSlotSelectedByDoubleClick(isDoubleClick);
		if (ControllerHelper.soundManager != null && GVar.Instance.GetPlayerBase().GetUnitTypeInSlot(slot) != UnitBase.UnitType.NONE)
		{
			ControllerHelper.soundManager.PlaySFX(GVar.Instance.GetPlayerBase().GetUnitTypeInSlot(slot), SoundManager.SoundType.Select, -1);
		}
	}

	/// <summary>
	/// The slots of the troops inside the multi selection ring.
	/// </summary>
	public void MultiSelectUnitByTouch(int[] unitSlotNumbers, bool isMultiSelecting)
	{
		if (ControllerHelper.touchClicker == null || unitSlotNumbers.Length == 0)
		{
			return;
		}
		ControllerHelper.touchClicker.SetCurrentUnitSlotNumbers(unitSlotNumbers);
		ControllerHelper.touchClicker.SetCurrentUnitSlotNumber(unitSlotNumbers[0]);
		ControllerHelper.touchClicker.SetIsUnitSlotSelectedByDoubleClick(false);
		ControllerHelper.touchClicker.SetIsUnitSlotSelectedByMultiSelecting(isMultiSelecting);
	}

	/// <summary>
	/// A battle card's button ("BattleCard N"): the card of that card slot is used where the selected troops are
	/// (the strikes where the selected troops go), once.
	/// </summary>
	public void BattleCardButtonClicked(GameObject caller)
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref battleSubMenuLastClickTime))
		{
			return;
		}
		int cardSlot = GetNumberFromName(caller);
		Base attackerBase = GVar.Instance.GetPlayerBase();
		if (cardSlot < 1 || cardSlot > attackerBase.cardSlots.Count || !attackerBase.IsBattleCardOfSlotCompleted(cardSlot) ||
			GVar.Instance.battleController.currentBattleState == BattleController.BattleState.Ended || ControllerHelper.peopleController == null)
		{
			return;
		}
		BattleCardBase.CardType cardType = attackerBase.GetBattleCardTypeInSlot(cardSlot);
		if (cardType == BattleCardBase.CardType.NONE)
		{
			return;
		}

		Vector3 hitPoint = GetSelectedTroopsPoint();
		ControllerHelper.replay.TakeCommand(ReplayObject.ReplayCommandType.BattleCard, new ReplayObject.ReplayCommandParameters(cardType, hitPoint.x, hitPoint.y, hitPoint.z));
		ControllerHelper.peopleController.UseBattleCard(cardType, hitPoint);
		attackerBase.cardSlots[cardSlot - 1].Empty();
		if (GVar.Instance.loadFromNet)
		{
			NetClient.SendCommand("BattleCardUsed", (int)cardType);
		}
	}

	/// <summary>
	/// Retreat: the battle ends with what is destroyed and stolen so far.
	/// </summary>
	public void EndBattleButtonClicked()
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref battleSubMenuLastClickTime))
		{
			return;
		}
		GVar.Instance.battleController.EndBattle();
	}

	public void ReturnHomeButtonClicked()
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref battleSubMenuLastClickTime))
		{
			return;
		}
		if (GVar.Instance.battleController.currentBattleState != BattleController.BattleState.Ended)
		{
			GVar.Instance.battleController.EndBattle();
		}
		GVar.Instance.goingToBattle = false;
		GVar.Instance.goingToRevengeBattle = false;
		GVar.Instance.goingToWarBattle = false;
		GVar.Instance.singlePlayerBattle = false;
		GVar.Instance.enemyLoadedFromServer = false;
		GVar.Instance.battleController.ClearAll();
		parentScript.BackToBaseButtonClicked();
	}
	#endregion

	private Vector3 GetSelectedTroopsPoint()
	{
		int slot = ControllerHelper.touchClicker != null ? ControllerHelper.touchClicker.GetCurrentUnitSlotNumber() : 1;
		int[] unitIds = GVar.Instance.GetPlayerBase().GetUnitIdsFromSlot(slot);
		for (int i = 0; i < unitIds.Length; i++)
		{
			PeopleController.UnitObject unitObject = ControllerHelper.peopleController.GetUnitObjectWithId(unitIds[i], false);
			if (unitObject != null && unitObject.IsAlive())
			{
				return unitObject.GetCenterPosition();
			}
		}
		return Vector3.zero;
	}

	private static int GetNumberFromName(GameObject caller)
	{
		if (caller == null)
		{
			return -1;
		}
		string[] parts = caller.name.Split(' ');
		int number;
		return (parts.Length > 1 && int.TryParse(parts[parts.Length - 1], out number)) ? number : -1;
	}
}
