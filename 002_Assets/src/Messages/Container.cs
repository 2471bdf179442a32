/*
 * A protobuf-net message that bundles other payloads as arrays of names, byte blocks and order
 * numbers.
 */
using ProtoBuf;

[ProtoContract]
public class Container {
	[ProtoMember(1)]
	public string[] name;
	/// <summary>
	/// Each inner byte array is written as one repeated bytes entry under tag 2.
	/// </summary>
	[ProtoMember(2)]
	public byte[][] data;
	[ProtoMember(3)]
	public int[] orderNumber;

	public Container() {
	}

	public Container(string[] name, byte[][] data, int[] orderNumber) {
		this.name = name;
		this.data = data;
		this.orderNumber = orderNumber;
	}
}
