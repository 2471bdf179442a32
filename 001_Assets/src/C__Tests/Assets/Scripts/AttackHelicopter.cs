/*
 * Ties UnitBase to the AttackHelicopter type; the copy constructor copies id, type, slot and
 * isEnemy.
 */
using System;

[Serializable]
public class AttackHelicopter : UnitBase
{
	public AttackHelicopter()
	{
	}

	public AttackHelicopter(int id, int slot)
		: base(id, UnitBase.UnitType.AttackHelicopter, slot)
	{
	}

	public AttackHelicopter(AttackHelicopter previous)
		: base(previous)
	{
	}

	/// <summary>
	/// Returns "AttackHelicopter".
	/// </summary>
	public override string GetClassName()
	{
		return typeof(AttackHelicopter).Name;
	}
}
