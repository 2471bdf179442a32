/*
 * A Drone unit: the (id, slot) constructor sets UnitType.Drone, and the copy constructor also
 * keeps isEnemy.
 */
using System;

[Serializable]
public class Drone : UnitBase
{
	public Drone()
	{
	}

	public Drone(int id, int slot)
		: base(id, UnitBase.UnitType.Drone, slot)
	{
	}

	public Drone(Drone previous)
		: base(previous)
	{
	}

	public override string GetClassName()
	{
		return typeof(Drone).Name;
	}
}
