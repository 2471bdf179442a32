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

	/// <summary>
	/// A new unit of the class that stands for the unit type.
	/// </summary>
	public static UnitBase Create(int id, UnitType unitType, int slot)
	{
		switch (unitType)
		{
			case UnitType.Rifleman: return new Rifleman(id, slot);
			case UnitType.Grenadier: return new Grenadier(id, slot);
			case UnitType.Raider: return new Raider(id, slot);
			case UnitType.MissileTrooper: return new MissileTrooper(id, slot);
			case UnitType.BombRobot: return new BombRobot(id, slot);
			case UnitType.Paratrooper: return new Paratrooper(id, slot);
			case UnitType.LightArmouredCar: return new LightArmouredCar(id, slot);
			case UnitType.ArmouredFightingVehicle: return new ArmouredFightingVehicle(id, slot);
			case UnitType.MainBattleTank: return new MainBattleTank(id, slot);
			case UnitType.MissileTank: return new MissileTank(id, slot);
			case UnitType.Drone: return new Drone(id, slot);
			case UnitType.AttackHelicopter: return new AttackHelicopter(id, slot);
			case UnitType.Gunship: return new Gunship(id, slot);
			case UnitType.Jetpack: return new Jetpack(id, slot);
			case UnitType.Hovercraft: return new Hovercraft(id, slot);
		}
		return new UnitBase(id, unitType, slot);
	}
}
