// The Downjoy SDK sign-in message (Android only). MyProtoBuffer's model has no entry for it:
// sending or reading it throws, as it would have with this serializer.
public class ProtoDLLogin {
	public long userId;
	public long additionalId;
	public long umid;
	public string token;

	public ProtoDLLogin() {
	}
}
