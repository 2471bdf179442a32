using System;

/// <summary>
/// A trained unit of a base. Its levels come from the base's unit levels, or from the request slot for donated units.
/// </summary>
[Serializable]
public class UnitBase
{
	public enum UnitType
	{
		Rifleman = 0,
		Grenadier,
		Raider,
		MissileTrooper,
		BombRobot,
		Paratrooper,
		LightArmouredCar,
		ArmouredFightingVehicle,
		MainBattleTank,
		MissileTank,
		Drone,
		AttackHelicopter,
		Gunship,
		Jetpack,
		Hovercraft,
		UnitTypesEnd,
		NONE
	}

	public int id;
	public UnitType unitType;
	public int slot;
	public bool isEnemy;

	public UnitBase()
	{
	}

	public UnitBase(int id, UnitType unitType, int slot)
	{
		this.id = id;
		this.unitType = unitType;
		this.slot = slot;
	}

	public UnitBase(UnitBase previous)
	{
		this.id = previous.id;
		this.unitType = previous.unitType;
		this.slot = previous.slot;
		this.isEnemy = previous.isEnemy;
	}

	public virtual string GetClassName()
	{
		return typeof(UnitBase).Name;
	}
}
