/*
 * Destroyable of type TreeStump01: its constructors pass an id and map position, or another
 * TreeStump01 to copy, to DestroyableBase.
 */
using System;
using BasicTypes;

[Serializable]
public class TreeStump01 : DestroyableBase
{
	public TreeStump01()
	{
	}

	public TreeStump01(int id, Vector2i pos)
		: base(id, DestroyableBase.DestroyableType.TreeStump01, pos)
	{
	}

	public TreeStump01(TreeStump01 previous)
		: base(previous)
	{
	}

	public override string GetClassName()
	{
		return typeof(TreeStump01).Name;
	}
}
