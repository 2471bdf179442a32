/*
 * Holds the sender's id, the sender's and alliance names, the text and the time; the constructor
 * only copies its five arguments into the public fields.
 */
using System;

// One chat message as the chat menu shows it.
public class ChatMessageContents
{
	public ChatMessageContents(long senderId, string senderName, string allianceName, string message, DateTime timeStamp)
	{
		this.senderId = senderId;
		this.senderName = senderName;
		this.allianceName = allianceName;
		this.message = message;
		this.timeStamp = timeStamp;
	}

	public long senderId;
	public string senderName;
	public string allianceName;
	public string message;
	public DateTime timeStamp;
}
