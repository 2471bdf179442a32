/*
 * A protobuf-net message with no fields, so it is sent as an empty body.
 */
using ProtoBuf;

[ProtoContract]
public class CSVFilesSync {
	public CSVFilesSync() {
	}
}
