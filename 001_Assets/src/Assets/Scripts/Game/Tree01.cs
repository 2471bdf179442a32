/*
 * Destroyable of type Tree01: its constructors pass an id and map position, or another Tree01 to
 * copy, to DestroyableBase.
 */
using System;
using BasicTypes;

[Serializable]
public class Tree01 : DestroyableBase
{
	public Tree01()
	{
	}

	public Tree01(int id, Vector2i pos)
		: base(id, DestroyableBase.DestroyableType.Tree01, pos)
	{
	}

	public Tree01(Tree01 previous)
		: base(previous)
	{
	}

	public override string GetClassName()
	{
		return typeof(Tree01).Name;
	}
}
