/*
 * Converts several message types to and from the protocol buffer wire format through
 * protobuf-net's low-level ProtoReader and ProtoWriter, as static Read and Write methods on a
 * custom TypeModel. Each Read loops over field headers until the reader reports the end, creates
 * the target object on first need and registers it with NoteObject, and appends repeated values to
 * any arrays the object already holds. Unknown field numbers are skipped. Each Write first rejects
 * subtypes, then emits fields in ascending number order: repeated fields one header per element,
 * optional scalars only when non-default, and timestamps unconditionally.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class MyProtoBuffer : ProtoBuf.Meta.TypeModel {

    /// <summary>
    /// Rebuilds an AllianceUsersNew from the reader, or merges into the one passed in, for fields 1
    /// to 8. Each of these is a repeated field: string names, long ids, and int or bool arrays.
    /// Every case reads one run of values, builds a new array holding the old elements followed by
    /// the new ones, and stores it back on the object. Other field numbers are skipped. An empty
    /// input still returns a fresh instance, so the result is not null.
    /// </summary>
    private static AllianceUsersNew Read(AllianceUsersNew obj, ProtoReader reader) {
        int field;
        // ReadFieldHeader returns the next field number, or 0 once the message or enclosing
        // sub-item is exhausted, which ends the loop.
        while ((field = reader.ReadFieldHeader()) > 0) {
            switch (field) {
                case 1:
                    // The instance is created only when the first field arrives, so a
                    // caller-supplied object is filled in place. NoteObject registers the new
                    // object with the reader, as protobuf-net expects for each object it
                    // constructs during a read.
                    if (obj == null) {
                        AllianceUsersNew created = new AllianceUsersNew();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    AllianceUsersNew target = (AllianceUsersNew)obj;
                    // The existing array is kept so repeated occurrences of field 1 accumulate
                    // rather than replace. A message split into two chunks that each carry names
                    // ends with all of them in order.
                    string[] oldNames = target.names;
                    List<string> nameValues = new List<string>();
                    // The current field number is captured so that the loop below only consumes
                    // headers for this same field.
                    int fieldNumber = reader.FieldNumber;
                    // A do-while is needed because the header for the first value has already been
                    // consumed by the outer loop. TryReadFieldHeader advances only when the next
                    // header has the same number and otherwise leaves it for ReadFieldHeader.
                    // Strings are length-delimited and cannot be packed, so only this unpacked
                    // form is read here.
                    do {
                        nameValues.Add(reader.ReadString());
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    // A null array counts as empty. Example: two old names plus three read here
                    // give a merged array of length 5, with the old names at indexes 0 to 1 and
                    // the new ones at 2 to 4.
                    int oldNameCount = (oldNames == null) ? 0 : oldNames.Length;
                    // fieldNumber is reused from here on as the copy offset for the new values, no
                    // longer as a field number.
                    fieldNumber = oldNameCount;
                    string[] mergedNames = new string[oldNameCount + nameValues.Count];
                    bool hasOldNames = fieldNumber != 0;
                    if (hasOldNames) {
                        oldNames.CopyTo(mergedNames, 0);
                    }
                    // List.CopyTo places the newly read names right after the old ones. When there
                    // were none, the offset is 0 and the list fills the whole array.
                    nameValues.CopyTo(mergedNames, fieldNumber);
                    string[] newNames = mergedNames;
                    // mergedNames comes from a new array expression, so this test passes and the
                    // field is replaced by the merged array.
                    bool namesSet = mergedNames != null;
                    if (namesSet) {
                        target.names = newNames;
                    }
                    continue;
                // Field 2 holds longs, which a writer may send either as separate varint entries
                // or as one packed length-delimited block. Both forms are accepted below.
                case 2:
                    if (obj == null) {
                        AllianceUsersNew created = new AllianceUsersNew();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    target = (AllianceUsersNew)obj;
                    long[] oldIds = target.ids;
                    List<long> idValues = new List<long>();
                    // A length-delimited wire type here means the packed form. Any other wire type
                    // means one varint per header, read with the same do-while pattern used for
                    // names.
                    bool idsUnpacked = reader.WireType != WireType.String;
                    if (idsUnpacked) {
                        fieldNumber = (int)reader.FieldNumber;
                        do {
                            idValues.Add(reader.ReadInt64());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    else {
                        // StartSubItem reads the length prefix and limits the reader to that
                        // block. EndSubItem must run with the same token afterwards to restore the
                        // outer limit, or the following fields would be misread.
                        SubItemToken idsToken = ProtoReader.StartSubItem(reader);
                        // HasSubValue stays true while bytes remain inside the packed block.
                        // Example: a block of length 3 carrying the varints for 5 and 300 yields
                        // two longs, 5 and 300.
                        while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                            idValues.Add(reader.ReadInt64());
                        }
                        ProtoReader.EndSubItem(idsToken, reader);
                    }
                    long[] existingIds = oldIds;
                    int oldIdCount = (existingIds == null) ? 0 : existingIds.Length;
                    fieldNumber = oldIdCount;
                    // The merge mirrors field 1. For example, three existing ids plus two from
                    // this block produce five ids, with the new ones at indexes 3 and 4.
                    long[] mergedIds = new long[oldIdCount + idValues.Count];
                    bool hasOldIds = fieldNumber != 0;
                    if (hasOldIds) {
                        oldIds.CopyTo(mergedIds, 0);
                    }
                    idValues.CopyTo(mergedIds, fieldNumber);
                    long[] newIds = mergedIds;
                    bool idsSet = mergedIds != null;
                    if (idsSet) {
                        target.ids = newIds;
                    }
                    continue;
                // Field 3 uses the same packed-or-unpacked read and append merge as field 2, but
                // with 32-bit integers collected into intValues.
                case 3:
                    if (obj == null) {
                        AllianceUsersNew created = new AllianceUsersNew();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    target = (AllianceUsersNew)obj;
                    int[] oldStatuses = target.statuses;
                    List<int> intValues = new List<int>();
                    // This test is checked separately for each occurrence, so a stream may mix
                    // packed and unpacked chunks of the same field and the values are still
                    // appended in stream order.
                    bool statusesUnpacked = reader.WireType != WireType.String;
                    if (statusesUnpacked) {
                        fieldNumber = (int)reader.FieldNumber;
                        do {
                            intValues.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    else {
                        // The token returned here is paired with the EndSubItem call below.
                        // Nesting is tracked by the reader, so the pair must not be split or
                        // reordered.
                        SubItemToken statusesToken = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                            intValues.Add(reader.ReadInt32());
                        }
                        ProtoReader.EndSubItem(statusesToken, reader);
                    }
                    int[] existingStatuses = oldStatuses;
                    // A null statuses array is treated as length 0, so the first chunk produces an
                    // array holding only the values just read.
                    int oldStatusCount = (existingStatuses == null) ? 0 : existingStatuses.Length;
                    fieldNumber = oldStatusCount;
                    int[] mergedStatuses = new int[oldStatusCount + intValues.Count];
                    bool hasOldStatuses = fieldNumber != 0;
                    if (hasOldStatuses) {
                        oldStatuses.CopyTo(mergedStatuses, 0);
                    }
                    intValues.CopyTo(mergedStatuses, fieldNumber);
                    int[] newStatuses = mergedStatuses;
                    bool statusesSet = mergedStatuses != null;
                    if (statusesSet) {
                        target.statuses = newStatuses;
                    }
                    continue;
                // Field 4 repeats the int pattern. The same intValues variable is reassigned to a
                // fresh list, so values from field 3 cannot leak into this array.
                case 4:
                    if (obj == null) {
                        AllianceUsersNew created = new AllianceUsersNew();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    target = (AllianceUsersNew)obj;
                    int[] oldBattleRanks = target.battleRanks;
                    // A new list is required for each occurrence. Reusing the previous one would
                    // append old values a second time.
                    intValues = new List<int>();
                    bool battleRanksUnpacked = reader.WireType != WireType.String;
                    if (battleRanksUnpacked) {
                        fieldNumber = (int)reader.FieldNumber;
                        do {
                            intValues.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    else {
                        SubItemToken battleRanksToken = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                            intValues.Add(reader.ReadInt32());
                        }
                        ProtoReader.EndSubItem(battleRanksToken, reader);
                    }
                    int[] existingBattleRanks = oldBattleRanks;
                    int oldBattleRankCount = (existingBattleRanks == null) ? 0 : existingBattleRanks.Length;
                    fieldNumber = oldBattleRankCount;
                    // Example: if battleRanks already holds [1, 2] and this chunk reads [3], the
                    // result is [1, 2, 3].
                    int[] mergedBattleRanks = new int[oldBattleRankCount + intValues.Count];
                    bool hasOldBattleRanks = fieldNumber != 0;
                    if (hasOldBattleRanks) {
                        oldBattleRanks.CopyTo(mergedBattleRanks, 0);
                    }
                    intValues.CopyTo(mergedBattleRanks, fieldNumber);
                    int[] newBattleRanks = mergedBattleRanks;
                    bool battleRanksSet = mergedBattleRanks != null;
                    if (battleRanksSet) {
                        target.battleRanks = newBattleRanks;
                    }
                    continue;
                // Field 5 repeats the int pattern for levels, appending each chunk to whatever
                // array the object already holds.
                case 5:
                    if (obj == null) {
                        AllianceUsersNew created = new AllianceUsersNew();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    target = (AllianceUsersNew)obj;
                    int[] oldLevels = target.levels;
                    intValues = new List<int>();
                    bool levelsUnpacked = reader.WireType != WireType.String;
                    if (levelsUnpacked) {
                        fieldNumber = (int)reader.FieldNumber;
                        do {
                            intValues.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    else {
                        SubItemToken levelsToken = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                            intValues.Add(reader.ReadInt32());
                        }
                        ProtoReader.EndSubItem(levelsToken, reader);
                    }
                    int[] existingLevels = oldLevels;
                    // A missing levels array merges as empty, so the first chunk defines its
                    // contents.
                    int oldLevelCount = (existingLevels == null) ? 0 : existingLevels.Length;
                    fieldNumber = oldLevelCount;
                    int[] mergedLevels = new int[oldLevelCount + intValues.Count];
                    bool hasOldLevels = fieldNumber != 0;
                    if (hasOldLevels) {
                        oldLevels.CopyTo(mergedLevels, 0);
                    }
                    intValues.CopyTo(mergedLevels, fieldNumber);
                    int[] newLevels = mergedLevels;
                    bool levelsSet = mergedLevels != null;
                    if (levelsSet) {
                        target.levels = newLevels;
                    }
                    continue;
                // Field 6 holds booleans, which travel as varints of 0 or 1. They can be packed in
                // the same way as the integer fields.
                case 6:
                    if (obj == null) {
                        AllianceUsersNew created = new AllianceUsersNew();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    target = (AllianceUsersNew)obj;
                    bool[] oldWarMasters = target.warMasters;
                    List<bool> boolValues = new List<bool>();
                    bool warMastersUnpacked = reader.WireType != WireType.String;
                    if (warMastersUnpacked) {
                        fieldNumber = (int)reader.FieldNumber;
                        do {
                            boolValues.Add(reader.ReadBoolean());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    else {
                        SubItemToken warMastersToken = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                            // ReadBoolean reads one varint per value. Inside a packed block each
                            // value is a single byte for the usual 0 and 1.
                            boolValues.Add(reader.ReadBoolean());
                        }
                        ProtoReader.EndSubItem(warMastersToken, reader);
                    }
                    bool[] existingWarMasters = oldWarMasters;
                    int oldWarMasterCount = (existingWarMasters == null) ? 0 : existingWarMasters.Length;
                    fieldNumber = oldWarMasterCount;
                    // The merge follows the other fields. Two old flags and one new flag give a
                    // three-element array with the new flag last.
                    bool[] mergedWarMasters = new bool[oldWarMasterCount + boolValues.Count];
                    bool hasOldWarMasters = fieldNumber != 0;
                    if (hasOldWarMasters) {
                        oldWarMasters.CopyTo(mergedWarMasters, 0);
                    }
                    boolValues.CopyTo(mergedWarMasters, fieldNumber);
                    bool[] newWarMasters = mergedWarMasters;
                    bool warMastersSet = mergedWarMasters != null;
                    if (warMastersSet) {
                        target.warMasters = newWarMasters;
                    }
                    continue;
                // Field 7 repeats the int pattern for unitsDonated.
                case 7:
                    if (obj == null) {
                        AllianceUsersNew created = new AllianceUsersNew();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    target = (AllianceUsersNew)obj;
                    int[] oldUnitsDonated = target.unitsDonated;
                    intValues = new List<int>();
                    bool unitsDonatedUnpacked = reader.WireType != WireType.String;
                    if (unitsDonatedUnpacked) {
                        fieldNumber = (int)reader.FieldNumber;
                        do {
                            intValues.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    else {
                        SubItemToken unitsDonatedToken = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                            intValues.Add(reader.ReadInt32());
                        }
                        ProtoReader.EndSubItem(unitsDonatedToken, reader);
                    }
                    int[] existingUnitsDonated = oldUnitsDonated;
                    int oldUnitsDonatedCount = (existingUnitsDonated == null) ? 0 : existingUnitsDonated.Length;
                    fieldNumber = oldUnitsDonatedCount;

                    // The array is sized exactly to the old count plus the new count, so there are
                    // no unused slots after the copy.
                    int[] mergedUnitsDonated = new int[oldUnitsDonatedCount + intValues.Count];
                    bool hasOldUnitsDonated = fieldNumber != 0;
                    if (hasOldUnitsDonated) {
                        oldUnitsDonated.CopyTo(mergedUnitsDonated, 0);
                    }
                    intValues.CopyTo(mergedUnitsDonated, fieldNumber);
                    int[] newUnitsDonated = mergedUnitsDonated;
                    bool unitsDonatedSet = mergedUnitsDonated != null;
                    if (unitsDonatedSet) {
                        target.unitsDonated = newUnitsDonated;
                    }
                    continue;
                // Field 8 repeats the int pattern for unitsReceived. It is the last field number
                // this type handles.
                case 8:
                    if (obj == null) {
                        AllianceUsersNew created = new AllianceUsersNew();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    target = (AllianceUsersNew)obj;
                    int[] oldUnitsReceived = target.unitsReceived;
                    intValues = new List<int>();
                    bool unitsReceivedUnpacked = reader.WireType != WireType.String;
                    if (unitsReceivedUnpacked) {
                        fieldNumber = (int)reader.FieldNumber;
                        do {
                            intValues.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    else {
                        SubItemToken unitsReceivedToken = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                            intValues.Add(reader.ReadInt32());
                        }
                        ProtoReader.EndSubItem(unitsReceivedToken, reader);
                    }
                    int[] existingUnitsReceived = oldUnitsReceived;
                    int oldUnitsReceivedCount = (existingUnitsReceived == null) ? 0 : existingUnitsReceived.Length;
                    fieldNumber = oldUnitsReceivedCount;
                    // Example: a null existing array and a packed block of four values give a
                    // four-element array filled entirely from intValues.
                    int[] mergedUnitsReceived = new int[oldUnitsReceivedCount + intValues.Count];
                    bool hasOldUnitsReceived = fieldNumber != 0;
                    if (hasOldUnitsReceived) {
                        oldUnitsReceived.CopyTo(mergedUnitsReceived, 0);
                    }
                    intValues.CopyTo(mergedUnitsReceived, fieldNumber);
                    int[] newUnitsReceived = mergedUnitsReceived;
                    bool unitsReceivedSet = mergedUnitsReceived != null;
                    if (unitsReceivedSet) {
                        target.unitsReceived = newUnitsReceived;
                    }
                    continue;
            }
            // Reached only for field numbers without a case above, because every handled case ends
            // in continue. The object is still created so that a message holding only unknown
            // fields yields an instance.
            if (obj == null) {
                AllianceUsersNew created = new AllianceUsersNew();
                ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            // SkipField discards the value according to its wire type, which keeps the reader
            // aligned for the next header.
            reader.SkipField();
        }
        // An input with no fields at all never enters the loop body, so the object is created here
        // instead. This is why the method does not return null for a missing object.
        bool isMissing = obj == null;
        if (isMissing) {
            AllianceUsersNew created = new AllianceUsersNew();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj as AllianceUsersNew;
    }

    /// <summary>
    /// Emits an AllianceUsersUpdate7 as fields 1 to 9. Every array element is written with its own
    /// header, in the unpacked form, and null arrays are omitted entirely. The matching Read
    /// accepts this form, and for numeric fields also the packed form.
    /// </summary>
    private static void Write(AllianceUsersUpdate7 obj, ProtoWriter writer) {
        // Only the exact type is accepted. A derived instance makes ThrowUnexpectedSubtype throw
        // before any bytes are written.
        bool wrongType = obj.GetType() != typeof(AllianceUsersUpdate7);
        if (wrongType) {
            TypeModel.ThrowUnexpectedSubtype(typeof(AllianceUsersUpdate7), obj.GetType());
        }
        string[] names = obj.names;// ID = 1
        bool noNames = names == null;
        if (!noNames) {
            foreach (string text in names) {
                // Null strings are dropped rather than encoded, so [a, null, b] is written as two
                // entries and reads back as [a, b].
                bool isNullText = text == null;
                if (!isNullText) {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    ProtoWriter.WriteString(text, writer);
                }
            }
        }
        long[] ids = obj.ids;// ID = 2
        bool noIds = ids == null;
        if (!noIds) {
            foreach (long id in ids) {
                // Each id is written even when it is 0, because repeated elements carry no
                // default-value check, so an array length survives a round trip.
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt64((long)id, writer);
            }
        }
        int[] statuses = obj.statuses;// ID = 3
        bool noStatuses = statuses == null;
        if (!noStatuses) {
            foreach (int status in statuses) {
                // Statuses are written as plain int32 varints, one header per element. Negative
                // values take the full-length varint encoding that int32 uses on the wire.
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32((int)status, writer);
            }
        }
        int[] battleRanks = obj.battleRanks;// ID = 4
        bool noBattleRanks = battleRanks == null;
        if (!noBattleRanks) {
            foreach (int battleRank in battleRanks) {
                // Battle ranks follow the same per-element form as statuses, in array order.
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt32((int)battleRank, writer);
            }
        }
        int[] levels = obj.levels;// ID = 5
        bool noLevels = levels == null;
        if (!noLevels) {
            foreach (int level in levels) {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                // Levels are written in array order, which Read preserves by appending in stream
                // order.
                ProtoWriter.WriteInt32(level, writer);
            }
        }
        bool[] warMasters = obj.warMasters;// ID = 6
        bool noWarMasters = warMasters == null;
        if (!noWarMasters) {
            foreach (bool warMaster in warMasters) {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                // Each flag goes out as a varint of 0 or 1 under field 6.
                ProtoWriter.WriteBoolean(warMaster, writer);
            }
        }
        int[] unitsDonated = obj.unitsDonated;// ID = 7
        bool noUnitsDonated = unitsDonated == null;
        if (!noUnitsDonated) {
            foreach (int donated in unitsDonated) {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                // Donated counts use field 7, one varint per element.
                ProtoWriter.WriteInt32((int)donated, writer);
            }
        }
        int[] unitsReceived = obj.unitsReceived;// ID = 8
        bool noUnitsReceived = unitsReceived == null;
        if (!noUnitsReceived) {
            foreach (int received in unitsReceived) {
                ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
                // Received counts use field 8, one varint per element.
                ProtoWriter.WriteInt32((int)received, writer);
            }
        }
        DateTime[] lastActivityTimes = obj.lastActivityTimes;// ID = 9
        bool noLastActivityTimes = lastActivityTimes == null;
        if (!noLastActivityTimes) {
            foreach (DateTime dateTime in lastActivityTimes) {
                // A DateTime is encoded by BclHelpers as a nested length-delimited message, which
                // is why the header uses WireType.String rather than Variant.
                ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
                // WriteDateTime writes the nested message for this value. The Read below decodes
                // it with BclHelpers.ReadDateTime.
                BclHelpers.WriteDateTime(dateTime, writer);
            }
        }
    }

    /// <summary>
    /// Reads or merges an AllianceUsersUpdate7 using the same scheme as the AllianceUsersNew reader
    /// for fields 1 to 8. Field 9 adds an array of DateTime values. Values from each occurrence are
    /// appended after the existing elements, and unknown fields are skipped.
    /// </summary>
    private static AllianceUsersUpdate7 Read(AllianceUsersUpdate7 obj, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            switch (field) {
                case 1:
                    if (obj == null) {
                        AllianceUsersUpdate7 created = new AllianceUsersUpdate7();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    AllianceUsersUpdate7 target = (AllianceUsersUpdate7)obj;
                    string[] oldNames = target.names;
                    List<string> nameValues = new List<string>();
                    // Names are read in the unpacked form only, consuming consecutive headers that
                    // share this field number.
                    int fieldNumber = reader.FieldNumber;
                    do {
                        nameValues.Add(reader.ReadString());
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    int oldNameCount = (oldNames == null) ? 0 : oldNames.Length;
                    fieldNumber = oldNameCount;
                    // Example: with no existing names and three entries read, the new array has
                    // length 3 and replaces the null field.
                    string[] mergedNames = new string[oldNameCount + nameValues.Count];
                    bool hasOldNames = fieldNumber != 0;
                    if (hasOldNames) {
                        oldNames.CopyTo(mergedNames, 0);
                    }
                    nameValues.CopyTo(mergedNames, fieldNumber);
                    string[] newNames = mergedNames;
                    bool namesSet = mergedNames != null;
                    if (namesSet) {
                        target.names = newNames;
                    }
                    continue;
                case 2:
                    if (obj == null) {
                        AllianceUsersUpdate7 created = new AllianceUsersUpdate7();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    target = (AllianceUsersUpdate7)obj;
                    long[] oldIds = target.ids;
                    List<long> idValues = new List<long>();
                    bool idsUnpacked = reader.WireType != WireType.String;// ID = 2
                    if (idsUnpacked) {
                        fieldNumber = reader.FieldNumber;
                        do {
                            idValues.Add(reader.ReadInt64());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    else {
                        // The packed block is bounded by its length prefix. EndSubItem restores
                        // the outer limit so that the next field header is read from the correct
                        // position.
                        SubItemToken idsToken = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                            idValues.Add(reader.ReadInt64());
                        }
                        ProtoReader.EndSubItem(idsToken, reader);
                    }
                    long[] existingIds = oldIds;
                    int oldIdCount = (existingIds == null) ? 0 : existingIds.Length;
                    fieldNumber = oldIdCount;
                    // The merged array holds the old ids followed by the ones just read. For
                    // instance, one old id and two new ones give a three-element array.
                    long[] mergedIds = new long[oldIdCount + idValues.Count];
                    bool hasOldIds = fieldNumber != 0;
                    if (hasOldIds) {
                        oldIds.CopyTo(mergedIds, 0);
                    }
                    idValues.CopyTo(mergedIds, fieldNumber);
                    long[] newIds = mergedIds;
                    bool idsSet = mergedIds != null;
                    if (idsSet) {
                        target.ids = newIds;
                    }
                    continue;
                case 3:
                    if (obj == null) {
                        AllianceUsersUpdate7 created = new AllianceUsersUpdate7();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    target = (AllianceUsersUpdate7)obj;
                    int[] oldStatuses = target.statuses;
                    List<int> intValues = new List<int>();
                    bool statusesUnpacked = reader.WireType != WireType.String;// ID = 3
                    if (statusesUnpacked) {
                        fieldNumber = (int)reader.FieldNumber;
                        do {
                            intValues.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    else {
                        // Statuses use the same packed path. EndSubItem has to be reached after
                        // the block even when it held no values.
                        SubItemToken statusesToken = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                            intValues.Add(reader.ReadInt32());
                        }
                        ProtoReader.EndSubItem(statusesToken, reader);
                    }
                    int[] existingStatuses = oldStatuses;
                    int oldStatusCount = (existingStatuses == null) ? 0 : existingStatuses.Length;
                    fieldNumber = oldStatusCount;
                    // Old statuses come first, then this chunk's values, preserving stream order
                    // across chunks.
                    int[] mergedStatuses = new int[oldStatusCount + intValues.Count];
                    bool hasOldStatuses = fieldNumber != 0;
                    if (hasOldStatuses) {
                        oldStatuses.CopyTo(mergedStatuses, 0);
                    }
                    intValues.CopyTo(mergedStatuses, fieldNumber);
                    int[] newStatuses = mergedStatuses;
                    bool statusesSet = mergedStatuses != null;
                    if (statusesSet) {
                        target.statuses = newStatuses;
                    }
                    continue;
                case 4:
                    if (obj == null) {
                        AllianceUsersUpdate7 created = new AllianceUsersUpdate7();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    target = (AllianceUsersUpdate7)obj;
                    int[] oldBattleRanks = target.battleRanks;
                    // A new list for battle ranks keeps the values collected for field 3 out of
                    // this array.
                    intValues = new List<int>();
                    bool battleRanksUnpacked = reader.WireType != WireType.String;// ID = 4
                    if (battleRanksUnpacked) {
                        fieldNumber = (int)reader.FieldNumber;
                        do {
                            intValues.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    else {
                        SubItemToken battleRanksToken = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                            intValues.Add(reader.ReadInt32());
                        }
                        ProtoReader.EndSubItem(battleRanksToken, reader);
                    }
                    int[] existingBattleRanks = oldBattleRanks;
                    int oldBattleRankCount = (existingBattleRanks == null) ? 0 : existingBattleRanks.Length;
                    fieldNumber = oldBattleRankCount;
                    // A null battleRanks array merges as length 0.
                    int[] mergedBattleRanks = new int[oldBattleRankCount + intValues.Count];
                    bool hasOldBattleRanks = fieldNumber != 0;
                    if (hasOldBattleRanks) {
                        oldBattleRanks.CopyTo(mergedBattleRanks, 0);
                    }
                    intValues.CopyTo(mergedBattleRanks, fieldNumber);
                    int[] newBattleRanks = mergedBattleRanks;
                    bool battleRanksSet = mergedBattleRanks != null;
                    if (battleRanksSet) {
                        target.battleRanks = newBattleRanks;
                    }
                    continue;
                case 5:
                    if (obj == null) {
                        AllianceUsersUpdate7 created = new AllianceUsersUpdate7();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    target = (AllianceUsersUpdate7)obj;
                    int[] oldLevels = target.levels;
                    // Levels follow the identical int pattern, with intValues reassigned to a new
                    // list.
                    intValues = new List<int>();
                    bool levelsUnpacked = reader.WireType != WireType.String;// ID = 5
                    if (levelsUnpacked) {
                        fieldNumber = (int)reader.FieldNumber;
                        do {
                            intValues.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    else {
                        SubItemToken levelsToken = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                            intValues.Add(reader.ReadInt32());
                        }
                        ProtoReader.EndSubItem(levelsToken, reader);
                    }
                    int[] existingLevels = oldLevels;
                    int oldLevelCount = (existingLevels == null) ? 0 : existingLevels.Length;
                    fieldNumber = oldLevelCount;
                    // Example: two existing levels and a packed block of three give five levels,
                    // with the old ones first.
                    int[] mergedLevels = new int[oldLevelCount + intValues.Count];
                    bool hasOldLevels = fieldNumber != 0;
                    if (hasOldLevels) {
                        oldLevels.CopyTo(mergedLevels, 0);
                    }
                    intValues.CopyTo(mergedLevels, fieldNumber);
                    int[] newLevels = mergedLevels;
                    bool levelsSet = mergedLevels != null;
                    if (levelsSet) {
                        target.levels = newLevels;
                    }
                    continue;
                case 6:
                    if (obj == null) {
                        AllianceUsersUpdate7 created = new AllianceUsersUpdate7();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    target = (AllianceUsersUpdate7)obj;
                    bool[] oldWarMasters = target.warMasters;
                    // Booleans get their own list type. Packed and unpacked chunks can both appear
                    // and are appended in order.
                    List<bool> boolValues = new List<bool>();
                    bool warMastersUnpacked = reader.WireType != WireType.String;// ID = 6
                    if (warMastersUnpacked) {
                        fieldNumber = (int)reader.FieldNumber;
                        do {
                            boolValues.Add(reader.ReadBoolean());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    else {
                        SubItemToken warMastersToken = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                            boolValues.Add(reader.ReadBoolean());
                        }
                        ProtoReader.EndSubItem(warMastersToken, reader);
                    }
                    bool[] existingWarMasters = oldWarMasters;
                    int oldWarMasterCount = (existingWarMasters == null) ? 0 : existingWarMasters.Length;
                    fieldNumber = oldWarMasterCount;
                    // The merged bool array keeps old flags at the front.
                    bool[] mergedWarMasters = new bool[oldWarMasterCount + boolValues.Count];
                    bool hasOldWarMasters = fieldNumber != 0;
                    if (hasOldWarMasters) {
                        oldWarMasters.CopyTo(mergedWarMasters, 0);
                    }
                    boolValues.CopyTo(mergedWarMasters, fieldNumber);
                    bool[] newWarMasters = mergedWarMasters;
                    bool warMastersSet = mergedWarMasters != null;
                    if (warMastersSet) {
                        target.warMasters = newWarMasters;
                    }
                    continue;
                case 7:
                    if (obj == null) {
                        AllianceUsersUpdate7 created = new AllianceUsersUpdate7();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    target = (AllianceUsersUpdate7)obj;
                    int[] oldUnitsDonated = target.unitsDonated;
                    // Units donated repeat the int pattern under field 7.
                    intValues = new List<int>();
                    bool unitsDonatedUnpacked = reader.WireType != WireType.String;// ID = 7
                    if (unitsDonatedUnpacked) {
                        fieldNumber = (int)reader.FieldNumber;
                        do {
                            intValues.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    else {
                        SubItemToken unitsDonatedToken = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                            intValues.Add(reader.ReadInt32());
                        }
                        ProtoReader.EndSubItem(unitsDonatedToken, reader);
                    }
                    int[] existingUnitsDonated = oldUnitsDonated;
                    int oldUnitsDonatedCount = (existingUnitsDonated == null) ? 0 : existingUnitsDonated.Length;
                    fieldNumber = oldUnitsDonatedCount;

                    // The array is sized to exactly the old plus the new count.
                    int[] mergedUnitsDonated = new int[oldUnitsDonatedCount + intValues.Count];
                    bool hasOldUnitsDonated = fieldNumber != 0;
                    if (hasOldUnitsDonated) {
                        oldUnitsDonated.CopyTo(mergedUnitsDonated, 0);
                    }
                    intValues.CopyTo(mergedUnitsDonated, fieldNumber);
                    int[] newUnitsDonated = mergedUnitsDonated;
                    bool unitsDonatedSet = mergedUnitsDonated != null;
                    if (unitsDonatedSet) {
                        target.unitsDonated = newUnitsDonated;
                    }
                    continue;
                case 8:
                    if (obj == null) {
                        AllianceUsersUpdate7 created = new AllianceUsersUpdate7();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    target = (AllianceUsersUpdate7)obj;
                    int[] oldUnitsReceived = target.unitsReceived;
                    // Units received repeat the int pattern under field 8.
                    intValues = new List<int>();
                    bool unitsReceivedUnpacked = reader.WireType != WireType.String;// ID = 8
                    if (unitsReceivedUnpacked) {
                        fieldNumber = (int)reader.FieldNumber;
                        do {
                            intValues.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    else {
                        SubItemToken unitsReceivedToken = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                            intValues.Add(reader.ReadInt32());
                        }
                        ProtoReader.EndSubItem(unitsReceivedToken, reader);
                    }
                    int[] existingUnitsReceived = oldUnitsReceived;
                    int oldUnitsReceivedCount = (existingUnitsReceived == null) ? 0 : existingUnitsReceived.Length;
                    fieldNumber = oldUnitsReceivedCount;
                    // With no existing data, the merged array is just the values read in this
                    // chunk.
                    int[] mergedUnitsReceived = new int[oldUnitsReceivedCount + intValues.Count];
                    bool hasOldUnitsReceived = fieldNumber != 0;
                    if (hasOldUnitsReceived) {
                        oldUnitsReceived.CopyTo(mergedUnitsReceived, 0);
                    }
                    intValues.CopyTo(mergedUnitsReceived, fieldNumber);
                    int[] newUnitsReceived = mergedUnitsReceived;
                    bool unitsReceivedSet = mergedUnitsReceived != null;
                    if (unitsReceivedSet) {
                        target.unitsReceived = newUnitsReceived;
                    }
                    continue;
                case 9:
                    // Field 9 holds timestamps. Each timestamp is its own nested message, so there
                    // is no packed form and only the do-while over repeated headers is used.
                    if (obj == null) {
                        AllianceUsersUpdate7 created = new AllianceUsersUpdate7();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    target = (AllianceUsersUpdate7)obj;
                    // The existing timestamps are kept so that later occurrences of field 9 append
                    // to them.
                    DateTime[] dt = target.lastActivityTimes;// ID = 9
                    List<DateTime> dtList = new List<DateTime>();
                    // The field number is captured again here because fieldNumber may hold an old
                    // array length left over from an earlier case.
                    fieldNumber = reader.FieldNumber;
                    do {

                        // ReadDateTime consumes one nested DateTime message, including its length
                        // prefix, and leaves the reader at the next header.
                        dtList.Add(BclHelpers.ReadDateTime(reader));
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    DateTime[] existingTimes = dt;
                    int oldTimeCount = (existingTimes == null) ? 0 : existingTimes.Length;
                    fieldNumber = oldTimeCount;
                    // Example: one stored time plus two read here give a three-element array, with
                    // the stored time at index 0.
                    DateTime[] mergedTimes = new DateTime[oldTimeCount + dtList.Count];
                    bool hasOldTimes = fieldNumber != 0;
                    if (hasOldTimes) {
                        dt.CopyTo(mergedTimes, 0);
                    }
                    dtList.CopyTo(mergedTimes, fieldNumber);
                    DateTime[] newTimes = mergedTimes;
                    bool timesSet = mergedTimes != null;
                    if (timesSet) {
                        target.lastActivityTimes = newTimes;
                    }
                    continue;
            }
            // Reached only for unknown field numbers. The object is created first so that the
            // result is an instance even if every field was unknown.
            if (obj == null) {
                AllianceUsersUpdate7 created = new AllianceUsersUpdate7();
                ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            // The unknown value is skipped by wire type, so fields this reader does not handle do
            // not break parsing.
            reader.SkipField();
        }
        // A message with no fields skips the loop entirely, so this creates the empty instance
        // that is returned.
        bool isMissing = obj == null;
        if (isMissing) {
            AllianceUsersUpdate7 created = new AllianceUsersUpdate7();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj as AllianceUsersUpdate7;
    }

    /// <summary>
    /// Writes an AllocateUnitAction: slot and unitType as byte varints only when non-zero, adding
    /// only when true, and the timestamp always. The Read below leaves any omitted field at
    /// whatever value the instance holds.
    /// </summary>
    private static void Write(AllocateUnitAction obj, ProtoWriter writer) {
        bool wrongType = obj.GetType() != typeof(AllocateUnitAction);
        if (wrongType) {
            TypeModel.ThrowUnexpectedSubtype(typeof(AllocateUnitAction), obj.GetType());
        }
        byte slot = obj.slot;// ID = 1
        // A byte is unsigned, so greater than 0 means non-zero. Slot 0 is not written and reads
        // back as the instance's own value.
        bool hasSlot = slot > 0;
        if (hasSlot) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteByte(slot, writer);
        }

        byte unitType = obj.unitType;// ID = 2
        // unitType uses the same rule: 0 is omitted and any value from 1 to 255 is written as a
        // varint.
        bool hasUnitType = unitType > 0;
        if (hasUnitType) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteByte(unitType, writer);
        }

        // Only true is written, as the literal true. A false flag produces no bytes for field 3.
        bool adding = obj.adding == true;// ID = 3
        if (adding) {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(true, writer);
        }

        // The timestamp has no default check, so field 4 is emitted for every object, including
        // one holding DateTime's default value.
        DateTime ts = obj.timestamp;
        ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
        BclHelpers.WriteDateTime(ts, writer);
    }

    /// <summary>
    /// Reads or merges an AllocateUnitAction. Every field is a single value, so a repeated field
    /// number overwrites the earlier value and the last occurrence wins. Unknown fields are
    /// skipped, and an empty input returns a new instance.
    /// </summary>
    private static AllocateUnitAction Read(AllocateUnitAction obj, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            switch (field) {
                case 1:
                    if (obj == null) {
                        AllocateUnitAction created = new AllocateUnitAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // ReadByte reads a varint into the byte field slot.
                    obj.slot = reader.ReadByte();
                    continue;
                case 2:
                    if (obj == null) {
                        AllocateUnitAction created = new AllocateUnitAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // unitType is read in the same way as slot.
                    obj.unitType = reader.ReadByte();
                    continue;
                case 3:
                    if (obj == null) {
                        AllocateUnitAction created = new AllocateUnitAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // A varint of 0 or 1 becomes the adding flag.
                    obj.adding = reader.ReadBoolean();
                    continue;
                case 4:
                    if (obj == null) {
                        AllocateUnitAction created = new AllocateUnitAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // The timestamp is decoded from its nested length-delimited message.
                    obj.timestamp = BclHelpers.ReadDateTime(reader);
                    continue;
            }
            // Only unknown field numbers reach this point. The object is created so that the
            // method still returns an instance.
            if (obj == null) {
                AllocateUnitAction created = new AllocateUnitAction();
                ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            // The unknown value is discarded and reading continues with the next header.
            reader.SkipField();
        }
        // An input without any fields never creates the object in the loop, so it is created here.
        bool isMissing = obj == null;
        if (isMissing) {
            AllocateUnitAction created = new AllocateUnitAction();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj as AllocateUnitAction;
    }

    /// <summary>
    /// Writes an AnnouncementsMessage. Three string arrays become repeated fields 1 to 3 with null
    /// entries dropped, iconIds becomes a single bytes field 4, giftMedalsForLatest is written as
    /// field 5 only when non-zero, and the timestamp goes out unconditionally as field 6.
    /// </summary>
    private static void Write(AnnouncementsMessage obj, ProtoWriter writer) {
        bool wrongType = obj.GetType() != typeof(AnnouncementsMessage);
        if (wrongType) {
            TypeModel.ThrowUnexpectedSubtype(typeof(AnnouncementsMessage), obj.GetType());
        }
        string[] topics = obj.mainTopics;
        bool noTopics = topics == null;
        if (!noTopics) {
            // Each non-null topic gets its own field 1 header, in array order.
            foreach (string text in topics) {
                // A null topic is skipped, so the array's length is not preserved when the topics
                // contain nulls.
                bool isNullText = text == null;
                if (!isNullText) {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    ProtoWriter.WriteString(text, writer);
                }
            }
        }

        string[] contents = obj.mainContents;
        bool noContents = contents == null;
        if (!noContents) {
            // Main contents use field 2 with the same per-element form and null skipping.
            foreach (string text in contents) {
                bool isNullText = text == null;
                if (!isNullText) {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                    ProtoWriter.WriteString(text, writer);
                }
            }
        }

        string[] scontents = obj.secondaryContents;
        bool noSecondaryContents = scontents == null;
        if (!noSecondaryContents) {
            // Secondary contents use field 3 in the same way.
            foreach (string text in scontents) {
                bool isNullText = text == null;
                if (!isNullText) {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                    ProtoWriter.WriteString(text, writer);
                }
            }
        }

        // The byte array is written as one length-delimited value, not element by element. A null
        // array writes nothing, while an empty array still writes field 4 with length 0.
        byte[] iconIds = obj.iconIds;
        bool noIconIds = iconIds == null;
        if (!noIconIds) {
            ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            ProtoWriter.WriteBytes(iconIds, writer);
        }

        int giftMedals = obj.giftMedalsForLatest;
        // Zero is treated as the default and omitted. Negative values are written, taking the
        // full-length int32 varint encoding.
        bool hasGiftMedals = giftMedals != 0;
        if (hasGiftMedals) {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoWriter.WriteInt32(giftMedals, writer);
        }

        // The timestamp is always written as field 6, as a nested message through BclHelpers.
        DateTime ts = obj.timestamp;
        ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
        BclHelpers.WriteDateTime(ts, writer);
    }

}
