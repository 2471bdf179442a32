/*
 * Serializes and deserializes three message types with protobuf-net: AllianceListMessage,
 * AllianceUsers and AllianceUsersNew, each stored as arrays plus one scalar. Each Write method
 * checks the runtime type, then emits every element of every non-null array as its own tagged
 * field. Each Read method loops over field headers until the reader reports the end. It creates
 * the target instance on first need and registers it with the reader through NoteObject. Repeated
 * values are appended to whatever array the instance already holds, so the same Read can merge
 * several messages into one object. Only the ProtoWriter or ProtoReader passed in carries state
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using ProtoBuf.Meta;
using ProtoBuf;
public sealed partial class MyProtoBuffer : TypeModel {
	/// <summary>
	/// Uses unpacked encoding: each element gets its own field header, even for numeric arrays.
	/// Field numbers 1 to 11 must match the case labels in the matching Read below, or values land
	/// in the wrong array or get skipped.
	/// </summary>
	private static void Write(AllianceListMessage message,ProtoWriter writer) {
		// Compares exact types rather than using an is-check, so a subclass instance is rejected
		// by the throw instead of being written with only the base fields.
		if((object)(message).GetType()!=(object)typeof(AllianceListMessage)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(AllianceListMessage),(message).GetType());
		}
		// A null array writes nothing for field 1, and Read then leaves the target's names as it
		// was. An empty array gives the same bytes.
		string[] names=message.names;
		if(names!=null) {
			foreach(string name in names) {
				// Protobuf has no encoding for a null string, so null entries are dropped.
				// Example: names {"a", null, "b"} writes two field-1 entries and reads back as a
				// 2-element array. Positions after the null then shift by one relative to the
				// other arrays.
				if(name==null) {
					continue;
				}
				// WireType.String is the length-delimited wire type; WriteString emits the byte
				// length followed by the string's bytes.
				ProtoWriter.WriteFieldHeader(1,WireType.String,writer);
				ProtoWriter.WriteString(name,writer);
			}
		}
		long[] ids=message.ids;
		if(ids!=null) {
			foreach(long id in ids) {
				// Each long becomes a varint. In protobuf varint encoding, a negative value is
				// written in its 64-bit form and takes ten bytes.
				ProtoWriter.WriteFieldHeader(2,WireType.Variant,writer);
				ProtoWriter.WriteInt64(id,writer);
			}
		}
		int[] battleRanks=message.battleRanks;
		if(battleRanks!=null) {
			foreach(int battleRank in battleRanks) {
				ProtoWriter.WriteFieldHeader(3,WireType.Variant,writer);
				ProtoWriter.WriteInt32(battleRank,writer);
			}
		}
		int[] playerCounts=message.playerCounts;
		if(playerCounts!=null) {
			foreach(int playerCount in playerCounts) {
				ProtoWriter.WriteFieldHeader(4,WireType.Variant,writer);
				ProtoWriter.WriteInt32(playerCount,writer);
			}
		}
		int[] minRanks=message.minRanks;
		if(minRanks!=null) {
			foreach(int minRank in minRanks) {
				ProtoWriter.WriteFieldHeader(5,WireType.Variant,writer);
				ProtoWriter.WriteInt32(minRank,writer);
			}
		}
		// Same null-skipping rule as names, under field 6; the source field is the singular
		// 'description'.
		string[] descriptions=message.description;
		if(descriptions!=null) {
			foreach(string description in descriptions) {
				if(description==null) {
					continue;
				}
				ProtoWriter.WriteFieldHeader(6,WireType.String,writer);
				ProtoWriter.WriteString(description,writer);
			}
		}
		int[] types=message.types;
		if(types!=null) {
			foreach(int allianceType in types) {
				ProtoWriter.WriteFieldHeader(7,WireType.Variant,writer);
				ProtoWriter.WriteInt32(allianceType,writer);
			}
		}
		short[] flagFrames=message.flagFrames;
		if(flagFrames!=null) {
			foreach(short flagFrame in flagFrames) {
				ProtoWriter.WriteFieldHeader(8,WireType.Variant,writer);
				// The short is written as a varint just like an int; Read narrows it back with
				// ReadInt16 in case 8.
				ProtoWriter.WriteInt16(flagFrame,writer);
			}
		}
		short[] flagBanners=message.flagBanners;
		if(flagBanners!=null) {
			foreach(short flagBanner in flagBanners) {
				ProtoWriter.WriteFieldHeader(9,WireType.Variant,writer);
				ProtoWriter.WriteInt16(flagBanner,writer);
			}
		}
		int[] totalWarBullets=message.totalWarBullets;
		if(totalWarBullets!=null) {
			foreach(int warBullets in totalWarBullets) {
				ProtoWriter.WriteFieldHeader(10,WireType.Variant,writer);
				ProtoWriter.WriteInt32(warBullets,writer);
			}
		}
		// Zero is treated as the default and not written at all. Example: warLeague 0 adds no
		// bytes, and Read then never touches the instance's warLeague.
		short warLeague=message.warLeague;
		if(warLeague!=0) {
			ProtoWriter.WriteFieldHeader(11,WireType.Variant,writer);
			ProtoWriter.WriteInt16(warLeague,writer);
		}
	}
	/// <summary>
	/// 'message' may be null on entry; then an instance is created the first time any field is
	/// seen, or after the loop if none is. When a non-null message is passed, decoded array values
	/// are appended to its existing arrays rather than replacing them.
	/// </summary>
	private static AllianceListMessage Read(AllianceListMessage message,ProtoReader reader) {
		int field;
		// ReadFieldHeader returns 0 once the current message or stream has no more fields, which
		// ends the loop.
		while((field=reader.ReadFieldHeader())>0) {
			switch(field) {
			// Field numbers with no case here are still consumed by SkipField, so data containing
			// extra fields decodes without error and those values are dropped.
			default: {
				if((object)message==null) {
					AllianceListMessage created=new AllianceListMessage();
					// NoteObject hands the new instance to the reader before any of its fields are
					// read.
					ProtoReader.NoteObject(created,reader);
					message=created;
				}
				reader.SkipField();
				break;
			}
			case 1: {
				if((object)message==null) {
					AllianceListMessage created=new AllianceListMessage();
					ProtoReader.NoteObject(created,reader);
					message=created;
				}
				// Fresh values are gathered into a list first and then merged into a new array;
				// the existing array object is never modified in place.
				AllianceListMessage target=message;
				string[] existing=target.names;
				List<string> items=new List<string>();
				// 'offset' first holds the field number, so TryReadFieldHeader keeps reading only
				// while the next header is also field 1. It is reused below as the copy position.
				int offset=reader.FieldNumber;
				// The header for the first value was already consumed by ReadFieldHeader, so a
				// do-while reads it before checking for more.
				do {
					items.Add(reader.ReadString());
				}while(reader.TryReadFieldHeader(offset));
				string[] previous=existing;
				int length;
				if(existing==null) {
					length=0;
				} else {
					length=previous.Length;
				}
				// Merge example: the existing names has 2 entries and 3 new strings arrive, so
				// merged has length 5. Old entries occupy indexes 0 and 1, and new ones occupy 2
				// to 4.
				offset=length;
				string[] merged=new string[length+items.Count];
				// With no earlier array (length 0), the copy is skipped; this avoids calling
				// CopyTo on a null existing.
				if(offset!=0) {
					existing.CopyTo(merged,0);
				}
				items.CopyTo(merged,offset);
				string[] result=merged;
				if(merged!=null) {
					// Field 1 may reappear after other fields; each later batch takes this path
					// again and is appended after the earlier ones.
					target.names=result;
				}
				break;
			}
			case 2: {
				if((object)message==null) {
					AllianceListMessage created=new AllianceListMessage();
					ProtoReader.NoteObject(created,reader);
					message=created;
				}
				AllianceListMessage target=message;
				long[] existing=target.ids;
				List<long> items=new List<long>();
				// Numeric repeated fields accept both layouts: one varint per header (unpacked, as
				// Write produces) or a single length-delimited block of varints (packed).
				if(reader.WireType!=WireType.String) {
					int fieldNumber=reader.FieldNumber;
					do {
						items.Add(reader.ReadInt64());
					}while(reader.TryReadFieldHeader(fieldNumber));
				} else {
					// StartSubItem limits reading to the block's length; HasSubValue stays true
					// until that limit is reached. EndSubItem must then run with the same token to
					// restore the outer message's limit.
					SubItemToken token=ProtoReader.StartSubItem(reader);
					while(ProtoReader.HasSubValue(WireType.Variant,reader)) {
						items.Add(reader.ReadInt64());
					}
					ProtoReader.EndSubItem(token,reader);
				}
				long[] previous=existing;
				int length;
				if(existing==null) {
					length=0;
				} else {
					length=previous.Length;
				}
				int offset=length;
				// Same append-merge as names. Example: existing ids {5} plus a packed block {7, 9}
				// gives {5, 7, 9}.
				long[] merged=new long[length+items.Count];
				if(offset!=0) {
					existing.CopyTo(merged,0);
				}
				items.CopyTo(merged,offset);
				long[] result=merged;
				if(merged!=null) {
					target.ids=result;
				}
				break;
			}
			case 3: {
				if((object)message==null) {
					AllianceListMessage created=new AllianceListMessage();
					ProtoReader.NoteObject(created,reader);
					message=created;
				}
				AllianceListMessage target=message;
				int[] existing=target.battleRanks;
				List<int> items=new List<int>();
				if(reader.WireType!=WireType.String) {
					int fieldNumber=reader.FieldNumber;
					do {
						items.Add(reader.ReadInt32());
					}while(reader.TryReadFieldHeader(fieldNumber));
				} else {
					SubItemToken token=ProtoReader.StartSubItem(reader);
					while(ProtoReader.HasSubValue(WireType.Variant,reader)) {
						items.Add(reader.ReadInt32());
					}
					ProtoReader.EndSubItem(token,reader);
				}
				int[] previous=existing;
				int length;
				if(existing==null) {
					length=0;
				} else {
					length=previous.Length;
				}
				int offset=length;
				int[] merged=new int[length+items.Count];
				if(offset!=0) {
					existing.CopyTo(merged,0);
				}
				items.CopyTo(merged,offset);
				int[] result=merged;
				if(merged!=null) {
					target.battleRanks=result;
				}
				break;
			}
			case 4: {
				if((object)message==null) {
					AllianceListMessage created=new AllianceListMessage();
					ProtoReader.NoteObject(created,reader);
					message=created;
				}
				AllianceListMessage target=message;
				int[] existing=target.playerCounts;
				List<int> items=new List<int>();
				if(reader.WireType!=WireType.String) {
					int fieldNumber=reader.FieldNumber;
					do {
						items.Add(reader.ReadInt32());
					}while(reader.TryReadFieldHeader(fieldNumber));
				} else {
					SubItemToken token=ProtoReader.StartSubItem(reader);
					while(ProtoReader.HasSubValue(WireType.Variant,reader)) {
						items.Add(reader.ReadInt32());
					}
					ProtoReader.EndSubItem(token,reader);
				}
				int[] previous=existing;
				int length;
				if(existing==null) {
					length=0;
				} else {
					length=previous.Length;
				}
				int offset=length;
				int[] merged=new int[length+items.Count];
				if(offset!=0) {
					existing.CopyTo(merged,0);
				}
				items.CopyTo(merged,offset);
				int[] result=merged;
				if(merged!=null) {
					target.playerCounts=result;
				}
				break;
			}
			case 5: {
				if((object)message==null) {
					AllianceListMessage created=new AllianceListMessage();
					ProtoReader.NoteObject(created,reader);
					message=created;
				}
				AllianceListMessage target=message;
				int[] existing=target.minRanks;
				List<int> items=new List<int>();
				if(reader.WireType!=WireType.String) {
					int fieldNumber=reader.FieldNumber;
					do {
						items.Add(reader.ReadInt32());
					}while(reader.TryReadFieldHeader(fieldNumber));
				} else {
					SubItemToken token=ProtoReader.StartSubItem(reader);
					while(ProtoReader.HasSubValue(WireType.Variant,reader)) {
						items.Add(reader.ReadInt32());
					}
					ProtoReader.EndSubItem(token,reader);
				}
				int[] previous=existing;
				int length;
				if(existing==null) {
					length=0;
				} else {
					length=previous.Length;
				}
				int offset=length;
				int[] merged=new int[length+items.Count];
				if(offset!=0) {
					existing.CopyTo(merged,0);
				}
				items.CopyTo(merged,offset);
				int[] result=merged;
				if(merged!=null) {
					target.minRanks=result;
				}
				break;
			}
			case 6: {
				if((object)message==null) {
					AllianceListMessage created=new AllianceListMessage();
					ProtoReader.NoteObject(created,reader);
					message=created;
				}
				AllianceListMessage target=message;
				// Field 6 strings are batched and appended into description exactly as field 1
				// fills names.
				string[] existing=target.description;
				List<string> items=new List<string>();
				int offset=reader.FieldNumber;
				do {
					items.Add(reader.ReadString());
				}while(reader.TryReadFieldHeader(offset));
				string[] previous=existing;
				int length;
				if(existing==null) {
					length=0;
				} else {
					length=previous.Length;
				}
				offset=length;
				string[] merged=new string[length+items.Count];
				if(offset!=0) {
					existing.CopyTo(merged,0);
				}
				items.CopyTo(merged,offset);
				string[] result=merged;
				if(merged!=null) {
					target.description=result;
				}
				break;
			}
			case 7: {
				if((object)message==null) {
					AllianceListMessage created=new AllianceListMessage();
					ProtoReader.NoteObject(created,reader);
					message=created;
				}
				AllianceListMessage target=message;
				int[] existing=target.types;
				List<int> items=new List<int>();
				if(reader.WireType!=WireType.String) {
					int fieldNumber=reader.FieldNumber;
					do {
						items.Add(reader.ReadInt32());
					}while(reader.TryReadFieldHeader(fieldNumber));
				} else {
					SubItemToken token=ProtoReader.StartSubItem(reader);
					while(ProtoReader.HasSubValue(WireType.Variant,reader)) {
						items.Add(reader.ReadInt32());
					}
					ProtoReader.EndSubItem(token,reader);
				}
				int[] previous=existing;
				int length;
				if(existing==null) {
					length=0;
				} else {
					length=previous.Length;
				}
				int offset=length;
				int[] merged=new int[length+items.Count];
				if(offset!=0) {
					existing.CopyTo(merged,0);
				}
				items.CopyTo(merged,offset);
				int[] result=merged;
				if(merged!=null) {
					target.types=result;
				}
				break;
			}
			case 8: {
				if((object)message==null) {
					AllianceListMessage created=new AllianceListMessage();
					ProtoReader.NoteObject(created,reader);
					message=created;
				}
				AllianceListMessage target=message;
				short[] existing=target.flagFrames;
				List<short> items=new List<short>();
				if(reader.WireType!=WireType.String) {
					int fieldNumber=reader.FieldNumber;
					do {
						// Each decoded value is narrowed to short; the reader decides what happens
						// to a value outside the short range.
						items.Add(reader.ReadInt16());
					}while(reader.TryReadFieldHeader(fieldNumber));
				} else {
					SubItemToken token=ProtoReader.StartSubItem(reader);
					while(ProtoReader.HasSubValue(WireType.Variant,reader)) {
						items.Add(reader.ReadInt16());
					}
					ProtoReader.EndSubItem(token,reader);
				}
				short[] previous=existing;
				int length;
				if(existing==null) {
					length=0;
				} else {
					length=previous.Length;
				}
				int offset=length;
				short[] merged=new short[length+items.Count];
				if(offset!=0) {
					existing.CopyTo(merged,0);
				}
				items.CopyTo(merged,offset);
				short[] result=merged;
				if(merged!=null) {
					target.flagFrames=result;
				}
				break;
			}
			case 9: {
				if((object)message==null) {
					AllianceListMessage created=new AllianceListMessage();
					ProtoReader.NoteObject(created,reader);
					message=created;
				}
				AllianceListMessage target=message;
				short[] existing=target.flagBanners;
				List<short> items=new List<short>();
				if(reader.WireType!=WireType.String) {
					int fieldNumber=reader.FieldNumber;
					do {
						items.Add(reader.ReadInt16());
					}while(reader.TryReadFieldHeader(fieldNumber));
				} else {
					SubItemToken token=ProtoReader.StartSubItem(reader);
					while(ProtoReader.HasSubValue(WireType.Variant,reader)) {
						items.Add(reader.ReadInt16());
					}
					ProtoReader.EndSubItem(token,reader);
				}
				short[] previous=existing;
				int length;
				if(existing==null) {
					length=0;
				} else {
					length=previous.Length;
				}
				int offset=length;
				short[] merged=new short[length+items.Count];
				if(offset!=0) {
					existing.CopyTo(merged,0);
				}
				items.CopyTo(merged,offset);
				short[] result=merged;
				if(merged!=null) {
					target.flagBanners=result;
				}
				break;
			}
			case 10: {
				if((object)message==null) {
					AllianceListMessage created=new AllianceListMessage();
					ProtoReader.NoteObject(created,reader);
					message=created;
				}
				AllianceListMessage target=message;
				int[] existing=target.totalWarBullets;
				List<int> items=new List<int>();
				if(reader.WireType!=WireType.String) {
					int fieldNumber=reader.FieldNumber;
					do {
						items.Add(reader.ReadInt32());
					}while(reader.TryReadFieldHeader(fieldNumber));
				} else {
					SubItemToken token=ProtoReader.StartSubItem(reader);
					while(ProtoReader.HasSubValue(WireType.Variant,reader)) {
						items.Add(reader.ReadInt32());
					}
					ProtoReader.EndSubItem(token,reader);
				}
				int[] previous=existing;
				int length;
				if(existing==null) {
					length=0;
				} else {
					length=previous.Length;
				}
				int offset=length;
				int[] merged=new int[length+items.Count];
				if(offset!=0) {
					existing.CopyTo(merged,0);
				}
				items.CopyTo(merged,offset);
				int[] result=merged;
				if(merged!=null) {
					target.totalWarBullets=result;
				}
				break;
			}
			case 11: {
				if((object)message==null) {
					AllianceListMessage created=new AllianceListMessage();
					ProtoReader.NoteObject(created,reader);
					message=created;
				}
				// Unlike the array fields, warLeague is a single value: if field 11 appears more
				// than once, the last value read wins.
				message.warLeague=reader.ReadInt16();
				break;
			}
			}
		}
		// Handles input with no fields at all, so the method returns a new, empty instance rather
		// than null.
		if((object)message==null) {
			AllianceListMessage created=new AllianceListMessage();
			ProtoReader.NoteObject(created,reader);
			message=created;
		}
		return message;
	}
	/// <summary>
	/// Writes fields 1 to 6 with the same per-element, null-string-skipping scheme as the list
	/// message. Read below must use the same numbers.
	/// </summary>
	private static void Write(AllianceUsers users,ProtoWriter writer) {
		if((object)(users).GetType()!=(object)typeof(AllianceUsers)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(AllianceUsers),(users).GetType());
		}
		string[] names=users.names;
		if(names!=null) {
			foreach(string name in names) {
				if(name==null) {
					continue;
				}
				ProtoWriter.WriteFieldHeader(1,WireType.String,writer);
				ProtoWriter.WriteString(name,writer);
			}
		}
		long[] ids=users.ids;
		if(ids!=null) {
			foreach(long id in ids) {
				ProtoWriter.WriteFieldHeader(2,WireType.Variant,writer);
				ProtoWriter.WriteInt64(id,writer);
			}
		}
		int[] statuses=users.statuses;
		if(statuses!=null) {
			foreach(int status in statuses) {
				ProtoWriter.WriteFieldHeader(3,WireType.Variant,writer);
				ProtoWriter.WriteInt32(status,writer);
			}
		}
		int[] battleRanks=users.battleRanks;
		if(battleRanks!=null) {
			foreach(int battleRank in battleRanks) {
				ProtoWriter.WriteFieldHeader(4,WireType.Variant,writer);
				ProtoWriter.WriteInt32(battleRank,writer);
			}
		}
		int[] levels=users.levels;
		if(levels!=null) {
			foreach(int level in levels) {
				ProtoWriter.WriteFieldHeader(5,WireType.Variant,writer);
				ProtoWriter.WriteInt32(level,writer);
			}
		}
		// Each bool is written as a varint 0 or 1 under field 6.
		bool[] warMasters=users.warMasters;
		if(warMasters!=null) {
			foreach(bool warMaster in warMasters) {
				ProtoWriter.WriteFieldHeader(6,WireType.Variant,writer);
				ProtoWriter.WriteBoolean(warMaster,writer);
			}
		}
	}
	/// <summary>
	/// Mirrors the list-message Read for fields 1 to 6. Any other field number, including 7 and 8,
	/// falls to the default case and is skipped.
	/// </summary>
	private static AllianceUsers Read(AllianceUsers users,ProtoReader reader) {
		int field;
		while((field=reader.ReadFieldHeader())>0) {
			switch(field) {
			// Unknown fields still force creation of the instance, so the result is non-null even
			// when every field is skipped.
			default: {
				if((object)users==null) {
					AllianceUsers created=new AllianceUsers();
					ProtoReader.NoteObject(created,reader);
					users=created;
				}
				reader.SkipField();
				break;
			}
			case 1: {
				if((object)users==null) {
					AllianceUsers created=new AllianceUsers();
					ProtoReader.NoteObject(created,reader);
					users=created;
				}
				AllianceUsers target=users;
				string[] existing=target.names;
				List<string> items=new List<string>();
				// Consecutive field-1 headers are batched into one list before merging, exactly as
				// in the list-message reader.
				int offset=reader.FieldNumber;
				do {
					items.Add(reader.ReadString());
				}while(reader.TryReadFieldHeader(offset));
				string[] previous=existing;
				int length;
				if(existing==null) {
					length=0;
				} else {
					length=previous.Length;
				}
				offset=length;
				string[] merged=new string[length+items.Count];
				if(offset!=0) {
					existing.CopyTo(merged,0);
				}
				items.CopyTo(merged,offset);
				string[] result=merged;
				if(merged!=null) {
					target.names=result;
				}
				break;
			}
			case 2: {
				if((object)users==null) {
					AllianceUsers created=new AllianceUsers();
					ProtoReader.NoteObject(created,reader);
					users=created;
				}
				AllianceUsers target=users;
				long[] existing=target.ids;
				List<long> items=new List<long>();
				if(reader.WireType!=WireType.String) {
					int fieldNumber=reader.FieldNumber;
					do {
						items.Add(reader.ReadInt64());
					}while(reader.TryReadFieldHeader(fieldNumber));
				} else {
					SubItemToken token=ProtoReader.StartSubItem(reader);
					while(ProtoReader.HasSubValue(WireType.Variant,reader)) {
						items.Add(reader.ReadInt64());
					}
					ProtoReader.EndSubItem(token,reader);
				}
				long[] previous=existing;
				int length;
				if(existing==null) {
					length=0;
				} else {
					length=previous.Length;
				}
				int offset=length;
				long[] merged=new long[length+items.Count];
				if(offset!=0) {
					existing.CopyTo(merged,0);
				}
				items.CopyTo(merged,offset);
				long[] result=merged;
				if(merged!=null) {
					target.ids=result;
				}
				break;
			}
			case 3: {
				if((object)users==null) {
					AllianceUsers created=new AllianceUsers();
					ProtoReader.NoteObject(created,reader);
					users=created;
				}
				AllianceUsers target=users;
				int[] existing=target.statuses;
				List<int> items=new List<int>();
				if(reader.WireType!=WireType.String) {
					int fieldNumber=reader.FieldNumber;
					do {
						items.Add(reader.ReadInt32());
					}while(reader.TryReadFieldHeader(fieldNumber));
				} else {
					SubItemToken token=ProtoReader.StartSubItem(reader);
					while(ProtoReader.HasSubValue(WireType.Variant,reader)) {
						items.Add(reader.ReadInt32());
					}
					ProtoReader.EndSubItem(token,reader);
				}
				int[] previous=existing;
				int length;
				if(existing==null) {
					length=0;
				} else {
					length=previous.Length;
				}
				int offset=length;
				int[] merged=new int[length+items.Count];
				if(offset!=0) {
					existing.CopyTo(merged,0);
				}
				items.CopyTo(merged,offset);
				int[] result=merged;
				if(merged!=null) {
					target.statuses=result;
				}
				break;
			}
			case 4: {
				if((object)users==null) {
					AllianceUsers created=new AllianceUsers();
					ProtoReader.NoteObject(created,reader);
					users=created;
				}
				AllianceUsers target=users;
				int[] existing=target.battleRanks;
				List<int> items=new List<int>();
				if(reader.WireType!=WireType.String) {
					int fieldNumber=reader.FieldNumber;
					do {
						items.Add(reader.ReadInt32());
					}while(reader.TryReadFieldHeader(fieldNumber));
				} else {
					SubItemToken token=ProtoReader.StartSubItem(reader);
					while(ProtoReader.HasSubValue(WireType.Variant,reader)) {
						items.Add(reader.ReadInt32());
					}
					ProtoReader.EndSubItem(token,reader);
				}
				int[] previous=existing;
				int length;
				if(existing==null) {
					length=0;
				} else {
					length=previous.Length;
				}
				int offset=length;
				int[] merged=new int[length+items.Count];
				if(offset!=0) {
					existing.CopyTo(merged,0);
				}
				items.CopyTo(merged,offset);
				int[] result=merged;
				if(merged!=null) {
					target.battleRanks=result;
				}
				break;
			}
			case 5: {
				if((object)users==null) {
					AllianceUsers created=new AllianceUsers();
					ProtoReader.NoteObject(created,reader);
					users=created;
				}
				AllianceUsers target=users;
				int[] existing=target.levels;
				List<int> items=new List<int>();
				if(reader.WireType!=WireType.String) {
					int fieldNumber=reader.FieldNumber;
					do {
						items.Add(reader.ReadInt32());
					}while(reader.TryReadFieldHeader(fieldNumber));
				} else {
					SubItemToken token=ProtoReader.StartSubItem(reader);
					while(ProtoReader.HasSubValue(WireType.Variant,reader)) {
						items.Add(reader.ReadInt32());
					}
					ProtoReader.EndSubItem(token,reader);
				}
				int[] previous=existing;
				int length;
				if(existing==null) {
					length=0;
				} else {
					length=previous.Length;
				}
				int offset=length;
				int[] merged=new int[length+items.Count];
				if(offset!=0) {
					existing.CopyTo(merged,0);
				}
				items.CopyTo(merged,offset);
				int[] result=merged;
				if(merged!=null) {
					target.levels=result;
				}
				break;
			}
			case 6: {
				if((object)users==null) {
					AllianceUsers created=new AllianceUsers();
					ProtoReader.NoteObject(created,reader);
					users=created;
				}
				AllianceUsers target=users;
				bool[] existing=target.warMasters;
				List<bool> items=new List<bool>();
				if(reader.WireType!=WireType.String) {
					int fieldNumber=reader.FieldNumber;
					do {
						// ReadBoolean turns the varint back into a bool, so warMasters can arrive
						// packed or unpacked like the other numeric arrays.
						items.Add(reader.ReadBoolean());
					}while(reader.TryReadFieldHeader(fieldNumber));
				} else {
					SubItemToken token=ProtoReader.StartSubItem(reader);
					while(ProtoReader.HasSubValue(WireType.Variant,reader)) {
						items.Add(reader.ReadBoolean());
					}
					ProtoReader.EndSubItem(token,reader);
				}
				bool[] previous=existing;
				int length;
				if(existing==null) {
					length=0;
				} else {
					length=previous.Length;
				}
				int offset=length;
				bool[] merged=new bool[length+items.Count];
				if(offset!=0) {
					existing.CopyTo(merged,0);
				}
				items.CopyTo(merged,offset);
				bool[] result=merged;
				if(merged!=null) {
					target.warMasters=result;
				}
				break;
			}
			}
		}
		// Covers an empty message as well as a null argument with no fields read.
		if((object)users==null) {
			AllianceUsers created=new AllianceUsers();
			ProtoReader.NoteObject(created,reader);
			users=created;
		}
		return users;
	}
	/// <summary>
	/// Writes the same fields 1 to 6 as AllianceUsers plus field 7 for unitsDonated and field 8 for
	/// unitsReceived. Because numbers 1 to 6 match, the AllianceUsers reader can decode this
	/// output, skipping fields 7 and 8.
	/// </summary>
	private static void Write(AllianceUsersNew users,ProtoWriter writer) {
		if((object)(users).GetType()!=(object)typeof(AllianceUsersNew)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(AllianceUsersNew),(users).GetType());
		}
		string[] names=users.names;
		if(names!=null) {
			foreach(string name in names) {
				if(name==null) {
					continue;
				}
				ProtoWriter.WriteFieldHeader(1,WireType.String,writer);
				ProtoWriter.WriteString(name,writer);
			}
		}
		long[] ids=users.ids;
		if(ids!=null) {
			foreach(long id in ids) {
				ProtoWriter.WriteFieldHeader(2,WireType.Variant,writer);
				ProtoWriter.WriteInt64(id,writer);
			}
		}
		int[] statuses=users.statuses;
		if(statuses!=null) {
			foreach(int status in statuses) {
				ProtoWriter.WriteFieldHeader(3,WireType.Variant,writer);
				ProtoWriter.WriteInt32(status,writer);
			}
		}
		int[] battleRanks=users.battleRanks;
		if(battleRanks!=null) {
			foreach(int battleRank in battleRanks) {
				ProtoWriter.WriteFieldHeader(4,WireType.Variant,writer);
				ProtoWriter.WriteInt32(battleRank,writer);
			}
		}
		int[] levels=users.levels;
		if(levels!=null) {
			foreach(int level in levels) {
				ProtoWriter.WriteFieldHeader(5,WireType.Variant,writer);
				ProtoWriter.WriteInt32(level,writer);
			}
		}
		bool[] warMasters=users.warMasters;
		if(warMasters!=null) {
			foreach(bool warMaster in warMasters) {
				ProtoWriter.WriteFieldHeader(6,WireType.Variant,writer);
				ProtoWriter.WriteBoolean(warMaster,writer);
			}
		}
		// A null unitsDonated writes nothing, and so does an empty one; the two cases produce the
		// same bytes.
		int[] unitsDonated=users.unitsDonated;
		if(unitsDonated!=null) {
			foreach(int donated in unitsDonated) {
				ProtoWriter.WriteFieldHeader(7,WireType.Variant,writer);
				ProtoWriter.WriteInt32(donated,writer);
			}
		}
		// Written last under field 8. Field order within a message follows this method's statement
		// order, and the readers above accept any order.
		int[] unitsReceived=users.unitsReceived;
		if(unitsReceived!=null) {
			foreach(int received in unitsReceived) {
				ProtoWriter.WriteFieldHeader(8,WireType.Variant,writer);
				ProtoWriter.WriteInt32(received,writer);
			}
		}
	}
}
