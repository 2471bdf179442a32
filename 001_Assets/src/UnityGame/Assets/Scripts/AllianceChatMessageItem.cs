/*
 * Holds one ChatMessage together with the DateTime stamped on it.
 */
using System;

public class AllianceChatMessageItem
{
	public AllianceChatMessageItem(ChatMessage message, DateTime timeStamp)
	{
		this.message = message;
		this.timeStamp = timeStamp;
	}

	public ChatMessage message;
	public DateTime timeStamp;
}
