using System;
using UnityEngine;

/*
 * The timer above a building or obstacle while it is built, upgraded, trains, develops or is removed: its label
 * "Timer" counts down to the end of the work and follows the target; the timer goes away when the work is done.
 * Also the game's texts of a duration.
 */
public class TimerHandler : MonoBehaviour
{
	public enum TimerMode
	{
		Build,
		Upgrade,
		Training,
		Develop,
		Destruct
	}

	private Transform target;
	private Vector3 targetOffset	= Vector3.zero;
	private BuildingBase building;
	private DestroyableBase destroyable;
	private TimerMode timerMode;
	private UILabel timerLabel;
	private bool isInited			= false;
	private bool isHiddenForMapEditor = false;

	public void InitTimerHandler(Transform target, BuildingBase bb, TimerMode timerMode, bool isFromLevelStart)
	{
		this.target		= target;
		this.building	= bb;
		this.timerMode	= timerMode;
		InitCommon();
	}

	public void InitDestruct(Transform target, DestroyableBase db, Vector3 offset, bool isFromLevelStart)
	{
		this.target			= target;
		this.targetOffset	= offset;
		this.destroyable	= db;
		this.timerMode		= TimerMode.Destruct;
		InitCommon();
	}

	private void InitCommon()
	{
		Transform timer = transform.Find("Timer");
		timerLabel = timer != null ? timer.GetComponent<UILabel>() : null;
		isInited = true;
		UpdateTimer();
	}

	void Update()
	{
		if (isInited)
		{
			UpdateTimer();
		}
	}

	private void UpdateTimer()
	{
		if (target == null)
		{
			DestroyTimerHandler();
			return;
		}

		if (!isHiddenForMapEditor && transform.position != target.position + targetOffset)
		{
			transform.position = target.position + targetOffset;
		}

		TimeSpan remaining = GetTimeRemaining();
		if (remaining <= TimeSpan.Zero)
		{
			DestroyTimerHandler();
			return;
		}

		if (timerLabel != null)
		{
			timerLabel.text = GetStringFromTimeSpan(remaining, 2);
		}
	}

	public TimeSpan GetTimeRemaining()
	{
		switch (timerMode)
		{
		case TimerMode.Build:
			return building.IsBuildingUnderWork() ? building.GetBuildTimeRemaining() : TimeSpan.Zero;
		case TimerMode.Upgrade:
			return building.IsUpgradeUnderWork() ? building.GetUpgradeTimeRemaining() : TimeSpan.Zero;
		case TimerMode.Training:
			return GVar.Instance.playerBase.FindHighestTrainingTimeOfBuilding(building.id, GVar.Instance.timestamp) - GVar.Instance.timestamp;
		case TimerMode.Develop:
			return GVar.Instance.playerBase.FindHighestDevelopmentTime() - GVar.Instance.timestamp;
		case TimerMode.Destruct:
			return destroyable.IsDestructionUnderWork() ? destroyable.GetDestructTimeRemaining() : TimeSpan.Zero;
		}
		return TimeSpan.Zero;
	}

	public void HideForMapEditor()
	{
		isHiddenForMapEditor = true;
		gameObject.SetActive(false);
	}

	public void ShowForMapEditor()
	{
		isHiddenForMapEditor = false;
		gameObject.SetActive(true);
	}

	// an upgrade that is cancelled: its timer shows no time left
	public void ResetUpgradeBuilding()
	{
		if (timerMode == TimerMode.Upgrade && timerLabel != null)
		{
			timerLabel.text = string.Empty;
		}
		isInited = false;
	}

	public void DestroyTimerHandler()
	{
		isInited = false;
		Destroy(gameObject);

		if (ControllerHelper.inGameGUIController != null)
		{
			if (building != null)
			{
				ControllerHelper.inGameGUIController.RecheckBuildingTextPositionIfNeeded(building.id);
			}
			ControllerHelper.inGameGUIController.UpdateContextMenuItems();
		}
	}

	#region TIME TEXTS
	// the largest units of the time that are not zero, at most as many as asked: "1d 4h", "5m 30s", "12s"
	public static string GetStringFromTimeSpan(TimeSpan ts, int amountOfUnits = 2)
	{
		if (ts < TimeSpan.Zero)
		{
			ts = TimeSpan.Zero;
		}

		int[] values = { ts.Days, ts.Hours, ts.Minutes, ts.Seconds };
		string[] units = { TextManager.GetText("DAY_ABBREVIATION"), TextManager.GetText("HOUR_ABBREVIATION"),
			TextManager.GetText("MINUTE_ABBREVIATION"), TextManager.GetText("WHITESPACE_SECOND_ABBREVIATION").Trim() };

		int first = 0;
		while (first < values.Length - 1 && values[first] == 0)
		{
			first++;
		}

		// the units after the largest one count even when zero, but a zero is not shown
		string result = values[first] + units[first];
		for (int i = first + 1; i < values.Length && i < first + amountOfUnits; i++)
		{
			if (values[i] > 0)
			{
				result += " " + values[i] + units[i];
			}
		}
		return result;
	}

	public static string GetStringFromSecondsInt(int seconds, int amountOfUnits)
	{
		return GetStringFromTimeSpan(TimeSpan.FromSeconds(seconds), amountOfUnits);
	}

	// a duration with every unit it has, the zero ones left out
	public static string GetStrippedStringFromSecondsInt(int seconds)
	{
		return GetStringFromTimeSpan(TimeSpan.FromSeconds(seconds), 4);
	}

	// "1:05:30" or "5:30"
	public static string GetStringWithColonSeparationFromTimeSpan(TimeSpan ts)
	{
		if (ts < TimeSpan.Zero)
		{
			ts = TimeSpan.Zero;
		}
		int hours = (int)ts.TotalHours;
		return hours > 0 ? string.Format("{0}:{1:00}:{2:00}", hours, ts.Minutes, ts.Seconds) : string.Format("{0}:{1:00}", ts.Minutes, ts.Seconds);
	}

	public static string GetLongTimeWithoutSeconds(int seconds)
	{
		TimeSpan ts = TimeSpan.FromSeconds(seconds);
		if (ts.TotalMinutes < 1)
		{
			return GetStringFromTimeSpan(ts, 1);
		}
		return GetStringFromTimeSpan(new TimeSpan(ts.Days, ts.Hours, ts.Minutes, 0), 3);
	}
	#endregion
}
