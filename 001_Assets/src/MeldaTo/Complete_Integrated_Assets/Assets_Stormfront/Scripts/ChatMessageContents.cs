// One chat message as the chat menu shows it.
public class ChatMessageContents
{
}
