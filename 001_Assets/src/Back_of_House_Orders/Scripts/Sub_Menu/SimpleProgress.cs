using System;
using UnityEngine;

/// <summary>
/// Fills a progress bar (its UISlider) from a start time to an end time
/// </summary>
public class SimpleProgress : MonoBehaviour
{
	private UISlider slider;
	private DateTime startTime;
	private DateTime endTime;
	private bool isInited;
	
	void Update()
	{
		if (isInited)
		{
			UpdateValue();
		}
	}
	
	public void InitToLifeTime(DateTime start, DateTime end)
	{
		slider = GetComponent<UISlider>();
		startTime = start;
		endTime = end;
		isInited = true;
		UpdateValue();
	}
	
	private void UpdateValue()
	{
		if (slider == null)
		{
			return;
		}
		double total = (endTime - startTime).TotalSeconds;
		double done = (GVar.Instance.timestamp - startTime).TotalSeconds;
		slider.value = total <= 0.0 ? 1.0f : (float)(done / total);
	}
}
