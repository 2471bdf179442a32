/*
 * Destroyable of type Tree02: its constructors pass an id and map position, or another Tree02 to
 * copy, to DestroyableBase.
 */
using System;
using BasicTypes;

[Serializable]
public class Tree02 : DestroyableBase
{
	public Tree02()
	{
	}

	public Tree02(int id, Vector2i pos)
		: base(id, DestroyableBase.DestroyableType.Tree02, pos)
	{
	}

	public Tree02(Tree02 previous)
		: base(previous)
	{
	}

	public override string GetClassName()
	{
		return typeof(Tree02).Name;
	}
}
