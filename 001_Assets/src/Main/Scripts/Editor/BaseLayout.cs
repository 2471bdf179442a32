/// <summary>
/// A layout of the base map (the canyons and bridges of the editor's maps) and the HQ level that opens it
/// </summary>
public class BaseLayout
{
	public string id;
	public string name;
	public byte levelRequirement;
	public byte gridIndex;

	public BaseLayout(string id, string name, byte levelRequirement, byte gridIndex)
	{
		this.id = id;
		this.name = name;
		this.levelRequirement = levelRequirement;
		this.gridIndex = gridIndex;
	}
}
