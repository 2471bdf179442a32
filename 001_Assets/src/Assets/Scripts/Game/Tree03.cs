/*
 * Destroyable of type Tree03: its constructors pass an id and map position, or another Tree03 to
 * copy, to DestroyableBase.
 */
using System;
using BasicTypes;

[Serializable]
public class Tree03 : DestroyableBase
{
	public Tree03()
	{
	}

	public Tree03(int id, Vector2i pos)
		: base(id, DestroyableBase.DestroyableType.Tree03, pos)
	{
	}

	public Tree03(Tree03 previous)
		: base(previous)
	{
	}

	public override string GetClassName()
	{
		return typeof(Tree03).Name;
	}
}
