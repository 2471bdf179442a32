/*
 * Static protobuf-net read and write routines for a TypeModel: Read for CSVDataUpdateV2, Write for
 * FriendsData, and a Write and Read pair for each type between them. Each Write first rejects
 * subtypes, then emits fields in number order, leaving out zero integers and null strings and
 * giving every array element its own header. Each Read loops over field headers until the reader
 * reports the end, creates the target on the first field, and skips unknown numbers. Array fields
 * are read in packed or repeated form and appended to the target's existing array.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;

public sealed partial class MyProtoBuffer : global::ProtoBuf.Meta.TypeModel {
	
	/// <summary>
	/// Fills value, or a new CSVDataUpdateV2 when value is null, and returns it. Each of the
	/// nineteen strings is matched by its field number, so the order of fields on the wire does not
	/// matter.
	/// </summary>
	private static CSVDataUpdateV2 Read(CSVDataUpdateV2 value, ProtoReader reader) {
		int fieldNumber;
		// ReadFieldHeader returns 0 at the end of the message, which ends the loop. Each case must
		// consume its own field's data, or the next header would be read from the middle of that
		// data.
		while((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch(fieldNumber) {
			case 1:
				// The target is created only once a field arrives, so an instance passed in by the
				// caller is filled in place. NoteObject reports the new object to the reader
				// before any member is set.
				if(value == null) {
					value = new CSVDataUpdateV2();
					ProtoReader.NoteObject(value, reader);
				}
				CSVDataUpdateV2 csvDataMD5Target = value;
				string csvDataMD5 = reader.ReadString();
				// A number that occurs twice is assigned twice, so the last value wins: field 1
				// holding "a" and then "b" leaves csvDataMD5 as "b". A null from the reader leaves
				// the member as it was.
				if(csvDataMD5 != null) {
					csvDataMD5Target.csvDataMD5 = csvDataMD5;
				}
				break;
			case 2:
				if(value == null) {
					value = new CSVDataUpdateV2();
					ProtoReader.NoteObject(value, reader);
				}
				CSVDataUpdateV2 unitsDataTarget = value;
				string unitsData = reader.ReadString();
				if(unitsData != null) {
					unitsDataTarget.unitsData = unitsData;
				}
				break;
			case 3:
				if(value == null) {
					value = new CSVDataUpdateV2();
					ProtoReader.NoteObject(value, reader);
				}
				CSVDataUpdateV2 buildingsDataTarget = value;
				string buildingsData = reader.ReadString();
				if(buildingsData != null) {
					buildingsDataTarget.buildingsData = buildingsData;
				}
				break;
			case 4:
				if(value == null) {
					value = new CSVDataUpdateV2();
					ProtoReader.NoteObject(value, reader);
				}
				CSVDataUpdateV2 buildingsAmountDataTarget = value;
				string buildingsAmountData = reader.ReadString();
				if(buildingsAmountData != null) {
					buildingsAmountDataTarget.buildingsAmountData = buildingsAmountData;
				}
				break;
			case 5:
				if(value == null) {
					value = new CSVDataUpdateV2();
					ProtoReader.NoteObject(value, reader);
				}
				CSVDataUpdateV2 generalDataTarget = value;
				string generalData = reader.ReadString();
				if(generalData != null) {
					generalDataTarget.generalData = generalData;
				}
				break;
			case 6:
				if(value == null) {
					value = new CSVDataUpdateV2();
					ProtoReader.NoteObject(value, reader);
				}
				CSVDataUpdateV2 battleCardsDataTarget = value;
				string battleCardsData = reader.ReadString();
				if(battleCardsData != null) {
					battleCardsDataTarget.battleCardsData = battleCardsData;
				}
				break;
			case 7:
				if(value == null) {
					value = new CSVDataUpdateV2();
					ProtoReader.NoteObject(value, reader);
				}
				CSVDataUpdateV2 campaignsDataTarget = value;
				string campaignsData = reader.ReadString();
				if(campaignsData != null) {
					campaignsDataTarget.campaignsData = campaignsData;
				}
				break;
			case 8:
				if(value == null) {
					value = new CSVDataUpdateV2();
					ProtoReader.NoteObject(value, reader);
				}
				CSVDataUpdateV2 unitUpdatesDataTarget = value;
				string unitUpdatesData = reader.ReadString();
				if(unitUpdatesData != null) {
					unitUpdatesDataTarget.unitUpdatesData = unitUpdatesData;
				}
				break;
			case 9:
				if(value == null) {
					value = new CSVDataUpdateV2();
					ProtoReader.NoteObject(value, reader);
				}
				CSVDataUpdateV2 unitPricesDataTarget = value;
				string unitPricesData = reader.ReadString();
				if(unitPricesData != null) {
					unitPricesDataTarget.unitPricesData = unitPricesData;
				}
				break;
			case 10:
				if(value == null) {
					value = new CSVDataUpdateV2();
					ProtoReader.NoteObject(value, reader);
				}
				CSVDataUpdateV2 achievementsDataTarget = value;
				string achievementsData = reader.ReadString();
				if(achievementsData != null) {
					achievementsDataTarget.achievementsData = achievementsData;
				}
				break;
			case 11:
				if(value == null) {
					value = new CSVDataUpdateV2();
					ProtoReader.NoteObject(value, reader);
				}
				CSVDataUpdateV2 destroyablesDataTarget = value;
				string destroyablesData = reader.ReadString();
				if(destroyablesData != null) {
					destroyablesDataTarget.destroyablesData = destroyablesData;
				}
				break;
			case 12:
				if(value == null) {
					value = new CSVDataUpdateV2();
					ProtoReader.NoteObject(value, reader);
				}
				CSVDataUpdateV2 unitUpgradeHqDataTarget = value;
				string unitUpgradeHqData = reader.ReadString();
				if(unitUpgradeHqData != null) {
					unitUpgradeHqDataTarget.unitUpgradeHqData = unitUpgradeHqData;
				}
				break;
			case 13:
				if(value == null) {
					value = new CSVDataUpdateV2();
					ProtoReader.NoteObject(value, reader);
				}
				CSVDataUpdateV2 battleCardsUpgradeHqDataTarget = value;
				string battleCardsUpgradeHqData = reader.ReadString();
				if(battleCardsUpgradeHqData != null) {
					battleCardsUpgradeHqDataTarget.battleCardsUpgradeHqData = battleCardsUpgradeHqData;
				}
				break;
			case 14:
				if(value == null) {
					value = new CSVDataUpdateV2();
					ProtoReader.NoteObject(value, reader);
				}
				CSVDataUpdateV2 decorationsDataTarget = value;
				string decorationsData = reader.ReadString();
				if(decorationsData != null) {
					decorationsDataTarget.decorationsData = decorationsData;
				}
				break;
			case 15:
				if(value == null) {
					value = new CSVDataUpdateV2();
					ProtoReader.NoteObject(value, reader);
				}
				CSVDataUpdateV2 leagueValuesDataTarget = value;
				string leagueValuesData = reader.ReadString();
				if(leagueValuesData != null) {
					leagueValuesDataTarget.leagueValuesData = leagueValuesData;
				}
				break;
			case 16:
				if(value == null) {
					value = new CSVDataUpdateV2();
					ProtoReader.NoteObject(value, reader);
				}
				CSVDataUpdateV2 profanityDataTarget = value;
				string profanityData = reader.ReadString();
				if(profanityData != null) {
					profanityDataTarget.profanityData = profanityData;
				}
				break;
			case 17:
				if(value == null) {
					value = new CSVDataUpdateV2();
					ProtoReader.NoteObject(value, reader);
				}
				CSVDataUpdateV2 reinforcementDataTarget = value;
				string reinforcementData = reader.ReadString();
				if(reinforcementData != null) {
					reinforcementDataTarget.reinforcementData = reinforcementData;
				}
				break;
			case 18:
				if(value == null) {
					value = new CSVDataUpdateV2();
					ProtoReader.NoteObject(value, reader);
				}
				CSVDataUpdateV2 dailyMissionsDataTarget = value;
				string dailyMissionsData = reader.ReadString();
				if(dailyMissionsData != null) {
					dailyMissionsDataTarget.dailyMissionsData = dailyMissionsData;
				}
				break;
			// Field 19 is the highest number this Read knows. Any later number a sender adds falls
			// to the default branch and is dropped.
			case 19:
				if(value == null) {
					value = new CSVDataUpdateV2();
					ProtoReader.NoteObject(value, reader);
				}
				CSVDataUpdateV2 blueprintsBonusDataTarget = value;
				string blueprintsBonusData = reader.ReadString();
				if(blueprintsBonusData != null) {
					blueprintsBonusDataTarget.blueprintsBonusData = blueprintsBonusData;
				}
				break;
			// An unknown number still creates the target before SkipField discards its data. A
			// message made only of unknown fields therefore returns an empty instance, not null.
			default:
				if(value == null) {
					value = new CSVDataUpdateV2();
					ProtoReader.NoteObject(value, reader);
				}
				reader.SkipField();
				break;
			}
		}
		// This runs only when the input held no fields and no target was given. Zero bytes of
		// input still yield a new CSVDataUpdateV2 with all nineteen strings null.
		if(value == null) {
			value = new CSVDataUpdateV2();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}
	
	/// <summary>
	/// No member of CSVFilesSync is written, so its encoded form is empty and only the type check
	/// runs.
	/// </summary>
	private static void Write(CSVFilesSync value, ProtoWriter writer) {
		// Type objects are compared by reference, so an instance of a class derived from
		// CSVFilesSync makes ThrowUnexpectedSubtype throw instead of being written as the base
		// type. A null value throws NullReferenceException at GetType. Every Write below begins
		// with the same check.
		if((object)((CSVFilesSync)value).GetType() != (object)typeof(global::CSVFilesSync)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::CSVFilesSync), ((CSVFilesSync)value).GetType());
		}
	}
	
	/// <summary>
	/// Every field goes to the default branch and is skipped. The result is the given instance
	/// unchanged, or a new empty CSVFilesSync, whatever the message held.
	/// </summary>
	private static CSVFilesSync Read(CSVFilesSync value, ProtoReader reader) {
		int fieldNumber;
		while((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch(fieldNumber) {
			default:
				if(value == null) {
					value = new CSVFilesSync();
					ProtoReader.NoteObject(value, reader);
				}
				reader.SkipField();
				break;
			}
		}
		if(value == null) {
			value = new CSVFilesSync();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}
	
	/// <summary>
	/// Writes taskTypes as field 1, hqLevel as 2, taskCounters as 3 and
	/// allCompletedRewardBlueprintType as 4, all as varints.
	/// </summary>
	private static void Write(DailyMissionsMessage value, ProtoWriter writer) {
		if((object)((DailyMissionsMessage)value).GetType() != (object)typeof(global::DailyMissionsMessage)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::DailyMissionsMessage), ((DailyMissionsMessage)value).GetType());
		}
		// Arrays go out unpacked: taskTypes {3, 5} becomes header 1, 3, header 1, 5. Null and
		// empty arrays both write nothing, so the reader cannot tell them apart and leaves the
		// target's taskTypes untouched.
		int[] taskTypes = value.taskTypes;
		if(taskTypes != null) {
			for(int taskTypeIndex = 0; taskTypeIndex < taskTypes.Length; taskTypeIndex++){
				int taskType = taskTypes[taskTypeIndex];
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(taskType, writer);
			}
		}
		int hqLevel = value.hqLevel;
		// Zero is not written, so 0 and a missing field read back alike. WriteInt32 writes a
		// negative hqLevel as a ten-byte varint.
		if(hqLevel != (int)(0)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(hqLevel, writer);
		}
		int[] taskCounters = value.taskCounters;
		if(taskCounters != null) {
			for(int taskCounterIndex = 0; taskCounterIndex < taskCounters.Length; taskCounterIndex++){
				int taskCounter = taskCounters[taskCounterIndex];
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(taskCounter, writer);
			}
		}
		// Field 4 follows the same zero rule as hqLevel.
		int allCompletedRewardBlueprintType = value.allCompletedRewardBlueprintType;
		if(allCompletedRewardBlueprintType != (int)(0)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(allCompletedRewardBlueprintType, writer);
		}
	}
	
	/// <summary>
	/// Reads the four fields by number. The two array fields are appended to any arrays the target
	/// already holds, and the two ints take the last value seen.
	/// </summary>
	private static DailyMissionsMessage Read(DailyMissionsMessage value, ProtoReader reader) {
		int fieldNumber;
		while((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch(fieldNumber) {
			case 1:
				if(value == null) {
					value = new DailyMissionsMessage();
					ProtoReader.NoteObject(value, reader);
				}
				DailyMissionsMessage taskTypesTarget = value;
				int[] oldTaskTypes = taskTypesTarget.taskTypes;
				List<int> newTaskTypes = new List<int>();
				int taskTypesNumber;
				// WireType.String marks the packed form: one length-prefixed block of varints,
				// bounded by StartSubItem and EndSubItem, so that HasSubValue stops at the block's
				// end. The Write above never packs, but this branch still reads a packed sender.
				if(reader.WireType == global::ProtoBuf.WireType.String) {
					global::ProtoBuf.SubItemToken taskTypesToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
					while(global::ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader)) {
						newTaskTypes.Add(reader.ReadInt32());
					}
					global::ProtoBuf.ProtoReader.EndSubItem(taskTypesToken, reader);
				} else {
					// In the repeated form the value under the current header is read first.
					// TryReadFieldHeader then consumes each directly following header with the
					// same number, so a run like 1:3, 1:5 is gathered in one pass. A field 1 that
					// comes after some other number enters this case again and is appended by the
					// merge below.
					taskTypesNumber = reader.FieldNumber;
					do {
						newTaskTypes.Add(reader.ReadInt32());
					} while(reader.TryReadFieldHeader(taskTypesNumber));
				}
				// The merge puts the old elements first and then the new ones. With taskTypes
				// already {1, 2} and {7} read now, the result is {1, 2, 7}, so reading into an
				// existing instance appends rather than replaces. taskTypesNumber is reused here
				// to hold the old length.
				int[] oldTaskTypesCopy = oldTaskTypes;
				int oldTaskTypesLength;
				if(oldTaskTypes == null) {
					oldTaskTypesLength = 0;
				} else {
					oldTaskTypesLength = oldTaskTypesCopy.Length;
				}
				taskTypesNumber = oldTaskTypesLength;
				int[] mergedTaskTypes = new int[taskTypesNumber + newTaskTypes.Count];
				if(taskTypesNumber != 0) {
					oldTaskTypes.CopyTo(mergedTaskTypes, 0);
				}
				newTaskTypes.CopyTo(mergedTaskTypes, taskTypesNumber);
				int[] resultTaskTypes = mergedTaskTypes;
				if(mergedTaskTypes != null) {
					taskTypesTarget.taskTypes = resultTaskTypes;
				}
				break;
			case 2:
				if(value == null) {
					value = new DailyMissionsMessage();
					ProtoReader.NoteObject(value, reader);
				}
				// A scalar field is overwritten each time its number appears.
				value.hqLevel = reader.ReadInt32();
				break;
			case 3:
				if(value == null) {
					value = new DailyMissionsMessage();
					ProtoReader.NoteObject(value, reader);
				}
				// Field 3 is gathered and merged into taskCounters in the same way as field 1.
				DailyMissionsMessage taskCountersTarget = value;
				int[] oldTaskCounters = taskCountersTarget.taskCounters;
				List<int> newTaskCounters = new List<int>();
				int taskCountersNumber;
				if(reader.WireType == global::ProtoBuf.WireType.String) {
					global::ProtoBuf.SubItemToken taskCountersToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
					while(global::ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader)) {
						newTaskCounters.Add(reader.ReadInt32());
					}
					global::ProtoBuf.ProtoReader.EndSubItem(taskCountersToken, reader);
				} else {
					taskCountersNumber = reader.FieldNumber;
					do {
						newTaskCounters.Add(reader.ReadInt32());
					} while(reader.TryReadFieldHeader(taskCountersNumber));
				}
				int[] oldTaskCountersCopy = oldTaskCounters;
				int oldTaskCountersLength;
				if(oldTaskCounters == null) {
					oldTaskCountersLength = 0;
				} else {
					oldTaskCountersLength = oldTaskCountersCopy.Length;
				}
				taskCountersNumber = oldTaskCountersLength;
				// With no old array the length is 0 and the copy of the old elements is skipped.
				// Three counters read then give a three-element array holding just those values.
				int[] mergedTaskCounters = new int[taskCountersNumber + newTaskCounters.Count];
				if(taskCountersNumber != 0) {
					oldTaskCounters.CopyTo(mergedTaskCounters, 0);
				}
				newTaskCounters.CopyTo(mergedTaskCounters, taskCountersNumber);
				int[] resultTaskCounters = mergedTaskCounters;
				if(mergedTaskCounters != null) {
					taskCountersTarget.taskCounters = resultTaskCounters;
				}
				break;
			case 4:
				if(value == null) {
					value = new DailyMissionsMessage();
					ProtoReader.NoteObject(value, reader);
				}
				// allCompletedRewardBlueprintType keeps its value when field 4 is absent.
				value.allCompletedRewardBlueprintType = reader.ReadInt32();
				break;
			default:
				if(value == null) {
					value = new DailyMissionsMessage();
					ProtoReader.NoteObject(value, reader);
				}
				reader.SkipField();
				break;
			}
		}
		if(value == null) {
			value = new DailyMissionsMessage();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}
	
	/// <summary>
	/// slot is field 1 and is left out at 0. timestamp is field 2 and is always written, even at
	/// default(DateTime), as a length-prefixed value by BclHelpers.WriteDateTime.
	/// </summary>
	private static void Write(DeployUnitAction value, ProtoWriter writer) {
		if((object)((DeployUnitAction)value).GetType() != (object)typeof(global::DeployUnitAction)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::DeployUnitAction), ((DeployUnitAction)value).GetType());
		}
		int slot = value.slot;
		if(slot != (int)(0)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(slot, writer);
		}
		global::System.DateTime timestamp = value.timestamp;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
		global::ProtoBuf.BclHelpers.WriteDateTime(timestamp, writer);
	}
	
	/// <summary>
	/// Maps field 1 to slot and field 2 to timestamp. A message without field 2 leaves timestamp as
	/// the target had it.
	/// </summary>
	private static DeployUnitAction Read(DeployUnitAction value, ProtoReader reader) {
		int fieldNumber;
		while((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch(fieldNumber) {
			case 1:
				if(value == null) {
					value = new DeployUnitAction();
					ProtoReader.NoteObject(value, reader);
				}
				value.slot = reader.ReadInt32();
				break;
			case 2:
				if(value == null) {
					value = new DeployUnitAction();
					ProtoReader.NoteObject(value, reader);
				}
				// BclHelpers.ReadDateTime decodes the length-prefixed form that WriteDateTime
				// produced.
				value.timestamp = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
				break;
			default:
				if(value == null) {
					value = new DeployUnitAction();
					ProtoReader.NoteObject(value, reader);
				}
				reader.SkipField();
				break;
			}
		}
		if(value == null) {
			value = new DeployUnitAction();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}
	
	/// <summary>
	/// id is field 1 and destroyableAction is field 2, both left out at zero. timestamp is field 3
	/// and, as in DeployUnitAction, is written every time.
	/// </summary>
	private static void Write(DestroyableAction value, ProtoWriter writer) {
		if((object)((DestroyableAction)value).GetType() != (object)typeof(global::DestroyableAction)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::DestroyableAction), ((DestroyableAction)value).GetType());
		}
		int id = value.id;
		if(id != (int)(0)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(id, writer);
		}
		int destroyableAction = value.destroyableAction;
		if(destroyableAction != (int)(0)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(destroyableAction, writer);
		}
		global::System.DateTime timestamp = value.timestamp;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
		global::ProtoBuf.BclHelpers.WriteDateTime(timestamp, writer);
	}
	
	/// <summary>
	/// Maps numbers 1 to 3 back to id, destroyableAction and timestamp, with the last occurrence of
	/// each winning.
	/// </summary>
	private static DestroyableAction Read(DestroyableAction value, ProtoReader reader) {
		int fieldNumber;
		while((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch(fieldNumber) {
			case 1:
				if(value == null) {
					value = new DestroyableAction();
					ProtoReader.NoteObject(value, reader);
				}
				value.id = reader.ReadInt32();
				break;
			case 2:
				if(value == null) {
					value = new DestroyableAction();
					ProtoReader.NoteObject(value, reader);
				}
				value.destroyableAction = reader.ReadInt32();
				break;
			case 3:
				if(value == null) {
					value = new DestroyableAction();
					ProtoReader.NoteObject(value, reader);
				}
				value.timestamp = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
				break;
			default:
				if(value == null) {
					value = new DestroyableAction();
					ProtoReader.NoteObject(value, reader);
				}
				reader.SkipField();
				break;
			}
		}
		if(value == null) {
			value = new DestroyableAction();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}
	
	/// <summary>
	/// Writes five byte members under numbers 1 to 5 and two long user ids under 6 and 7, each left
	/// out when zero.
	/// </summary>
	private static void Write(DonateTroopsAction value, ProtoWriter writer) {
		if((object)((DonateTroopsAction)value).GetType() != (object)typeof(global::DonateTroopsAction)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::DonateTroopsAction), ((DonateTroopsAction)value).GetType());
		}
		// WriteByte writes the byte as a varint, so values up to 127 take one byte on the wire and
		// values from 128 to 255 take two.
		byte unitSlot = value.unitSlot;
		if(unitSlot != (byte)(0)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteByte(unitSlot, writer);
		}
		byte unitType = value.unitType;
		if(unitType != (byte)(0)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteByte(unitType, writer);
		}
		byte damageLevel = value.damageLevel;
		if(damageLevel != (byte)(0)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteByte(damageLevel, writer);
		}
		byte healthLevel = value.healthLevel;
		if(healthLevel != (byte)(0)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteByte(healthLevel, writer);
		}
		byte sizeLevel = value.sizeLevel;
		if(sizeLevel != (byte)(0)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteByte(sizeLevel, writer);
		}
		// Both ids go through WriteInt64. An id of 0 is not sent, so the reader leaves that member
		// as it found it.
		long senderUserId = value.senderUserId;
		if(senderUserId != (long)(0L)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt64(senderUserId, writer);
		}
		long receiverUserId = value.receiverUserId;
		if(receiverUserId != (long)(0L)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt64(receiverUserId, writer);
		}
	}
	
	/// <summary>
	/// ReadByte and ReadInt64 read the fields at the same widths the writer used.
	/// </summary>
	private static DonateTroopsAction Read(DonateTroopsAction value, ProtoReader reader) {
		int fieldNumber;
		while((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch(fieldNumber) {
			case 1:
				if(value == null) {
					value = new DonateTroopsAction();
					ProtoReader.NoteObject(value, reader);
				}
				value.unitSlot = reader.ReadByte();
				break;
			case 2:
				if(value == null) {
					value = new DonateTroopsAction();
					ProtoReader.NoteObject(value, reader);
				}
				value.unitType = reader.ReadByte();
				break;
			case 3:
				if(value == null) {
					value = new DonateTroopsAction();
					ProtoReader.NoteObject(value, reader);
				}
				value.damageLevel = reader.ReadByte();
				break;
			case 4:
				if(value == null) {
					value = new DonateTroopsAction();
					ProtoReader.NoteObject(value, reader);
				}
				value.healthLevel = reader.ReadByte();
				break;
			case 5:
				if(value == null) {
					value = new DonateTroopsAction();
					ProtoReader.NoteObject(value, reader);
				}
				value.sizeLevel = reader.ReadByte();
				break;
			case 6:
				if(value == null) {
					value = new DonateTroopsAction();
					ProtoReader.NoteObject(value, reader);
				}
				// senderUserId and receiverUserId are read as 64-bit varints, matching WriteInt64.
				value.senderUserId = reader.ReadInt64();
				break;
			case 7:
				if(value == null) {
					value = new DonateTroopsAction();
					ProtoReader.NoteObject(value, reader);
				}
				value.receiverUserId = reader.ReadInt64();
				break;
			default:
				if(value == null) {
					value = new DonateTroopsAction();
					ProtoReader.NoteObject(value, reader);
				}
				reader.SkipField();
				break;
			}
		}
		if(value == null) {
			value = new DonateTroopsAction();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}
	
	/// <summary>
	/// ids go out as repeated field 1 with one header per element, so n ids cost n headers.
	/// </summary>
	private static void Write(DonateTroopsIdsMessage value, ProtoWriter writer) {
		if((object)((DonateTroopsIdsMessage)value).GetType() != (object)typeof(global::DonateTroopsIdsMessage)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::DonateTroopsIdsMessage), ((DonateTroopsIdsMessage)value).GetType());
		}
		int[] ids = value.ids;
		if(ids != null) {
			for(int idIndex = 0; idIndex < ids.Length; idIndex++){
				int id = ids[idIndex];
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(id, writer);
			}
		}
	}
	
	/// <summary>
	/// Reads ids in packed or repeated form and appends them to any ids already on the target, the
	/// same way DailyMissionsMessage reads its array fields.
	/// </summary>
	private static DonateTroopsIdsMessage Read(DonateTroopsIdsMessage value, ProtoReader reader) {
		int fieldNumber;
		while((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch(fieldNumber) {
			case 1:
				if(value == null) {
					value = new DonateTroopsIdsMessage();
					ProtoReader.NoteObject(value, reader);
				}
				DonateTroopsIdsMessage idsTarget = value;
				int[] oldIds = idsTarget.ids;
				List<int> newIds = new List<int>();
				int idsNumber;
				if(reader.WireType == global::ProtoBuf.WireType.String) {
					global::ProtoBuf.SubItemToken idsToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
					while(global::ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader)) {
						newIds.Add(reader.ReadInt32());
					}
					global::ProtoBuf.ProtoReader.EndSubItem(idsToken, reader);
				} else {
					idsNumber = reader.FieldNumber;
					do {
						newIds.Add(reader.ReadInt32());
					} while(reader.TryReadFieldHeader(idsNumber));
				}
				int[] oldIdsCopy = oldIds;
				int oldIdsLength;
				if(oldIds == null) {
					oldIdsLength = 0;
				} else {
					oldIdsLength = oldIdsCopy.Length;
				}
				idsNumber = oldIdsLength;
				// For example, with no prior ids and a packed block of 4 values, oldIdsLength is
				// 0, the copy of oldIds is skipped, and the 4 values land at positions 0 to 3.
				int[] mergedIds = new int[idsNumber + newIds.Count];
				if(idsNumber != 0) {
					oldIds.CopyTo(mergedIds, 0);
				}
				newIds.CopyTo(mergedIds, idsNumber);
				int[] resultIds = mergedIds;
				if(mergedIds != null) {
					idsTarget.ids = resultIds;
				}
				break;
			default:
				if(value == null) {
					value = new DonateTroopsIdsMessage();
					ProtoReader.NoteObject(value, reader);
				}
				reader.SkipField();
				break;
			}
		}
		if(value == null) {
			value = new DonateTroopsIdsMessage();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}
	
	/// <summary>
	/// allianceName and description are strings under 1 and 6, lockType is a byte under 2,
	/// miniumBattleRank is an int under 3, and flagFrame and flagBanner are shorts under 4 and 5. A
	/// null string is left out, and so is a zero number.
	/// </summary>
	private static void Write(EditAlliance value, ProtoWriter writer) {
		if((object)((EditAlliance)value).GetType() != (object)typeof(global::EditAlliance)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::EditAlliance), ((EditAlliance)value).GetType());
		}
		string allianceName = value.allianceName;
		if(allianceName != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(allianceName, writer);
		}
		byte lockType = value.lockType;
		if(lockType != (byte)(0)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteByte(lockType, writer);
		}
		int miniumBattleRank = value.miniumBattleRank;
		if(miniumBattleRank != (int)(0)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(miniumBattleRank, writer);
		}
		// WriteInt16 writes the short as a varint under the header given just before it.
		short flagFrame = value.flagFrame;
		if(flagFrame != (short)(0)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt16(flagFrame, writer);
		}
		short flagBanner = value.flagBanner;
		if(flagBanner != (short)(0)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt16(flagBanner, writer);
		}
		string description = value.description;
		if(description != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(description, writer);
		}
	}
	
	/// <summary>
	/// The six numbers map back to their members. Strings are taken only when non-null, and a
	/// repeated number overwrites the earlier value.
	/// </summary>
	private static EditAlliance Read(EditAlliance value, ProtoReader reader) {
		int fieldNumber;
		while((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch(fieldNumber) {
			case 1:
				if(value == null) {
					value = new EditAlliance();
					ProtoReader.NoteObject(value, reader);
				}
				EditAlliance allianceNameTarget = value;
				string allianceName = reader.ReadString();
				if(allianceName != null) {
					allianceNameTarget.allianceName = allianceName;
				}
				break;
			case 2:
				if(value == null) {
					value = new EditAlliance();
					ProtoReader.NoteObject(value, reader);
				}
				value.lockType = reader.ReadByte();
				break;
			case 3:
				if(value == null) {
					value = new EditAlliance();
					ProtoReader.NoteObject(value, reader);
				}
				value.miniumBattleRank = reader.ReadInt32();
				break;
			case 4:
				if(value == null) {
					value = new EditAlliance();
					ProtoReader.NoteObject(value, reader);
				}
				// ReadInt16 matches WriteInt16, so flagFrame and flagBanner are read back as
				// shorts.
				value.flagFrame = reader.ReadInt16();
				break;
			case 5:
				if(value == null) {
					value = new EditAlliance();
					ProtoReader.NoteObject(value, reader);
				}
				value.flagBanner = reader.ReadInt16();
				break;
			case 6:
				if(value == null) {
					value = new EditAlliance();
					ProtoReader.NoteObject(value, reader);
				}
				// description comes last on the wire from Write, but it is matched by number, so
				// its position does not matter here.
				EditAlliance descriptionTarget = value;
				string description = reader.ReadString();
				if(description != null) {
					descriptionTarget.description = description;
				}
				break;
			default:
				if(value == null) {
					value = new EditAlliance();
					ProtoReader.NoteObject(value, reader);
				}
				reader.SkipField();
				break;
			}
		}
		if(value == null) {
			value = new EditAlliance();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}
	
	/// <summary>
	/// A single string under field 1, written only when name is not null. An object with a null
	/// name encodes to nothing.
	/// </summary>
	private static void Write(EnterNameAction value, ProtoWriter writer) {
		if((object)((EnterNameAction)value).GetType() != (object)typeof(global::EnterNameAction)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::EnterNameAction), ((EnterNameAction)value).GetType());
		}
		string name = value.name;
		if(name != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(name, writer);
		}
	}
	
	/// <summary>
	/// Returns the target with name taken from field 1. When field 1 is absent, the target is
	/// untouched or a new instance is returned.
	/// </summary>
	private static EnterNameAction Read(EnterNameAction value, ProtoReader reader) {
		int fieldNumber;
		while((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch(fieldNumber) {
			case 1:
				if(value == null) {
					value = new EnterNameAction();
					ProtoReader.NoteObject(value, reader);
				}
				EnterNameAction nameTarget = value;
				string name = reader.ReadString();
				if(name != null) {
					nameTarget.name = name;
				}
				break;
			default:
				if(value == null) {
					value = new EnterNameAction();
					ProtoReader.NoteObject(value, reader);
				}
				reader.SkipField();
				break;
			}
		}
		if(value == null) {
			value = new EnterNameAction();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}
	
	/// <summary>
	/// Holds one string, facebookId, as field 1. A null facebookId leaves the message empty.
	/// </summary>
	private static void Write(FacebookIDMessage value, ProtoWriter writer) {
		if((object)((FacebookIDMessage)value).GetType() != (object)typeof(global::FacebookIDMessage)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::FacebookIDMessage), ((FacebookIDMessage)value).GetType());
		}
		string facebookId = value.facebookId;
		if(facebookId != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(facebookId, writer);
		}
	}
	
	/// <summary>
	/// Reads facebookId back from field 1 and skips every other number.
	/// </summary>
	private static FacebookIDMessage Read(FacebookIDMessage value, ProtoReader reader) {
		int fieldNumber;
		while((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch(fieldNumber) {
			case 1:
				if(value == null) {
					value = new FacebookIDMessage();
					ProtoReader.NoteObject(value, reader);
				}
				FacebookIDMessage facebookIdTarget = value;
				string facebookId = reader.ReadString();
				if(facebookId != null) {
					facebookIdTarget.facebookId = facebookId;
				}
				break;
			default:
				if(value == null) {
					value = new FacebookIDMessage();
					ProtoReader.NoteObject(value, reader);
				}
				reader.SkipField();
				break;
			}
		}
		if(value == null) {
			value = new FacebookIDMessage();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}
	
	/// <summary>
	/// buildingId is field 1 and is left out at 0. timestamp is field 2 and is written on every
	/// call.
	/// </summary>
	private static void Write(FinishUnitTrainingAction value, ProtoWriter writer) {
		if((object)((FinishUnitTrainingAction)value).GetType() != (object)typeof(global::FinishUnitTrainingAction)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::FinishUnitTrainingAction), ((FinishUnitTrainingAction)value).GetType());
		}
		int buildingId = value.buildingId;
		if(buildingId != (int)(0)) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(buildingId, writer);
		}
		global::System.DateTime timestamp = value.timestamp;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
		global::ProtoBuf.BclHelpers.WriteDateTime(timestamp, writer);
	}
	
	/// <summary>
	/// Maps field 1 to buildingId and field 2 to timestamp, skipping any other number.
	/// </summary>
	private static FinishUnitTrainingAction Read(FinishUnitTrainingAction value, ProtoReader reader) {
		int fieldNumber;
		while((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch(fieldNumber) {
			case 1:
				if(value == null) {
					value = new FinishUnitTrainingAction();
					ProtoReader.NoteObject(value, reader);
				}
				value.buildingId = reader.ReadInt32();
				break;
			case 2:
				if(value == null) {
					value = new FinishUnitTrainingAction();
					ProtoReader.NoteObject(value, reader);
				}
				value.timestamp = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
				break;
			default:
				if(value == null) {
					value = new FinishUnitTrainingAction();
					ProtoReader.NoteObject(value, reader);
				}
				reader.SkipField();
				break;
			}
		}
		if(value == null) {
			value = new FinishUnitTrainingAction();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}
	
	/// <summary>
	/// Writes twenty repeated fields in number order: fields 1 to 11 carry gameCenterIds,
	/// facebookIds and the gc arrays, and fields 12 to 20 carry the facebook arrays. Strings are
	/// written as length-delimited values, and ids, statuses, ranks, levels, frames and banners as
	/// varints.
	/// </summary>
	private static void Write(FriendsData value, ProtoWriter writer) {
		if((object)((FriendsData)value).GetType() != (object)typeof(global::FriendsData)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::FriendsData), ((FriendsData)value).GetType());
		}
		string[] gameCenterIds = value.gameCenterIds;
		if(gameCenterIds != null) {
			for(int gameCenterIdIndex = 0; gameCenterIdIndex < gameCenterIds.Length; gameCenterIdIndex++){
				string gameCenterId = gameCenterIds[gameCenterIdIndex];
				// A null element in a string array is not written, so the array read back is
				// shorter and the later entries move up. gameCenterIds {x, null, y} arrives as two
				// elements, with y at index 1 instead of 2.
				if(gameCenterId != null) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
					global::ProtoBuf.ProtoWriter.WriteString(gameCenterId, writer);
				}
			}
		}
		string[] facebookIds = value.facebookIds;
		if(facebookIds != null) {
			for(int facebookIdIndex = 0; facebookIdIndex < facebookIds.Length; facebookIdIndex++){
				string facebookId = facebookIds[facebookIdIndex];
				if(facebookId != null) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
					global::ProtoBuf.ProtoWriter.WriteString(facebookId, writer);
				}
			}
		}
		string[] gcNames = value.gcNames;
		if(gcNames != null) {
			for(int gcNameIndex = 0; gcNameIndex < gcNames.Length; gcNameIndex++){
				string gcName = gcNames[gcNameIndex];
				if(gcName != null) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
					global::ProtoBuf.ProtoWriter.WriteString(gcName, writer);
				}
			}
		}
		// Numeric arrays have no element check. Every value, 0 included, is written, so their
		// length is kept.
		long[] gcUserIds = value.gcUserIds;
		if(gcUserIds != null) {
			for(int gcUserIdIndex = 0; gcUserIdIndex < gcUserIds.Length; gcUserIdIndex++){
				long gcUserId = gcUserIds[gcUserIdIndex];
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(gcUserId, writer);
			}
		}
		// Field 5 drops null alliance names the same way field 1 drops null ids.
		string[] gcAllianceNames = value.gcAllianceNames;
		if(gcAllianceNames != null) {
			for(int gcAllianceNameIndex = 0; gcAllianceNameIndex < gcAllianceNames.Length; gcAllianceNameIndex++){
				string gcAllianceName = gcAllianceNames[gcAllianceNameIndex];
				if(gcAllianceName != null) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
					global::ProtoBuf.ProtoWriter.WriteString(gcAllianceName, writer);
				}
			}
		}
		long[] gcAllianceIds = value.gcAllianceIds;
		if(gcAllianceIds != null) {
			for(int gcAllianceIdIndex = 0; gcAllianceIdIndex < gcAllianceIds.Length; gcAllianceIdIndex++){
				long gcAllianceId = gcAllianceIds[gcAllianceIdIndex];
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(gcAllianceId, writer);
			}
		}
		// The status values under field 7 are written as they are, each with its own header.
		int[] gcAllianceStatuses = value.gcAllianceStatuses;
		if(gcAllianceStatuses != null) {
			for(int gcAllianceStatusIndex = 0; gcAllianceStatusIndex < gcAllianceStatuses.Length; gcAllianceStatusIndex++){
				int gcAllianceStatus = gcAllianceStatuses[gcAllianceStatusIndex];
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(gcAllianceStatus, writer);
			}
		}
		int[] gcBattleRanks = value.gcBattleRanks;
		if(gcBattleRanks != null) {
			for(int gcBattleRankIndex = 0; gcBattleRankIndex < gcBattleRanks.Length; gcBattleRankIndex++){
				int gcBattleRank = gcBattleRanks[gcBattleRankIndex];
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(gcBattleRank, writer);
			}
		}
		int[] gcLevels = value.gcLevels;
		if(gcLevels != null) {
			for(int gcLevelIndex = 0; gcLevelIndex < gcLevels.Length; gcLevelIndex++){
				int gcLevel = gcLevels[gcLevelIndex];
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(gcLevel, writer);
			}
		}
		int[] gcAllianceFrames = value.gcAllianceFrames;
		if(gcAllianceFrames != null) {
			for(int gcAllianceFrameIndex = 0; gcAllianceFrameIndex < gcAllianceFrames.Length; gcAllianceFrameIndex++){
				int gcAllianceFrame = gcAllianceFrames[gcAllianceFrameIndex];
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(gcAllianceFrame, writer);
			}
		}
		int[] gcAllianceBanners = value.gcAllianceBanners;
		if(gcAllianceBanners != null) {
			for(int gcAllianceBannerIndex = 0; gcAllianceBannerIndex < gcAllianceBanners.Length; gcAllianceBannerIndex++){
				int gcAllianceBanner = gcAllianceBanners[gcAllianceBannerIndex];
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(gcAllianceBanner, writer);
			}
		}
		// Field 12 starts the facebook arrays. facebookNames drops null entries like the other
		// string arrays.
		string[] facebookNames = value.facebookNames;
		if(facebookNames != null) {
			for(int facebookNameIndex = 0; facebookNameIndex < facebookNames.Length; facebookNameIndex++){
				string facebookName = facebookNames[facebookNameIndex];
				if(facebookName != null) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, writer);
					global::ProtoBuf.ProtoWriter.WriteString(facebookName, writer);
				}
			}
		}
		long[] facebookUserIds = value.facebookUserIds;
		if(facebookUserIds != null) {
			for(int facebookUserIdIndex = 0; facebookUserIdIndex < facebookUserIds.Length; facebookUserIdIndex++){
				long facebookUserId = facebookUserIds[facebookUserIdIndex];
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(facebookUserId, writer);
			}
		}
		// Field 14 follows the same null-element rule, so its length can differ from the numeric
		// arrays' lengths.
		string[] facebookAllianceNames = value.facebookAllianceNames;
		if(facebookAllianceNames != null) {
			for(int facebookAllianceNameIndex = 0; facebookAllianceNameIndex < facebookAllianceNames.Length; facebookAllianceNameIndex++){
				string facebookAllianceName = facebookAllianceNames[facebookAllianceNameIndex];
				if(facebookAllianceName != null) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, writer);
					global::ProtoBuf.ProtoWriter.WriteString(facebookAllianceName, writer);
				}
			}
		}
		long[] facebookAllianceIds = value.facebookAllianceIds;
		if(facebookAllianceIds != null) {
			for(int facebookAllianceIdIndex = 0; facebookAllianceIdIndex < facebookAllianceIds.Length; facebookAllianceIdIndex++){
				long facebookAllianceId = facebookAllianceIds[facebookAllianceIdIndex];
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(facebookAllianceId, writer);
			}
		}
		int[] facebookAllianceStatuses = value.facebookAllianceStatuses;
		if(facebookAllianceStatuses != null) {
			for(int facebookAllianceStatusIndex = 0; facebookAllianceStatusIndex < facebookAllianceStatuses.Length; facebookAllianceStatusIndex++){
				int facebookAllianceStatus = facebookAllianceStatuses[facebookAllianceStatusIndex];
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(facebookAllianceStatus, writer);
			}
		}
		int[] facebookBattleRanks = value.facebookBattleRanks;
		if(facebookBattleRanks != null) {
			for(int facebookBattleRankIndex = 0; facebookBattleRankIndex < facebookBattleRanks.Length; facebookBattleRankIndex++){
				int facebookBattleRank = facebookBattleRanks[facebookBattleRankIndex];
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(facebookBattleRank, writer);
			}
		}
		int[] facebookLevels = value.facebookLevels;
		if(facebookLevels != null) {
			for(int facebookLevelIndex = 0; facebookLevelIndex < facebookLevels.Length; facebookLevelIndex++){
				int facebookLevel = facebookLevels[facebookLevelIndex];
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(facebookLevel, writer);
			}
		}
		int[] facebookAllianceFrames = value.facebookAllianceFrames;
		if(facebookAllianceFrames != null) {
			for(int facebookAllianceFrameIndex = 0; facebookAllianceFrameIndex < facebookAllianceFrames.Length; facebookAllianceFrameIndex++){
				int facebookAllianceFrame = facebookAllianceFrames[facebookAllianceFrameIndex];
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(facebookAllianceFrame, writer);
			}
		}
		// Field 20 is the last one written. A null or empty array adds nothing to the message.
		int[] facebookAllianceBanners = value.facebookAllianceBanners;
		if(facebookAllianceBanners != null) {
			for(int facebookAllianceBannerIndex = 0; facebookAllianceBannerIndex < facebookAllianceBanners.Length; facebookAllianceBannerIndex++){
				int facebookAllianceBanner = facebookAllianceBanners[facebookAllianceBannerIndex];
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(facebookAllianceBanner, writer);
			}
		}
	}
}
