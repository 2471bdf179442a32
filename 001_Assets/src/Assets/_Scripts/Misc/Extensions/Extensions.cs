// The namespace of the game's extension methods that DailyTasksSubMenu and DiscountSubmenu import. They call none of
// its methods, so it holds none.
namespace Assets._Scripts.Misc.Extensions
{
	public static class Extensions
	{
	}
}
