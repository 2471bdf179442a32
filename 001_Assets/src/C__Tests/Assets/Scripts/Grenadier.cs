/*
 * A Grenadier unit.
 */
using System;

[Serializable]
public class Grenadier : UnitBase
{
	/// <summary>
	/// unitType stays 0, Rifleman, until the fields are filled in.
	/// </summary>
	public Grenadier()
	{
	}

	public Grenadier(int id, int slot)
		: base(id, UnitBase.UnitType.Grenadier, slot)
	{
	}

	public Grenadier(Grenadier previous)
		: base(previous)
	{
	}

	public override string GetClassName()
	{
		return typeof(Grenadier).Name;
	}
}
