// Stand-in of the ootii messaging plug-in (com.ootii.Messages): the delegate type of its event listeners.
namespace com.ootii.Messages
{
	public delegate void EventHandler();
}
