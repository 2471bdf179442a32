/*
 * Converts game messages to and from the protocol buffers wire format by hand, with one static
 * Write and one Read overload for each message type inside a partial TypeModel subclass. Each
 * Write rejects subclass instances, then emits fields in ascending field-number order. It skips
 * numeric zeros, null strings and null array elements, but always writes DateTime timestamps. Each
 * Read loops over field headers until the reader reports the end of the message and creates the
 * target lazily. It skips unknown field numbers and appends repeated fields to any array already
 * present. If no field arrives, Read still returns a new instance, never null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class MyProtoBuffer : TypeModel {

	/// <summary>
	/// The caller may pass null or an instance that is already filled. Fields 1–3 are repeated
	/// strings appended to the existing arrays, field 4 appends bytes, and fields 5 and 6
	/// overwrite, so the last occurrence wins.
	/// </summary>
	private static AnnouncementsMessage Read(AnnouncementsMessage message, ProtoReader reader) {
		int field;
		// ReadFieldHeader returns 0 once the current message or sub-message is exhausted, which
		// ends the loop.
		while ((field = reader.ReadFieldHeader()) > 0) {
			// The instance is only created once a header has actually been read, so a
			// caller-supplied object is filled in place. NoteObject registers the new object with
			// the reader straight after construction, before any field is read into it.
			if (message == null) {
				message = new AnnouncementsMessage();
				ProtoReader.NoteObject(message, reader);
			}
			switch (field) {
				case 1: {
					List<string> items = new List<string>();
					// Repeated strings are unpacked on the wire, with one header per element.
					// TryReadFieldHeader consumes the next header only if it carries this same
					// field number, so consecutive elements are read as one run. A header with a
					// different number is left for the outer loop to dispatch.
					int fieldNumber = reader.FieldNumber;
					do {
						items.Add(reader.ReadString());
					} while (reader.TryReadFieldHeader(fieldNumber));
					// The run is concatenated onto any earlier array rather than replacing it. For
					// example, an existing mainTopics of 2 items plus a run of 3 gives a 5-element
					// array, with the old items at 0–1 and the new ones at 2–4. The same happens
					// when runs of one field are split by other fields.
					string[] existing = message.mainTopics;
					int offset = existing == null ? 0 : existing.Length;
					string[] merged = new string[offset + items.Count];
					if (offset != 0) {
						existing.CopyTo(merged, 0);
					}
					items.CopyTo(merged, offset);
					message.mainTopics = merged;
					break;
				}
				// Same append-and-merge pattern as field 1, targeting mainContents.
				case 2: {
					List<string> items = new List<string>();
					int fieldNumber = reader.FieldNumber;
					do {
						items.Add(reader.ReadString());
					} while (reader.TryReadFieldHeader(fieldNumber));
					string[] existing = message.mainContents;
					int offset = existing == null ? 0 : existing.Length;
					string[] merged = new string[offset + items.Count];
					if (offset != 0) {
						existing.CopyTo(merged, 0);
					}
					items.CopyTo(merged, offset);
					message.mainContents = merged;
					break;
				}
				// Same append-and-merge pattern as field 1, targeting secondaryContents.
				case 3: {
					List<string> items = new List<string>();
					int fieldNumber = reader.FieldNumber;
					do {
						items.Add(reader.ReadString());
					} while (reader.TryReadFieldHeader(fieldNumber));
					string[] existing = message.secondaryContents;
					int offset = existing == null ? 0 : existing.Length;
					string[] merged = new string[offset + items.Count];
					if (offset != 0) {
						existing.CopyTo(merged, 0);
					}
					items.CopyTo(merged, offset);
					message.secondaryContents = merged;
					break;
				}
				case 4: {
					// AppendBytes reads the length-delimited payload and returns it joined onto
					// the current iconIds. The null check leaves the previous array in place when
					// nothing comes back.
					byte[] icons = ProtoReader.AppendBytes(message.iconIds, reader);
					if (icons != null) {
						message.iconIds = icons;
					}
					break;
				}
				case 5:
					message.giftMedalsForLatest = reader.ReadInt32();
					break;
				case 6:
					message.timestamp = BclHelpers.ReadDateTime(reader);
					break;
				default:
					// Unknown field numbers are consumed and discarded, so they are lost and not
					// written back by the matching Write.
					reader.SkipField();
					break;
			}
		}
		// An empty payload, with no headers at all, still produces a registered, default-valued
		// object.
		if (message == null) {
			message = new AnnouncementsMessage();
			ProtoReader.NoteObject(message, reader);
		}
		return message;
	}

	private static void Write(AttackBuildingAction value, ProtoWriter writer) {
		// The exact-type check makes a derived instance throw instead of being written with only
		// the base fields.
		if (value.GetType() != typeof(AttackBuildingAction)) {
			ThrowUnexpectedSubtype(typeof(AttackBuildingAction), value.GetType());
		}
		// Zero is omitted from the stream. A Read into a pre-filled instance therefore keeps that
		// instance's old value rather than resetting it to 0.
		if (value.attackerSlot != 0) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			// Int32 is written as a plain varint, so a negative value such as -1 occupies 10 bytes
			// on the wire.
			ProtoWriter.WriteInt32(value.attackerSlot, writer);
		}
		if (value.buildingId != 0) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(value.buildingId, writer);
		}
		// The timestamp has no default check and is always emitted. BclHelpers encodes DateTime as
		// a length-delimited sub-message, hence WireType.String.
		ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
		BclHelpers.WriteDateTime(value.timestamp, writer);
	}

	/// <summary>
	/// Mirrors the Write above, with field 1 as attackerSlot, 2 as buildingId and 3 as timestamp.
	/// Repeated scalars overwrite, so the last one read wins.
	/// </summary>
	private static AttackBuildingAction Read(AttackBuildingAction value, ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			if (value == null) {
				value = new AttackBuildingAction();
				ProtoReader.NoteObject(value, reader);
			}
			switch (field) {
				case 1:
					value.attackerSlot = reader.ReadInt32();
					break;
				case 2:
					value.buildingId = reader.ReadInt32();
					break;
				case 3:
					value.timestamp = BclHelpers.ReadDateTime(reader);
					break;
				default:
					reader.SkipField();
					break;
			}
		}
		if (value == null) {
			value = new AttackBuildingAction();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	/// <summary>
	/// Writes three Int32 fields, 1 to 3, each omitted when zero.
	/// </summary>
	private static void Write(BagItemMessage value, ProtoWriter writer) {
		if (value.GetType() != typeof(BagItemMessage)) {
			ThrowUnexpectedSubtype(typeof(BagItemMessage), value.GetType());
		}
		if (value.type != 0) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(value.type, writer);
		}
		if (value.amount != 0) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(value.amount, writer);
		}
		if (value.buildingId != 0) {
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(value.buildingId, writer);
		}
	}

	/// <summary>
	/// Reads fields 1–3 back into type, amount and buildingId. Absent fields keep whatever value
	/// the instance already had.
	/// </summary>
	private static BagItemMessage Read(BagItemMessage value, ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			if (value == null) {
				value = new BagItemMessage();
				ProtoReader.NoteObject(value, reader);
			}
			switch (field) {
				case 1:
					value.type = reader.ReadInt32();
					break;
				case 2:
					value.amount = reader.ReadInt32();
					break;
				case 3:
					value.buildingId = reader.ReadInt32();
					break;
				default:
					reader.SkipField();
					break;
			}
		}
		if (value == null) {
			value = new BagItemMessage();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	private static void Write(BaseLayoutRandomSeedsMessage value, ProtoWriter writer) {
		if (value.GetType() != typeof(BaseLayoutRandomSeedsMessage)) {
			ThrowUnexpectedSubtype(typeof(BaseLayoutRandomSeedsMessage), value.GetType());
		}
		// Seeds are written unpacked, one header per element, so n seeds produce n headers. A null
		// array and an empty array both write nothing and read back as null on a fresh instance.
		int[] seeds = value.randomSeeds;
		if (seeds != null) {
			foreach (int seed in seeds) {
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteInt32(seed, writer);
			}
		}
	}

	/// <summary>
	/// Decodes field 1 into randomSeeds, appending to any existing array. All other fields are
	/// skipped.
	/// </summary>
	private static BaseLayoutRandomSeedsMessage Read(BaseLayoutRandomSeedsMessage value, ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			if (value == null) {
				value = new BaseLayoutRandomSeedsMessage();
				ProtoReader.NoteObject(value, reader);
			}
			if (field == 1) {
				List<int> items = new List<int>();
				// Both encodings are accepted. WireType.String means a packed block of varints
				// under a single header; otherwise each element carries its own header, as this
				// type's Write produces.
				if (reader.WireType == WireType.String) {
					// StartSubItem limits reading to the packed block, and HasSubValue stays true
					// while bytes remain in it. EndSubItem must receive the same token to return
					// the reader to the enclosing message.
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
						items.Add(reader.ReadInt32());
					}
					ProtoReader.EndSubItem(token, reader);
				} else {
					int fieldNumber = reader.FieldNumber;
					do {
						items.Add(reader.ReadInt32());
					} while (reader.TryReadFieldHeader(fieldNumber));
				}
				// Merges as in AnnouncementsMessage. Existing seeds {4, 9} plus a newly read {1}
				// give {4, 9, 1}.
				int[] existing = value.randomSeeds;
				int offset = existing == null ? 0 : existing.Length;
				int[] merged = new int[offset + items.Count];
				if (offset != 0) {
					existing.CopyTo(merged, 0);
				}
				items.CopyTo(merged, offset);
				value.randomSeeds = merged;
			} else {
				reader.SkipField();
			}
		}
		if (value == null) {
			value = new BaseLayoutRandomSeedsMessage();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	/// <summary>
	/// Writes only the timestamp, always present as field 1.
	/// </summary>
	private static void Write(BattleEndAction value, ProtoWriter writer) {
		if (value.GetType() != typeof(BattleEndAction)) {
			ThrowUnexpectedSubtype(typeof(BattleEndAction), value.GetType());
		}
		ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
		BclHelpers.WriteDateTime(value.timestamp, writer);
	}

	/// <summary>
	/// The only known field is 1, the timestamp. Anything else is skipped.
	/// </summary>
	private static BattleEndAction Read(BattleEndAction value, ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			if (value == null) {
				value = new BattleEndAction();
				ProtoReader.NoteObject(value, reader);
			}
			if (field == 1) {
				value.timestamp = BclHelpers.ReadDateTime(reader);
			} else {
				reader.SkipField();
			}
		}
		if (value == null) {
			value = new BattleEndAction();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	/// <summary>
	/// A seed of 0 is not written and reads back as the instance's current value, which is 0 on a
	/// fresh object.
	/// </summary>
	private static void Write(BlueprintRandomSeed value, ProtoWriter writer) {
		if (value.GetType() != typeof(BlueprintRandomSeed)) {
			ThrowUnexpectedSubtype(typeof(BlueprintRandomSeed), value.GetType());
		}
		if (value.seed != 0) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(value.seed, writer);
		}
	}

	/// <summary>
	/// Reads field 1 into seed and skips all other fields.
	/// </summary>
	private static BlueprintRandomSeed Read(BlueprintRandomSeed value, ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			if (value == null) {
				value = new BlueprintRandomSeed();
				ProtoReader.NoteObject(value, reader);
			}
			if (field == 1) {
				value.seed = reader.ReadInt32();
			} else {
				reader.SkipField();
			}
		}
		if (value == null) {
			value = new BlueprintRandomSeed();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	/// <summary>
	/// Writes field 1 as id and field 2 as buildingAction when non-zero, then always writes the
	/// timestamp as field 3.
	/// </summary>
	private static void Write(BuildingAction value, ProtoWriter writer) {
		if (value.GetType() != typeof(BuildingAction)) {
			ThrowUnexpectedSubtype(typeof(BuildingAction), value.GetType());
		}
		if (value.id != 0) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(value.id, writer);
		}
		if (value.buildingAction != 0) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(value.buildingAction, writer);
		}
		ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
		BclHelpers.WriteDateTime(value.timestamp, writer);
	}

	/// <summary>
	/// Mirrors the field numbers of the Write above.
	/// </summary>
	private static BuildingAction Read(BuildingAction value, ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			if (value == null) {
				value = new BuildingAction();
				ProtoReader.NoteObject(value, reader);
			}
			switch (field) {
				case 1:
					value.id = reader.ReadInt32();
					break;
				case 2:
					value.buildingAction = reader.ReadInt32();
					break;
				case 3:
					value.timestamp = BclHelpers.ReadDateTime(reader);
					break;
				default:
					reader.SkipField();
					break;
			}
		}
		if (value == null) {
			value = new BuildingAction();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	/// <summary>
	/// Float fields use WireType.Fixed32, always 4 bytes, and are skipped when equal to 0f. -0f
	/// compares equal to 0f and is omitted too, while NaN is not equal to 0f and is written.
	/// </summary>
	private static void Write(BuildingDamageAction value, ProtoWriter writer) {
		if (value.GetType() != typeof(BuildingDamageAction)) {
			ThrowUnexpectedSubtype(typeof(BuildingDamageAction), value.GetType());
		}
		if (value.buildingId != 0) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(value.buildingId, writer);
		}
		if (value.attackerUnitId != 0) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(value.attackerUnitId, writer);
		}
		if (value.damageBonus != 0f) {
			ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(value.damageBonus, writer);
		}
		if (value.cardType != 0) {
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteInt32(value.cardType, writer);
		}
		if (value.damageReduction != 0f) {
			ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(value.damageReduction, writer);
		}
		if (value.clientBuildingHpAfterHit != 0f) {
			ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(value.clientBuildingHpAfterHit, writer);
		}
		ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
		BclHelpers.WriteDateTime(value.timestamp, writer);
	}

	/// <summary>
	/// Fields 3, 5 and 6 must be read with ReadSingle to match the Fixed32 encoding. Fields 1, 2
	/// and 4 are varints.
	/// </summary>
	private static BuildingDamageAction Read(BuildingDamageAction value, ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			if (value == null) {
				value = new BuildingDamageAction();
				ProtoReader.NoteObject(value, reader);
			}
			switch (field) {
				case 1:
					value.buildingId = reader.ReadInt32();
					break;
				case 2:
					value.attackerUnitId = reader.ReadInt32();
					break;
				case 3:
					value.damageBonus = reader.ReadSingle();
					break;
				case 4:
					value.cardType = reader.ReadInt32();
					break;
				case 5:
					value.damageReduction = reader.ReadSingle();
					break;
				case 6:
					value.clientBuildingHpAfterHit = reader.ReadSingle();
					break;
				case 7:
					value.timestamp = BclHelpers.ReadDateTime(reader);
					break;
				default:
					reader.SkipField();
					break;
			}
		}
		if (value == null) {
			value = new BuildingDamageAction();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	/// <summary>
	/// The id fields are Int64 varints omitted at 0L. String fields are omitted only when null, so
	/// an empty string is still written.
	/// </summary>
	private static void Write(ChatMessage value, ProtoWriter writer) {
		if (value.GetType() != typeof(ChatMessage)) {
			ThrowUnexpectedSubtype(typeof(ChatMessage), value.GetType());
		}
		if (value.name != null) {
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(value.name, writer);
		}
		if (value.id != 0L) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(value.id, writer);
		}
		if (value.allianceName != null) {
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			ProtoWriter.WriteString(value.allianceName, writer);
		}
		if (value.allianceId != 0L) {
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteInt64(value.allianceId, writer);
		}
		if (value.message != null) {
			ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
			ProtoWriter.WriteString(value.message, writer);
		}
		if (value.specialMessageType != 0) {
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
			ProtoWriter.WriteInt32(value.specialMessageType, writer);
		}
	}

	/// <summary>
	/// Each string is assigned only when ReadString returns non-null, so a pre-existing value is
	/// kept otherwise.
	/// </summary>
	private static ChatMessage Read(ChatMessage value, ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			if (value == null) {
				value = new ChatMessage();
				ProtoReader.NoteObject(value, reader);
			}
			switch (field) {
				case 1: {
					string name = reader.ReadString();
					if (name != null) {
						value.name = name;
					}
					break;
				}
				case 2:
					value.id = reader.ReadInt64();
					break;
				case 3: {
					string allianceName = reader.ReadString();
					if (allianceName != null) {
						value.allianceName = allianceName;
					}
					break;
				}
				case 4:
					value.allianceId = reader.ReadInt64();
					break;
				case 5: {
					string text = reader.ReadString();
					if (text != null) {
						value.message = text;
					}
					break;
				}
				case 6:
					value.specialMessageType = reader.ReadInt32();
					break;
				default:
					reader.SkipField();
					break;
			}
		}
		if (value == null) {
			value = new ChatMessage();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	/// <summary>
	/// Writes a single optional string, field 1, skipped when null.
	/// </summary>
	private static void Write(ClientIPMessage value, ProtoWriter writer) {
		if (value.GetType() != typeof(ClientIPMessage)) {
			ThrowUnexpectedSubtype(typeof(ClientIPMessage), value.GetType());
		}
		if (value.clientIP != null) {
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(value.clientIP, writer);
		}
	}

	/// <summary>
	/// Reads field 1 into clientIP and skips everything else.
	/// </summary>
	private static ClientIPMessage Read(ClientIPMessage value, ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			if (value == null) {
				value = new ClientIPMessage();
				ProtoReader.NoteObject(value, reader);
			}
			if (field == 1) {
				string clientIP = reader.ReadString();
				if (clientIP != null) {
					value.clientIP = clientIP;
				}
			} else {
				reader.SkipField();
			}
		}
		if (value == null) {
			value = new ClientIPMessage();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	/// <summary>
	/// Writes name when non-null and parameter when non-zero. The timestamp, field 3, is always
	/// written.
	/// </summary>
	private static void Write(Command value, ProtoWriter writer) {
		if (value.GetType() != typeof(Command)) {
			ThrowUnexpectedSubtype(typeof(Command), value.GetType());
		}
		if (value.name != null) {
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(value.name, writer);
		}
		if (value.parameter != 0) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(value.parameter, writer);
		}
		ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
		BclHelpers.WriteDateTime(value.timestamp, writer);
	}

	/// <summary>
	/// Mirrors the field numbers of the Write above. Unknown fields are skipped.
	/// </summary>
	private static Command Read(Command value, ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			if (value == null) {
				value = new Command();
				ProtoReader.NoteObject(value, reader);
			}
			switch (field) {
				case 1: {
					string name = reader.ReadString();
					if (name != null) {
						value.name = name;
					}
					break;
				}
				case 2:
					value.parameter = reader.ReadInt32();
					break;
				case 3:
					value.timestamp = BclHelpers.ReadDateTime(reader);
					break;
				default:
					reader.SkipField();
					break;
			}
		}
		if (value == null) {
			value = new Command();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	/// <summary>
	/// Writes three repeated fields, all unpacked: field 1 for name, field 2 for data and field 3
	/// for orderNumber.
	/// </summary>
	private static void Write(Container value, ProtoWriter writer) {
		if (value.GetType() != typeof(Container)) {
			ThrowUnexpectedSubtype(typeof(Container), value.GetType());
		}
		string[] names = value.name;
		if (names != null) {
			foreach (string name in names) {
				// Null entries are dropped rather than encoded. A name array of {"a", null, "b"}
				// therefore reads back as {"a", "b"}, and the positions of later items shift.
				if (name != null) {
					ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
					ProtoWriter.WriteString(name, writer);
				}
			}
		}
		byte[][] data = value.data;
		if (data != null) {
			foreach (byte[] chunk in data) {
				// Null byte chunks are dropped the same way. The remaining chunks are each written
				// as one length-delimited field 2.
				if (chunk != null) {
					ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
					ProtoWriter.WriteBytes(chunk, writer);
				}
			}
		}
		// Int elements cannot be null, so every entry is written, zeros included, each under its
		// own field 3 header.
		int[] orderNumbers = value.orderNumber;
		if (orderNumbers != null) {
			foreach (int orderNumber in orderNumbers) {
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
				ProtoWriter.WriteInt32(orderNumber, writer);
			}
		}
	}
}
