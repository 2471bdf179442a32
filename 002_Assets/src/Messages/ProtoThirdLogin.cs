// The third-party SDK sign-in message (Android only). MyProtoBuffer's model has no entry for it:
// sending or reading it throws, as it would have with this serializer.
public class ProtoThirdLogin {
	public long userId;
	public long additionalId;
	public int channelId;
	public string accountId;
	public string token;

	public ProtoThirdLogin() {
	}
}
