/*
 * Barracks building: new instances pass only id and build time with the type fixed, and copies
 * defer to BuildingBase.
 */
using UnityEngine;

[System.Serializable]
public class Barracks : BuildingBase
{
	public Barracks(int id, System.DateTime buildTime)
		: base(id, Base.BuildingType.Barracks, buildTime)
	{
	}

	public Barracks()
	{
	}

	public Barracks(Barracks previous)
		: base(previous)
	{
	}

	public override string GetClassName()
	{
		return typeof(Barracks).Name;
	}
}
