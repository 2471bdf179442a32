/*
 * Counts a UILabel down to an end time, measured against GVar.Instance.timestamp. Init grabs the
 * label on the same GameObject and arms the countdown. Update then rewrites the text at most once
 * per timestamp second. When the end time passes, Update blanks the label, or shows the
 * shield-none text, and destroys only this component. SetNewEndTime moves the deadline while the
 * countdown runs.
 */
using UnityEngine;
using System;

public class LabelTimeUpdater:MonoBehaviour
{
	private UILabel textToUpdate;
	private bool isInited = false;
	private DateTime endTime;
	private bool isShield=false;
   
   	/// <summary>
   	/// Second is always 0–59, so -1 never matches and the first armed frame always draws.
   	/// </summary>
   	private int lastSecondsValue=-1;
   	
   	void Update()
	{
		// Update does nothing until Init has found the label and set endTime.
		if(!isInited)
		{
		   return;
		}
		
		if(GVar.Instance.timestamp > endTime)
		{
		    textToUpdate.text=string.Empty;
			if (isShield)
			{
				//text of none for shield
				textToUpdate.text=TextManager.GetText("HUD_SHIELD_NONE");
			}
			// Destroys this component only; the label keeps its final text.
			Destroy(this);
			return;
		}
		
		// Example: frames at 10:00:05.2 and 10:00:05.9 both have Second 5, so the second frame
		// keeps the old text.
		if( (lastSecondsValue != GVar.Instance.timestamp.Second) )
		{
		    lastSecondsValue = GVar.Instance.timestamp.Second;
			if (isShield)
			{
				textToUpdate.text = TimerHandler.GetStringFromTimeSpan(endTime - GVar.Instance.timestamp,TimeType.DetailedDisplay);
			}
			else
			{
				textToUpdate.text = TimerHandler.GetStringFromTimeSpan(endTime - GVar.Instance.timestamp,TimeType.Only2DigitDetails);
			}
		}
	}
	
	public void Init(DateTime newEndTime, bool isShield=false)
	{
		isInited = true;
		textToUpdate = GetComponent<UILabel>();
		endTime = newEndTime;
		this.isShield=isShield;

		// Requires a scene object named AsianFontLoader; without it, GetComponent is called on
		// null and throws.
		GUIHelper.ChangeToAsianFontIfNeeded(textToUpdate,GameObject.Find("AsianFontLoader").GetComponent<AsianFontLoader>().LoadCorrectAsianFont());
		if (TextManager.IsAsianLanguage() && textToUpdate.bitmapFont != null)
		{
			textToUpdate.gameObject.transform.localScale=new Vector3(0.8f,0.8f,0.8f);
		}
	}

	private void SetEndTime(DateTime newEndTime)
	{
		endTime=newEndTime;
	}
	
	public void SetNewEndTime(DateTime newEndTime, bool forceRefresh = false)
	{
		SetEndTime(newEndTime);
		// Resetting to -1 makes the next Update redraw, even within the same second.
		if(forceRefresh)
		   lastSecondsValue = -1;

	}
}
