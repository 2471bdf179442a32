/*
 * Serializes and deserializes a fixed set of message types to and from the protobuf wire format by
 * hand, with one static Write and one static Read method per type, on top of protobuf-net's
 * ProtoWriter and ProtoReader. Write emits each field as a field header followed by the value, and
 * skips numeric fields equal to zero and strings or arrays that are null, except DateTime fields,
 * which it always writes. Read loops over field headers and creates the target object lazily. It
 * copies each known field number into the matching member, merges repeated fields onto any array
 * the object already holds, and skips unknown fields. A static table assigns every registered type
 * a consecutive integer key.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;

public sealed partial class MyProtoBuffer : global::ProtoBuf.Meta.TypeModel {
	
	/// <summary>
	/// Maps each registered type to an integer key from 0 to 81; the capacity of 82 equals the
	/// number of entries the static constructor adds, so the table is filled without resizing.
	/// </summary>
	private static readonly Dictionary<global::System.Type, int> knownTypes = new Dictionary<global::System.Type, int>(82);
	
	public MyProtoBuffer() {
	}
	
	/// <summary>
	/// Runs once, before the first use of the class, and fills knownTypes. Dictionary.Add throws on
	/// a duplicate key, so listing one type twice makes type initialization fail, and every later
	/// use of MyProtoBuffer then throws TypeInitializationException. A new type needs the next free
	/// number after 81, and the capacity argument should grow to match.
	/// </summary>
	static MyProtoBuffer() {
		knownTypes.Add(typeof(global::AllianceAction), 0);
		knownTypes.Add(typeof(global::AllianceBoardMessageItem), 1);
		knownTypes.Add(typeof(global::AllianceBoardMessages), 2);
		knownTypes.Add(typeof(global::AllianceBoardMessageSeen), 3);
		knownTypes.Add(typeof(global::AllianceChatMessage), 4);
		knownTypes.Add(typeof(global::AllianceListMessage), 5);
		knownTypes.Add(typeof(global::AllianceUsers), 6);
		knownTypes.Add(typeof(global::AllianceUsersNew), 7);
		knownTypes.Add(typeof(global::AllianceUsersUpdate7), 8);
		knownTypes.Add(typeof(global::AllocateUnitAction), 9);
		knownTypes.Add(typeof(global::AnnouncementsMessage), 10);
		knownTypes.Add(typeof(global::AttackBuildingAction), 11);
		knownTypes.Add(typeof(global::BagItemMessage), 12);
		knownTypes.Add(typeof(global::BaseLayoutRandomSeedsMessage), 13);
		knownTypes.Add(typeof(global::BattleEndAction), 14);
		knownTypes.Add(typeof(global::BlueprintRandomSeed), 15);
		knownTypes.Add(typeof(global::BuildingAction), 16);
		knownTypes.Add(typeof(global::BuildingDamageAction), 17);
		knownTypes.Add(typeof(global::ChatMessage), 18);
		knownTypes.Add(typeof(global::ClientIPMessage), 19);
		knownTypes.Add(typeof(global::Command), 20);
		knownTypes.Add(typeof(global::Container), 21);
		knownTypes.Add(typeof(global::CreateAlliance), 22);
		knownTypes.Add(typeof(global::CSVDataUpdate), 23);
		knownTypes.Add(typeof(global::CSVDataUpdateV2), 24);
		knownTypes.Add(typeof(global::CSVFilesSync), 25);
		knownTypes.Add(typeof(global::DailyMissionsMessage), 26);
		knownTypes.Add(typeof(global::DeployUnitAction), 27);
		knownTypes.Add(typeof(global::DestroyableAction), 28);
		knownTypes.Add(typeof(global::DonateTroopsAction), 29);
		knownTypes.Add(typeof(global::DonateTroopsIdsMessage), 30);
		knownTypes.Add(typeof(global::EditAlliance), 31);
		knownTypes.Add(typeof(global::EnterNameAction), 32);
		knownTypes.Add(typeof(global::FacebookIDMessage), 33);
		knownTypes.Add(typeof(global::FinishUnitTrainingAction), 34);
		knownTypes.Add(typeof(global::FriendsData), 35);
		knownTypes.Add(typeof(global::GameCenterIDMessage), 36);
		knownTypes.Add(typeof(global::GeneratedDestroyablesMessage), 37);
		knownTypes.Add(typeof(global::GetAllianceChatMessages), 38);
		knownTypes.Add(typeof(global::GetAllianceData), 39);
		knownTypes.Add(typeof(global::GetWarInfo), 40);
		knownTypes.Add(typeof(global::GiftBagMessage), 41);
		knownTypes.Add(typeof(global::InAppPurchaseAndroid), 42);
		knownTypes.Add(typeof(global::InAppPurchaseMessageGooglePlay), 43);
		knownTypes.Add(typeof(global::InAppPurchasMessage), 44);
		knownTypes.Add(typeof(global::InitEnemySync), 45);
		knownTypes.Add(typeof(global::JoinAllianceAction), 46);
		knownTypes.Add(typeof(global::ListByID), 47);
		knownTypes.Add(typeof(global::MoveAction), 48);
		knownTypes.Add(typeof(global::NewBuildingAction), 49);
		knownTypes.Add(typeof(global::NewLayoutAction), 50);
		knownTypes.Add(typeof(global::OutOfSyncMessage), 51);
		knownTypes.Add(typeof(global::OutOfSyncMessageNew), 52);
		knownTypes.Add(typeof(global::ProtoSaveFile), 53);
		knownTypes.Add(typeof(global::ProtoSaveFileWithUserId), 54);
		knownTypes.Add(typeof(global::ProtoUCLogin), 55);
		knownTypes.Add(typeof(global::PublicDnsMessage), 56);
		knownTypes.Add(typeof(global::PushNotificationIDMessage), 57);
		knownTypes.Add(typeof(global::Reconnect), 58);
		knownTypes.Add(typeof(global::ReconnectWithId), 59);
		knownTypes.Add(typeof(global::ReplayCommandMessage), 60);
		knownTypes.Add(typeof(global::ReplayDebugMessage), 61);
		knownTypes.Add(typeof(global::ReportPlayerMessage), 62);
		knownTypes.Add(typeof(global::RequestLockMessage), 63);
		knownTypes.Add(typeof(global::RequestRandomEnemyMessage), 64);
		knownTypes.Add(typeof(global::RequestTopList), 65);
		knownTypes.Add(typeof(global::ResearchUnitAction), 66);
		knownTypes.Add(typeof(global::SaveAsAction), 67);
		knownTypes.Add(typeof(global::SearchAllianceAction), 68);
		knownTypes.Add(typeof(global::SendString), 69);
		knownTypes.Add(typeof(global::SetReserveUnitAction), 70);
		knownTypes.Add(typeof(global::SpecialOfferMessage), 71);
		knownTypes.Add(typeof(global::SyncConnection), 72);
		knownTypes.Add(typeof(global::TerrainChangeMessage), 73);
		knownTypes.Add(typeof(global::TeslaTowerChargeLeft), 74);
		knownTypes.Add(typeof(global::TopListAction), 75);
		knownTypes.Add(typeof(global::TrainUnit), 76);
		knownTypes.Add(typeof(global::UnitPositionsMessage), 77);
		knownTypes.Add(typeof(global::UserInfo), 78);
		knownTypes.Add(typeof(global::UserList), 79);
		knownTypes.Add(typeof(global::WarBattleArray), 80);
		knownTypes.Add(typeof(global::WarInfo), 81);
	}
	
	/// <summary>
	/// Writes the four AllianceAction fields in field-number order. The exact-type check runs
	/// first, so a subclass instance throws before any bytes are written.
	/// </summary>
	private static void Write(AllianceAction value, ProtoWriter writer) {
		// Compares runtime types by reference, so only an exact AllianceAction passes; a derived
		// instance goes to ThrowUnexpectedSubtype instead of being written with the base-class
		// layout.
		if((object)((AllianceAction)value).GetType() != (object)typeof(global::AllianceAction)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::AllianceAction), ((AllianceAction)value).GetType());
		}
		long targetUserId = value.targetUserId;
		// A zero value is left out entirely. Read leaves an absent field untouched, so on a
		// freshly created object it stays at the default 0 and the round trip keeps the value.
		if(targetUserId != (long)(0L)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt64(targetUserId, writer);
		}
		byte actionType = value.actionType;
		if(actionType != (byte)(0)) {
			// The byte goes out as a varint, so values up to 127 take one byte after the header
			// and 128 to 255 take two.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteByte(actionType, writer);
		}
		byte promotionStatus = value.promotionStatus;
		if(promotionStatus != (byte)(0)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteByte(promotionStatus, writer);
		}
		// Unlike the numeric fields, the timestamp has no default check: field 4 is written even
		// for DateTime.MinValue. BclHelpers encodes it as a length-delimited sub-message, which is
		// why the header uses WireType.String rather than Variant.
		global::System.DateTime timestamp = value.timestamp;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
		global::ProtoBuf.BclHelpers.WriteDateTime(timestamp, writer);
	}
	
	/// <summary>
	/// Fills value, or a new AllianceAction if value is null, from fields read until
	/// ReadFieldHeader returns 0 at the end of the current message. Fields may arrive in any order.
	/// If a scalar field appears twice, the later value overwrites the earlier one.
	/// </summary>
	private static AllianceAction Read(AllianceAction value, ProtoReader reader) {
		int fieldNumber;
		while((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch(fieldNumber) {
			case 1:
				// The object is created only when the first field arrives, and it is registered
				// with the reader through NoteObject straight after construction. The same guard
				// repeats in every case, because any field number can come first.
				if(value == null) {
					value = new AllianceAction();
					ProtoReader.NoteObject(value, reader);
				}
				value.targetUserId = reader.ReadInt64();
				break;
			case 2:
				if(value == null) {
					value = new AllianceAction();
					ProtoReader.NoteObject(value, reader);
				}
				value.actionType = reader.ReadByte();
				break;
			case 3:
				if(value == null) {
					value = new AllianceAction();
					ProtoReader.NoteObject(value, reader);
				}
				value.promotionStatus = reader.ReadByte();
				break;
			case 4:
				if(value == null) {
					value = new AllianceAction();
					ProtoReader.NoteObject(value, reader);
				}
				value.timestamp = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
				break;
			// An unknown field number still causes the object to be created, then SkipField
			// discards its payload according to its wire type, so data written by a newer layout
			// does not stop the read.
			default:
				if(value == null) {
					value = new AllianceAction();
					ProtoReader.NoteObject(value, reader);
				}
				reader.SkipField();
				break;
			}
		}
		// Covers an empty message with no fields at all, so the method never returns null; the
		// caller always receives an object, with every member at its default.
		if(value == null) {
			value = new AllianceAction();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}
	
	/// <summary>
	/// Writes the seven AllianceBoardMessageItem fields. Longs and the byte status go out as
	/// varints, and the three strings go out as length-delimited values. Here actionType is a long
	/// on field 7, unlike the byte actionType of AllianceAction on field 2.
	/// </summary>
	private static void Write(AllianceBoardMessageItem value, ProtoWriter writer) {
		if((object)((AllianceBoardMessageItem)value).GetType() != (object)typeof(global::AllianceBoardMessageItem)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::AllianceBoardMessageItem), ((AllianceBoardMessageItem)value).GetType());
		}
		long posterId = value.posterId;
		if(posterId != (long)(0L)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt64(posterId, writer);
		}
		byte posterAllianceStatus = value.posterAllianceStatus;
		if(posterAllianceStatus != (byte)(0)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteByte(posterAllianceStatus, writer);
		}
		// A null string is omitted, while an empty string is written as a header with zero length.
		// Read then gives back an empty string in the second case and leaves the member untouched
		// in the first.
		string posterName = value.posterName;
		if(posterName != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(posterName, writer);
		}
		string messageTopic = value.messageTopic;
		if(messageTopic != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(messageTopic, writer);
		}
		string messageContent = value.messageContent;
		if(messageContent != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(messageContent, writer);
		}
		long timeStamp = value.timeStamp;
		if(timeStamp != (long)(0L)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt64(timeStamp, writer);
		}
		long actionType = value.actionType;
		if(actionType != (long)(0L)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt64(actionType, writer);
		}
	}
	
	/// <summary>
	/// Reads AllianceBoardMessageItem with the same lazy-create loop as the AllianceAction reader.
	/// String fields are assigned only when ReadString returns a non-null result, so a null result
	/// leaves any existing string in place.
	/// </summary>
	private static AllianceBoardMessageItem Read(AllianceBoardMessageItem value, ProtoReader reader) {
		int fieldNumber;
		while((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch(fieldNumber) {
			case 1:
				if(value == null) {
					value = new AllianceBoardMessageItem();
					ProtoReader.NoteObject(value, reader);
				}
				value.posterId = reader.ReadInt64();
				break;
			case 2:
				if(value == null) {
					value = new AllianceBoardMessageItem();
					ProtoReader.NoteObject(value, reader);
				}
				value.posterAllianceStatus = reader.ReadByte();
				break;
			case 3:
				if(value == null) {
					value = new AllianceBoardMessageItem();
					ProtoReader.NoteObject(value, reader);
				}
				// The target is taken from value after the null guard, so the assignment below
				// always goes to the object that Read returns.
				AllianceBoardMessageItem posterNameTarget = value;
				string posterName = reader.ReadString();
				if(posterName != null) {
					posterNameTarget.posterName = posterName;
				}
				break;
			case 4:
				if(value == null) {
					value = new AllianceBoardMessageItem();
					ProtoReader.NoteObject(value, reader);
				}
				AllianceBoardMessageItem messageTopicTarget = value;
				string messageTopic = reader.ReadString();
				if(messageTopic != null) {
					messageTopicTarget.messageTopic = messageTopic;
				}
				break;
			case 5:
				if(value == null) {
					value = new AllianceBoardMessageItem();
					ProtoReader.NoteObject(value, reader);
				}
				AllianceBoardMessageItem messageContentTarget = value;
				string messageContent = reader.ReadString();
				if(messageContent != null) {
					messageContentTarget.messageContent = messageContent;
				}
				break;
			case 6:
				if(value == null) {
					value = new AllianceBoardMessageItem();
					ProtoReader.NoteObject(value, reader);
				}
				value.timeStamp = reader.ReadInt64();
				break;
			case 7:
				if(value == null) {
					value = new AllianceBoardMessageItem();
					ProtoReader.NoteObject(value, reader);
				}
				value.actionType = reader.ReadInt64();
				break;
			default:
				if(value == null) {
					value = new AllianceBoardMessageItem();
					ProtoReader.NoteObject(value, reader);
				}
				reader.SkipField();
				break;
			}
		}
		if(value == null) {
			value = new AllianceBoardMessageItem();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}
	
	/// <summary>
	/// Writes parallel arrays of board entries. Ids and timestamps are written as one varint field
	/// per element, not as a packed block. Statuses go out as one bytes field. Names, topics and
	/// contents are written one string field per element.
	/// </summary>
	private static void Write(AllianceBoardMessages value, ProtoWriter writer) {
		if((object)((AllianceBoardMessages)value).GetType() != (object)typeof(global::AllianceBoardMessages)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::AllianceBoardMessages), ((AllianceBoardMessages)value).GetType());
		}
		// A null array writes nothing, and an empty array also writes nothing, so after a read
		// both come back as null on a fresh object. For example, an array of 3 ids produces three
		// field-1 entries.
		long[] posterIds = value.posterIds;
		if(posterIds != null) {
			for(int posterIdIndex = 0; posterIdIndex < posterIds.Length; posterIdIndex++){
				long posterId = posterIds[posterIdIndex];
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(posterId, writer);
			}
		}
		// The whole status array goes out as a single length-delimited field. An array of 4
		// statuses produces one header, a length of 4, and then the 4 raw bytes.
		byte[] posterAllianceStatuss = value.posterAllianceStatuss;
		if(posterAllianceStatuss != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteBytes(posterAllianceStatuss, writer);
		}
		string[] posterNames = value.posterNames;
		if(posterNames != null) {
			for(int posterNameIndex = 0; posterNameIndex < posterNames.Length; posterNameIndex++){
				string posterName = posterNames[posterNameIndex];
				// A null element is skipped, so an array of 3 names with one null comes back from
				// Read with 2 elements.
				if(posterName != null) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
					global::ProtoBuf.ProtoWriter.WriteString(posterName, writer);
				}
			}
		}
		string[] messageTopics = value.messageTopics;
		if(messageTopics != null) {
			for(int messageTopicIndex = 0; messageTopicIndex < messageTopics.Length; messageTopicIndex++){
				string messageTopic = messageTopics[messageTopicIndex];
				if(messageTopic != null) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
					global::ProtoBuf.ProtoWriter.WriteString(messageTopic, writer);
				}
			}
		}
		string[] messageContents = value.messageContents;
		if(messageContents != null) {
			for(int messageContentIndex = 0; messageContentIndex < messageContents.Length; messageContentIndex++){
				string messageContent = messageContents[messageContentIndex];
				if(messageContent != null) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
					global::ProtoBuf.ProtoWriter.WriteString(messageContent, writer);
				}
			}
		}
		long[] timeStamps = value.timeStamps;
		if(timeStamps != null) {
			for(int timeStampIndex = 0; timeStampIndex < timeStamps.Length; timeStampIndex++){
				long timeStamp = timeStamps[timeStampIndex];
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(timeStamp, writer);
			}
		}
		// The single mainTopic string goes last, as field 7. It is omitted when null, just like
		// the single strings of the item type.
		string mainTopic = value.mainTopic;
		if(mainTopic != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(mainTopic, writer);
		}
	}
	
	/// <summary>
	/// Reads AllianceBoardMessages. Every repeated field is appended to the array the object
	/// already holds instead of replacing it. This means reading into a pre-filled instance extends
	/// its arrays, and repeated occurrences of one field number, even when split by other fields,
	/// all end up in one array.
	/// </summary>
	private static AllianceBoardMessages Read(AllianceBoardMessages value, ProtoReader reader) {
		int fieldNumber;
		while((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch(fieldNumber) {
			case 1:
				if(value == null) {
					value = new AllianceBoardMessages();
					ProtoReader.NoteObject(value, reader);
				}
				// Collects the ids from the current occurrence into a list first, then builds a
				// new array of old length plus new count. For example, an existing array [5, 6]
				// followed by one field-1 entry holding 7 becomes [5, 6, 7].
				AllianceBoardMessages posterIdsTarget = value;
				long[] oldPosterIds = posterIdsTarget.posterIds;
				List<long> newPosterIds = new List<long>();
				int posterIdsNumber;
				// A String wire type on a varint field means a packed block: the loop reads
				// varints until the sub-item's length is used up. Write in this class sends ids
				// unpacked, but both forms are accepted.
				if(reader.WireType == global::ProtoBuf.WireType.String) {
					global::ProtoBuf.SubItemToken posterIdsToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
					while(global::ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader)) {
						newPosterIds.Add(reader.ReadInt64());
					}
					global::ProtoBuf.ProtoReader.EndSubItem(posterIdsToken, reader);
				} else {
					posterIdsNumber = reader.FieldNumber;
					do {
						newPosterIds.Add(reader.ReadInt64());
					} while(reader.TryReadFieldHeader(posterIdsNumber));
				}
				long[] oldPosterIdsCopy = oldPosterIds;
				int oldPosterIdsLength;
				if(oldPosterIds == null) {
					oldPosterIdsLength = 0;
				} else {
					oldPosterIdsLength = oldPosterIdsCopy.Length;
				}
				// The variable that held the field number is reused for the old array's length,
				// which serves as both the copy offset and the size of the first part of the
				// merged array.
				posterIdsNumber = oldPosterIdsLength;
				long[] mergedPosterIds = new long[posterIdsNumber + newPosterIds.Count];
				if(posterIdsNumber != 0) {
					oldPosterIds.CopyTo(mergedPosterIds, 0);
				}
				// New values are copied after the old ones, so the order in the stream is kept and
				// existing elements always come first.
				newPosterIds.CopyTo(mergedPosterIds, posterIdsNumber);
				long[] resultPosterIds = mergedPosterIds;
				if(mergedPosterIds != null) {
					posterIdsTarget.posterIds = resultPosterIds;
				}
				break;
			case 2:
				if(value == null) {
					value = new AllianceBoardMessages();
					ProtoReader.NoteObject(value, reader);
				}
				AllianceBoardMessages statussTarget = value;
				// AppendBytes joins the new payload onto the existing status array. Two field-2
				// entries of 2 and 3 bytes therefore yield one 5-byte array, in order.
				byte[] statuss = global::ProtoBuf.ProtoReader.AppendBytes(value.posterAllianceStatuss, reader);
				if(statuss != null) {
					statussTarget.posterAllianceStatuss = statuss;
				}
				break;
			case 3:
				if(value == null) {
					value = new AllianceBoardMessages();
					ProtoReader.NoteObject(value, reader);
				}
				AllianceBoardMessages posterNamesTarget = value;
				string[] oldPosterNames = posterNamesTarget.posterNames;
				List<string> newPosterNames = new List<string>();
				// String arrays are read only in unpacked form: each element has its own field-3
				// header, and the do-while collects consecutive ones before merging them with the
				// old array in the same way as the ids.
				int posterNamesNumber = reader.FieldNumber;
				do {
					newPosterNames.Add(reader.ReadString());
				} while(reader.TryReadFieldHeader(posterNamesNumber));
				string[] oldPosterNamesCopy = oldPosterNames;
				int oldPosterNamesLength;
				if(oldPosterNames == null) {
					oldPosterNamesLength = 0;
				} else {
					oldPosterNamesLength = oldPosterNamesCopy.Length;
				}
				posterNamesNumber = oldPosterNamesLength;
				// A merged array of old length plus new count. Old names ["a"] and two incoming
				// names give ["a", x, y].
				string[] mergedPosterNames = new string[posterNamesNumber + newPosterNames.Count];
				if(posterNamesNumber != 0) {
					oldPosterNames.CopyTo(mergedPosterNames, 0);
				}
				newPosterNames.CopyTo(mergedPosterNames, posterNamesNumber);
				string[] resultPosterNames = mergedPosterNames;
				if(mergedPosterNames != null) {
					posterNamesTarget.posterNames = resultPosterNames;
				}
				break;
			case 4:
				if(value == null) {
					value = new AllianceBoardMessages();
					ProtoReader.NoteObject(value, reader);
				}
				AllianceBoardMessages messageTopicsTarget = value;
				string[] oldMessageTopics = messageTopicsTarget.messageTopics;
				List<string> newMessageTopics = new List<string>();
				int messageTopicsNumber = reader.FieldNumber;
				do {
					newMessageTopics.Add(reader.ReadString());
				} while(reader.TryReadFieldHeader(messageTopicsNumber));
				string[] oldMessageTopicsCopy = oldMessageTopics;
				int oldMessageTopicsLength;
				if(oldMessageTopics == null) {
					oldMessageTopicsLength = 0;
				} else {
					oldMessageTopicsLength = oldMessageTopicsCopy.Length;
				}
				messageTopicsNumber = oldMessageTopicsLength;
				string[] mergedMessageTopics = new string[messageTopicsNumber + newMessageTopics.Count];
				if(messageTopicsNumber != 0) {
					oldMessageTopics.CopyTo(mergedMessageTopics, 0);
				}
				newMessageTopics.CopyTo(mergedMessageTopics, messageTopicsNumber);
				string[] resultMessageTopics = mergedMessageTopics;
				if(mergedMessageTopics != null) {
					messageTopicsTarget.messageTopics = resultMessageTopics;
				}
				break;
			case 5:
				if(value == null) {
					value = new AllianceBoardMessages();
					ProtoReader.NoteObject(value, reader);
				}
				AllianceBoardMessages messageContentsTarget = value;
				string[] oldMessageContents = messageContentsTarget.messageContents;
				List<string> newMessageContents = new List<string>();
				int messageContentsNumber = reader.FieldNumber;
				do {
					newMessageContents.Add(reader.ReadString());
				} while(reader.TryReadFieldHeader(messageContentsNumber));
				string[] oldMessageContentsCopy = oldMessageContents;
				int oldMessageContentsLength;
				if(oldMessageContents == null) {
					oldMessageContentsLength = 0;
				} else {
					oldMessageContentsLength = oldMessageContentsCopy.Length;
				}
				messageContentsNumber = oldMessageContentsLength;
				string[] mergedMessageContents = new string[messageContentsNumber + newMessageContents.Count];
				if(messageContentsNumber != 0) {
					oldMessageContents.CopyTo(mergedMessageContents, 0);
				}
				newMessageContents.CopyTo(mergedMessageContents, messageContentsNumber);
				string[] resultMessageContents = mergedMessageContents;
				if(mergedMessageContents != null) {
					messageContentsTarget.messageContents = resultMessageContents;
				}
				break;
			case 6:
				if(value == null) {
					value = new AllianceBoardMessages();
					ProtoReader.NoteObject(value, reader);
				}
				AllianceBoardMessages timeStampsTarget = value;
				long[] oldTimeStamps = timeStampsTarget.timeStamps;
				List<long> newTimeStamps = new List<long>();
				int timeStampsNumber;
				// Timestamps accept the packed and unpacked forms just as the ids do, and merge
				// onto the existing array with the same old-then-new order.
				if(reader.WireType == global::ProtoBuf.WireType.String) {
					global::ProtoBuf.SubItemToken timeStampsToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
					while(global::ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader)) {
						newTimeStamps.Add(reader.ReadInt64());
					}
					global::ProtoBuf.ProtoReader.EndSubItem(timeStampsToken, reader);
				} else {
					timeStampsNumber = reader.FieldNumber;
					do {
						newTimeStamps.Add(reader.ReadInt64());
					} while(reader.TryReadFieldHeader(timeStampsNumber));
				}
				long[] oldTimeStampsCopy = oldTimeStamps;
				int oldTimeStampsLength;
				if(oldTimeStamps == null) {
					oldTimeStampsLength = 0;
				} else {
					oldTimeStampsLength = oldTimeStampsCopy.Length;
				}
				timeStampsNumber = oldTimeStampsLength;
				long[] mergedTimeStamps = new long[timeStampsNumber + newTimeStamps.Count];
				if(timeStampsNumber != 0) {
					oldTimeStamps.CopyTo(mergedTimeStamps, 0);
				}
				newTimeStamps.CopyTo(mergedTimeStamps, timeStampsNumber);
				long[] resultTimeStamps = mergedTimeStamps;
				if(mergedTimeStamps != null) {
					timeStampsTarget.timeStamps = resultTimeStamps;
				}
				break;
			// mainTopic is a single string, so a later occurrence replaces an earlier one instead
			// of appending to it.
			case 7:
				if(value == null) {
					value = new AllianceBoardMessages();
					ProtoReader.NoteObject(value, reader);
				}
				AllianceBoardMessages mainTopicTarget = value;
				string mainTopic = reader.ReadString();
				if(mainTopic != null) {
					mainTopicTarget.mainTopic = mainTopic;
				}
				break;
			// Unknown fields are skipped after the object is created, so a message made only of
			// unknown fields still returns an empty instance.
			default:
				if(value == null) {
					value = new AllianceBoardMessages();
					ProtoReader.NoteObject(value, reader);
				}
				reader.SkipField();
				break;
			}
		}
		// An empty message yields a new instance whose arrays are all null, not empty.
		if(value == null) {
			value = new AllianceBoardMessages();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}
	
	/// <summary>
	/// Writes the single tick count of AllianceBoardMessageSeen as field 1. A count of 0 is
	/// omitted, so an instance at 0 serializes to zero bytes.
	/// </summary>
	private static void Write(AllianceBoardMessageSeen value, ProtoWriter writer) {
		if((object)((AllianceBoardMessageSeen)value).GetType() != (object)typeof(global::AllianceBoardMessageSeen)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::AllianceBoardMessageSeen), ((AllianceBoardMessageSeen)value).GetType());
		}
		long timeStampTicks = value.timeStampTicks;
		if(timeStampTicks != (long)(0L)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt64(timeStampTicks, writer);
		}
	}
	
	/// <summary>
	/// Reads the one known field, skips any other field, and returns a new instance when the
	/// message is empty, so a zero tick count and an absent field read back the same.
	/// </summary>
	private static AllianceBoardMessageSeen Read(AllianceBoardMessageSeen value, ProtoReader reader) {
		int fieldNumber;
		while((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch(fieldNumber) {
			case 1:
				if(value == null) {
					value = new AllianceBoardMessageSeen();
					ProtoReader.NoteObject(value, reader);
				}
				value.timeStampTicks = reader.ReadInt64();
				break;
			default:
				if(value == null) {
					value = new AllianceBoardMessageSeen();
					ProtoReader.NoteObject(value, reader);
				}
				reader.SkipField();
				break;
			}
		}
		if(value == null) {
			value = new AllianceBoardMessageSeen();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}
	
	/// <summary>
	/// Writes the AllianceChatMessage fields in order 1 to 7. Strings and longs are omitted at null
	/// or zero, the int message type is omitted at 0, and the timestamp is always written.
	/// </summary>
	private static void Write(AllianceChatMessage value, ProtoWriter writer) {
		if((object)((AllianceChatMessage)value).GetType() != (object)typeof(global::AllianceChatMessage)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::AllianceChatMessage), ((AllianceChatMessage)value).GetType());
		}
		string name = value.name;
		if(name != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(name, writer);
		}
		long id = value.id;
		if(id != (long)(0L)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt64(id, writer);
		}
		string allianceName = value.allianceName;
		if(allianceName != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(allianceName, writer);
		}
		long allianceId = value.allianceId;
		if(allianceId != (long)(0L)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt64(allianceId, writer);
		}
		string message = value.message;
		if(message != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(message, writer);
		}
		// WriteInt32 sends a negative int as a ten-byte varint, so only a value of 0 saves space
		// here.
		int specialMessageType = value.specialMessageType;
		if(specialMessageType != (int)(0)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(specialMessageType, writer);
		}
		// The timestamp has no default check, so every chat message carries field 7, even at
		// DateTime.MinValue.
		global::System.DateTime timeStamp = value.timeStamp;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
		global::ProtoBuf.BclHelpers.WriteDateTime(timeStamp, writer);
	}
	
	/// <summary>
	/// Reads AllianceChatMessage with the same lazy-create, skip-unknown loop. The three strings
	/// keep their prior values when ReadString gives null, and numeric fields take the last value
	/// seen.
	/// </summary>
	private static AllianceChatMessage Read(AllianceChatMessage value, ProtoReader reader) {
		int fieldNumber;
		while((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch(fieldNumber) {
			case 1:
				if(value == null) {
					value = new AllianceChatMessage();
					ProtoReader.NoteObject(value, reader);
				}
				AllianceChatMessage nameTarget = value;
				string name = reader.ReadString();
				if(name != null) {
					nameTarget.name = name;
				}
				break;
			case 2:
				if(value == null) {
					value = new AllianceChatMessage();
					ProtoReader.NoteObject(value, reader);
				}
				value.id = reader.ReadInt64();
				break;
			case 3:
				if(value == null) {
					value = new AllianceChatMessage();
					ProtoReader.NoteObject(value, reader);
				}
				AllianceChatMessage allianceNameTarget = value;
				string allianceName = reader.ReadString();
				if(allianceName != null) {
					allianceNameTarget.allianceName = allianceName;
				}
				break;
			case 4:
				if(value == null) {
					value = new AllianceChatMessage();
					ProtoReader.NoteObject(value, reader);
				}
				value.allianceId = reader.ReadInt64();
				break;
			case 5:
				if(value == null) {
					value = new AllianceChatMessage();
					ProtoReader.NoteObject(value, reader);
				}
				AllianceChatMessage messageTarget = value;
				string message = reader.ReadString();
				if(message != null) {
					messageTarget.message = message;
				}
				break;
			case 6:
				if(value == null) {
					value = new AllianceChatMessage();
					ProtoReader.NoteObject(value, reader);
				}
				value.specialMessageType = reader.ReadInt32();
				break;
			case 7:
				if(value == null) {
					value = new AllianceChatMessage();
					ProtoReader.NoteObject(value, reader);
				}
				// The timestamp is read through BclHelpers, which matches the sub-message form
				// produced by WriteDateTime in Write.
				value.timeStamp = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
				break;
			default:
				if(value == null) {
					value = new AllianceChatMessage();
					ProtoReader.NoteObject(value, reader);
				}
				reader.SkipField();
				break;
			}
		}
		// As in every Read here, an empty input still produces a fresh object registered with the
		// reader before it is returned.
		if(value == null) {
			value = new AllianceChatMessage();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}
}
