/*
 * Fixes the unit type to ArmouredFightingVehicle in its constructors and reports its name as
 * "ArmouredFightingVehicle".
 */
using System;

[Serializable]
public class ArmouredFightingVehicle : UnitBase
{
	/// <summary>
	/// Leaves unitType at its default 0, Rifleman, until it is set.
	/// </summary>
	public ArmouredFightingVehicle()
	{
	}

	public ArmouredFightingVehicle(int id, int slot)
		: base(id, UnitBase.UnitType.ArmouredFightingVehicle, slot)
	{
	}

	public ArmouredFightingVehicle(ArmouredFightingVehicle previous)
		: base(previous)
	{
	}

	public override string GetClassName()
	{
		return typeof(ArmouredFightingVehicle).Name;
	}
}
