/*
 * A Rifleman unit; here the parameterless constructor's default unitType 0 is Rifleman, which
 * matches the class.
 */
using System;

[Serializable]
public class Rifleman : UnitBase
{
	public Rifleman()
	{
	}

	public Rifleman(int id, int slot)
		: base(id, UnitBase.UnitType.Rifleman, slot)
	{
	}

	public Rifleman(Rifleman previous)
		: base(previous)
	{
	}

	public override string GetClassName()
	{
		return typeof(Rifleman).Name;
	}
}
