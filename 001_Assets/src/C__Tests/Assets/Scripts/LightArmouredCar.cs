/*
 * A LightArmouredCar unit: its constructors give UnitBase its type, and GetClassName reports the
 * class name.
 */
using System;

[Serializable]
public class LightArmouredCar : UnitBase
{
	public LightArmouredCar()
	{
	}

	public LightArmouredCar(int id, int slot)
		: base(id, UnitBase.UnitType.LightArmouredCar, slot)
	{
	}

	public LightArmouredCar(LightArmouredCar previous)
		: base(previous)
	{
	}

	/// <summary>
	/// Returns "LightArmouredCar".
	/// </summary>
	public override string GetClassName()
	{
		return typeof(LightArmouredCar).Name;
	}
}
