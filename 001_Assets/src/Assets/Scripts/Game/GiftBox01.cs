/*
 * A gift box obstacle whose fixed GiftBox01 type makes DestroyableBase pay medals when its
 * destruction completes.
 */
using System;
using BasicTypes;

[Serializable]
public class GiftBox01 : DestroyableBase
{
	public GiftBox01()
	{
	}

	public GiftBox01(int id, Vector2i pos)
		: base(id, DestroyableBase.DestroyableType.GiftBox01, pos)
	{
	}

	public GiftBox01(GiftBox01 previous)
		: base(previous)
	{
	}

	public override string GetClassName()
	{
		return typeof(GiftBox01).Name;
	}
}
