using System;
using UnityEngine;

/// <summary>
/// Counts a label down to an end time (text before the time, another text while the start is still ahead), or shows
/// what finishing the rest now costs in medals. The end times it gets already include a building's boost (Base moves
/// them when a boost starts); while the boost lasts the time shows in the boost colour.
/// </summary>
public class SimpleTimer : MonoBehaviour
{
	private UILabel label;
	private DateTime startTime;
	private DateTime endTime;
	private DateTime boostEndTime;
	private float boostFactor;
	private string prefixText = string.Empty;
	private string waitingText = string.Empty;
	private bool showMedals;
	private bool isInited;
	
	void Update()
	{
		if (!isInited)
		{
			return;
		}
		UpdateText();
	}
	
	public void InitToLifeTime(DateTime start, DateTime end, DateTime boostEnd, float boostFactor, string prefixText, string waitingText)
	{
		label = GetComponent<UILabel>();
		startTime = start;
		this.prefixText = prefixText ?? string.Empty;
		this.waitingText = waitingText ?? string.Empty;
		showMedals = false;
		ReinitTime(end, boostEnd, boostFactor);
	}
	
	public void ReinitTime(DateTime end, DateTime boostEnd, float boostFactor)
	{
		endTime = end;
		boostEndTime = boostEnd;
		this.boostFactor = boostFactor;
		isInited = true;
		UpdateText();
	}
	
	public void InitToDuration(TimeSpan duration)
	{
		InitToLifeTime(GVar.Instance.timestamp, GVar.Instance.timestamp + duration, DateTime.MinValue, 0.0f, string.Empty, string.Empty);
	}
	
	public void ReinitToDuration(TimeSpan duration)
	{
		ReinitTime(GVar.Instance.timestamp + duration, DateTime.MinValue, 0.0f);
	}
	
	public void InitToFinishNowDurationWithMedals(TimeSpan duration)
	{
		InitToDuration(duration);
		showMedals = true;
		UpdateText();
	}
	
	public void ReinitToFinishNowDurationWithMedals(TimeSpan duration)
	{
		showMedals = true;
		ReinitToDuration(duration);
	}
	
	private void UpdateText()
	{
		if (label == null)
		{
			return;
		}
		DateTime now = GVar.Instance.timestamp;
		if (now < startTime)
		{
			label.text = waitingText;
			return;
		}
		TimeSpan left = endTime - now;
		if (left <= TimeSpan.Zero)
		{
			label.text = string.Empty;
			isInited = false;
			return;
		}
		if (showMedals)
		{
			label.text = GVar.Instance.ConvertTimeToMedals(left) + StringHelper.medalsTag;
			return;
		}
		string time = TimerHandler.GetStringFromTimeSpan(left);
		if (boostFactor > 0.0f && now < boostEndTime)
		{
			time = ColorHelper.ColorToNguiHex(ColorHelper.positiveGreen) + time + "[-]";
		}
		label.text = prefixText + time;
	}
}
