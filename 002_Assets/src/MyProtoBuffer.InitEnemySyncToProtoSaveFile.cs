/*
 * Hand-written protobuf-net serializers for a set of game message and save types, kept as static
 * Write/Read pairs on a TypeModel partial class. Each Write checks that the instance is exactly
 * the expected type and then emits fields in ascending field-number order. It leaves out zero
 * numbers and null references, but always writes the timestamp when the type has one. Each Read
 * loops over field headers in any order and creates the target object lazily, registering it with
 * the reader. Unknown fields are skipped, and a passed-in instance is merged into rather than
 * replaced. Repeated int fields and the byte-array field append to what the object already holds.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

public sealed partial class MyProtoBuffer : TypeModel
{
    /// <summary>
    /// Reads one InitEnemySync from the current message. If obj is non-null, incoming fields are
    /// merged into that instance; otherwise a new one is created. Its only known field is 1, the
    /// enemy init time, and every other field number is skipped.
    /// </summary>
    private static InitEnemySync Read(InitEnemySync obj, ProtoReader reader)
    {
        int field;
        // ReadFieldHeader returns 0 when the current message or stream ends, so the loop runs once
        // per field present. Fields may arrive in any order and any number of times, and a later
        // occurrence overwrites an earlier one.
        while((field = reader.ReadFieldHeader()) > 0)
        {
            switch(field)
            {
                case 1:
                    // The instance is created on the first field rather than before the loop, so a
                    // caller-supplied obj is reused and a new object is made only when none was
                    // given.
                    if ((obj == null))
                    {
                        InitEnemySync created = new InitEnemySync();
                        // NoteObject registers the fresh instance with the reader before any field
                        // is assigned, so reference-tracked data later in the stream can resolve
                        // back to this same object.
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // BclHelpers reads the DateTime as protobuf-net's own length-delimited
                    // sub-message, matching how the Write methods below emit timestamps with
                    // WireType.String.
                    obj.initEnemyTime = BclHelpers.ReadDateTime(reader);
                    break;
                // Field numbers this type doesn't know are still consumed and discarded, so
                // messages that carry extra fields still load instead of desynchronising the
                // reader.
                default:
                    if ((obj == null))
                    {
                        InitEnemySync created = new InitEnemySync();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    reader.SkipField();
                    break;
            }
        }
        // An empty message has no fields, so the loop never ran; creating the object here means
        // the method returns a non-null instance even then.
        if ((obj == null))
        {
            InitEnemySync created = new InitEnemySync();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
    
    /// <summary>
    /// Serializes a JoinAllianceAction as field 1 (allianceId, varint) and field 2 (timestamp).
    /// Only the fields are written, with no outer length, so the caller is responsible for framing
    /// the message.
    /// </summary>
    private static void Write(JoinAllianceAction obj, ProtoWriter writer)
    {
        // Only the exact type is accepted. A derived instance could carry fields this method
        // doesn't know, so it is rejected with an exception instead of being written partially.
        if ((obj.GetType() != typeof(JoinAllianceAction)))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(JoinAllianceAction), obj.GetType());
        }
        long allianceId = obj.allianceId;
        // A zero allianceId is omitted, and a reader that finds no field 1 leaves the field at its
        // default 0, so the value round-trips. Negative ids are still written, as ten-byte
        // varints.
        if ((allianceId != 0))
        {
            ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt64(allianceId, writer);
        }
        System.DateTime timestamp = obj.timestamp;
        // The timestamp is written unconditionally, even for default(DateTime), so every
        // serialized JoinAllianceAction carries field 2.
        ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
        BclHelpers.WriteDateTime(timestamp, writer);
    }
    
    /// <summary>
    /// Reads a JoinAllianceAction, merging into obj when it is given. Field 1 fills allianceId,
    /// field 2 fills timestamp, and all others are skipped.
    /// </summary>
    private static JoinAllianceAction Read(JoinAllianceAction obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            switch(field)
            {
                case 1:
                    if ((obj == null))
                    {
                        JoinAllianceAction created = new JoinAllianceAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // ReadInt64 reads the varint written by WriteInt64. If field 1 appears twice,
                    // the last value wins.
                    obj.allianceId = reader.ReadInt64();
                    break;
                case 2:
                    if ((obj == null))
                    {
                        JoinAllianceAction created = new JoinAllianceAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.timestamp = BclHelpers.ReadDateTime(reader);
                    break;
                default:
                    if ((obj == null))
                    {
                        JoinAllianceAction created = new JoinAllianceAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    reader.SkipField();
                    break;
            }
        }
        if ((obj == null))
        {
            JoinAllianceAction created = new JoinAllianceAction();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
    
    /// <summary>
    /// Serializes a ListByID as its single varint field 1. When id is 0 nothing is written at all,
    /// so the message body is empty and reads back as a ListByID with id 0.
    /// </summary>
    private static void Write(ListByID obj, ProtoWriter writer)
    {
        if ((obj.GetType() != typeof(ListByID)))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(ListByID), obj.GetType());
        }
        long id = obj.id;
        if ((id != 0))
        {
            ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt64(id, writer);
        }
    }

    /// <summary>
    /// Reads a ListByID. Field 1 sets id and every other field is skipped. An empty body still
    /// returns a new instance with id left at 0.
    /// </summary>
    private static ListByID Read(ListByID obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            switch(field)
            {
                case 1:
                    if ((obj == null))
                    {
                        ListByID created = new ListByID();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.id = reader.ReadInt64();
                    break;
                default:
                    if ((obj == null))
                    {
                        ListByID created = new ListByID();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    reader.SkipField();
                    break;
            }
        }
        if ((obj == null))
        {
            ListByID created = new ListByID();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
    
    /// <summary>
    /// Serializes a MoveAction as moveType (1, string), id (2), x (3), y (4) and timestamp (5).
    /// Strings and numbers are omitted at null or zero, and the timestamp is always written.
    /// </summary>
    private static void Write(MoveAction obj, ProtoWriter writer)
    {
        if ((obj.GetType() != typeof(MoveAction)))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(MoveAction), obj.GetType());
        }
        string moveType = obj.moveType;
        // Only null suppresses the string. An empty string is still written, with a zero length
        // prefix.
        if ((moveType != null))
        {
            ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoWriter.WriteString(moveType, writer);
        }
        int id = obj.id;
        if ((id != 0))
        {
            ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(id, writer);
        }
        // x and y are bytes, so only 0 to 255 fit. They go out as varints, so 0 is omitted, values
        // up to 127 take one byte and larger ones take two.
        byte x = obj.x;
        if ((x != 0))
        {
            ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteByte(x, writer);
        }
        // Same rule as x: a y of 0 isn't written and reads back as the default 0.
        byte y = obj.y;
        if ((y != 0))
        {
            ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteByte(y, writer);
        }
        // Timestamp is field 5 here, after the coordinates. It is always present on the wire
        // regardless of its value.
        System.DateTime timestamp = obj.timestamp;
        ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
        BclHelpers.WriteDateTime(timestamp, writer);
    }
    
    /// <summary>
    /// Reads a MoveAction field by field into obj, or into a new instance when obj is null. Absent
    /// fields keep whatever value the instance already had.
    /// </summary>
    private static MoveAction Read(MoveAction obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            switch(field)
            {
                case 1:
                    if ((obj == null))
                    {
                        MoveAction created = new MoveAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // A local alias for the instance, so the string is assigned only after it has
                    // been read.
                    MoveAction target = obj;
                    string moveType = reader.ReadString();
                    // Only a non-null result replaces moveType, so a merge target keeps its
                    // existing string otherwise.
                    if ((moveType != null))
                    {
                        target.moveType = moveType;
                    }
                    break;
                case 2:
                    if ((obj == null))
                    {
                        MoveAction created = new MoveAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // ReadInt32 reads the varint id from field 2. Repeated occurrences overwrite,
                    // so the last one counts.
                    obj.id = reader.ReadInt32();
                    break;
                case 3:
                    if ((obj == null))
                    {
                        MoveAction created = new MoveAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // ReadByte takes the varint back into a byte. Values written by WriteByte are
                    // always within 0 to 255.
                    obj.x = reader.ReadByte();
                    break;
                case 4:
                    if ((obj == null))
                    {
                        MoveAction created = new MoveAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // y is read from field 4 in the same way as x from field 3. Swapping these
                    // case numbers would transpose coordinates silently, because both are bytes.
                    obj.y = reader.ReadByte();
                    break;
                case 5:
                    if ((obj == null))
                    {
                        MoveAction created = new MoveAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // Timestamp field 5 is read with the same BclHelpers format that the writer
                    // used.
                    obj.timestamp = BclHelpers.ReadDateTime(reader);
                    break;
                default:
                    if ((obj == null))
                    {
                        MoveAction created = new MoveAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    reader.SkipField();
                    break;
            }
        }
        // When no fields were present, a fresh MoveAction with all defaults is returned rather
        // than null.
        if ((obj == null))
        {
            MoveAction created = new MoveAction();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
    
    /// <summary>
    /// Serializes a NewBuildingAction as buildingType (1), x (2), y (3) and timestamp (4). Zero
    /// values are omitted, and the timestamp is always written. The field numbers differ from
    /// MoveAction's, where x and y are 3 and 4.
    /// </summary>
    private static void Write(NewBuildingAction obj, ProtoWriter writer)
    {
        if ((obj.GetType() != typeof(NewBuildingAction)))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(NewBuildingAction), obj.GetType());
        }
        int buildingType = obj.buildingType;
        // A buildingType of 0 isn't written and reads back as 0. Negative types would cost ten
        // bytes as varints.
        if ((buildingType != 0))
        {
            ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(buildingType, writer);
        }
        byte x = obj.x;
        // x and y are written as single-byte varints when 127 or less, and as two bytes for 128 to
        // 255.
        if ((x != 0))
        {
            ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteByte(x, writer);
        }
        byte y = obj.y;
        if ((y != 0))
        {
            ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteByte(y, writer);
        }
        // Timestamp is field 4 for this type, and it is emitted even when the value is default.
        System.DateTime timestamp = obj.timestamp;
        ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
        BclHelpers.WriteDateTime(timestamp, writer);
    }
    
    /// <summary>
    /// Reads a NewBuildingAction by mapping fields 1 to 4 onto buildingType, x, y and timestamp.
    /// Unknown fields are skipped, and the instance is created lazily as in the other readers.
    /// </summary>
    private static NewBuildingAction Read(NewBuildingAction obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            switch(field)
            {
                case 1:
                    if ((obj == null))
                    {
                        NewBuildingAction created = new NewBuildingAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // buildingType comes from a varint on field 1, and a later repeat of field 1
                    // replaces it.
                    obj.buildingType = reader.ReadInt32();
                    break;
                case 2:
                    if ((obj == null))
                    {
                        NewBuildingAction created = new NewBuildingAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // Field 2 is x here, not y, matching the writer above.
                    obj.x = reader.ReadByte();
                    break;
                case 3:
                    if ((obj == null))
                    {
                        NewBuildingAction created = new NewBuildingAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.y = reader.ReadByte();
                    break;
                case 4:
                    if ((obj == null))
                    {
                        NewBuildingAction created = new NewBuildingAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // Field 4 carries the timestamp sub-message.
                    obj.timestamp = BclHelpers.ReadDateTime(reader);
                    break;
                default:
                    if ((obj == null))
                    {
                        NewBuildingAction created = new NewBuildingAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    reader.SkipField();
                    break;
            }
        }
        // Guarantees a non-null result for an empty message.
        if ((obj == null))
        {
            NewBuildingAction created = new NewBuildingAction();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
    
    /// <summary>
    /// Serializes a NewLayoutAction: layoutIndex as field 1, then six int arrays as fields 2 to 7.
    /// Each array element gets its own field header, so the arrays are written unpacked.
    /// </summary>
    private static void Write(NewLayoutAction obj, ProtoWriter writer)
    {
        if ((obj.GetType() != typeof(NewLayoutAction)))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(NewLayoutAction), obj.GetType());
        }
        int layoutIndex = obj.layoutIndex;
        // A layoutIndex of 0 is left out and reads back as the default 0.
        if ((layoutIndex != 0))
        {
            ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(layoutIndex, writer);
        }
        int[] buildingIds = obj.buildingIds;
        // A null array writes nothing, and so does an empty array, because its loop never runs. A
        // reader therefore cannot tell the two apart.
        if ((buildingIds != null))
        {
            int[] items = buildingIds;
            // Each element repeats field header 2 and a varint. For example, buildingIds {7, 9}
            // becomes two field-2 entries, 7 then 9, and element order is preserved.
            for (int index = 0; (index < items.Length); index = (index + 1))
            {
                int item = items[index];
                ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(item, writer);
            }
        }
        // The three building arrays are written independently. Pairing an id with its X and Y
        // relies only on the elements sharing the same index order, and no length is written to
        // tie them together.
        int[] buildingPositionsX = obj.buildingPositionsX;
        if ((buildingPositionsX != null))
        {
            int[] items = buildingPositionsX;
            for (int index = 0; (index < items.Length); index = (index + 1))
            {
                int item = items[index];
                ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(item, writer);
            }
        }
        int[] buildingPositionsY = obj.buildingPositionsY;
        if ((buildingPositionsY != null))
        {
            int[] items = buildingPositionsY;
            for (int index = 0; (index < items.Length); index = (index + 1))
            {
                int item = items[index];
                ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(item, writer);
            }
        }
        // Destroyable ids and their X and Y positions follow the same scheme on fields 5, 6 and 7.
        int[] destroyableIds = obj.destroyableIds;
        if ((destroyableIds != null))
        {
            int[] items = destroyableIds;
            for (int index = 0; (index < items.Length); index = (index + 1))
            {
                int item = items[index];
                ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(item, writer);
            }
        }
        int[] destroyablePositionsX = obj.destroyablePositionsX;
        if ((destroyablePositionsX != null))
        {
            int[] items = destroyablePositionsX;
            for (int index = 0; (index < items.Length); index = (index + 1))
            {
                int item = items[index];
                ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(item, writer);
            }
        }
        // Negative positions are legal ints, but each one takes ten bytes as a varint.
        int[] destroyablePositionsY = obj.destroyablePositionsY;
        if ((destroyablePositionsY != null))
        {
            int[] items = destroyablePositionsY;
            for (int index = 0; (index < items.Length); index = (index + 1))
            {
                int item = items[index];
                ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(item, writer);
            }
        }
    }
    
    /// <summary>
    /// Reads a NewLayoutAction. Field 1 sets layoutIndex. Fields 2 to 7 each append to their array,
    /// accepting both one-entry-per-element and packed encodings. Unknown fields are skipped.
    /// </summary>
    private static NewLayoutAction Read(NewLayoutAction obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            switch(field)
            {
                case 1:
                    if ((obj == null))
                    {
                        NewLayoutAction created = new NewLayoutAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // A repeated field 1 overwrites layoutIndex; it does not accumulate.
                    obj.layoutIndex = reader.ReadInt32();
                    break;
                case 2:
                {
                    if ((obj == null))
                    {
                        NewLayoutAction created = new NewLayoutAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    NewLayoutAction target = obj;
                    // The current array is captured so that the new values are appended after it
                    // instead of replacing it.
                    int[] existing = target.buildingIds;
                    // The values gathered from this run of the field are collected in a list,
                    // because the count isn't known until reading stops.
                    List<int> values = new List<int>();
                    // A varint wire type means unpacked elements, each with its own header. A
                    // length-delimited (String) wire type means a packed block of varints under a
                    // single header.
                    if ((reader.WireType != ProtoBuf.WireType.String))
                    {
                        // The field number is remembered so the loop can keep consuming
                        // consecutive entries of the same field without going back through the
                        // outer switch.
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            values.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    else
                    {
                        // StartSubItem limits reading to the packed block's length, and
                        // HasSubValue stays true until that limit is reached. A zero-length block
                        // therefore adds nothing.
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                        {
                            values.Add(reader.ReadInt32());
                        }
                        // EndSubItem must be called with the token from StartSubItem to leave the
                        // block and restore the outer message limits before the next header is
                        // read.
                        ProtoReader.EndSubItem(token, reader);
                    }
                    int[] previous = existing;
                    int previousLength;
                    // A null existing array counts as length 0, so the first run of the field
                    // starts the array from empty.
                    if ((existing == null))
                    {
                        previousLength = 0;
                    }
                    else
                    {
                        previousLength = previous.Length;
                    }
                    int offset = previousLength;
                    // The new array is sized as the old length plus the new count. For example,
                    // existing {4, 5} plus read values {6} gives a length of 3 and the result {4,
                    // 5, 6}.
                    int[] combined = new int[(offset + values.Count)];
                    if ((offset != 0))
                    {
                        // The old elements are copied only when there are any, because existing
                        // may be null when offset is 0.
                        existing.CopyTo(combined, 0);
                    }
                    // The new values land after the old ones, starting at offset. A field split
                    // into two runs in the stream therefore ends up as one array in arrival order.
                    values.CopyTo(combined, offset);
                    int[] result = combined;
                    if ((combined != null))
                    {
                        // The field always receives a newly allocated array, even when both parts
                        // are empty, so a field that appeared with no values becomes an int[0]
                        // rather than null.
                        target.buildingIds = result;
                    }
                    break;
                }
                // buildingPositionsX from field 3, using the same append logic as buildingIds. Its
                // length is not checked against the ids array.
                case 3:
                {
                    if ((obj == null))
                    {
                        NewLayoutAction created = new NewLayoutAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    NewLayoutAction target = obj;
                    int[] existing = target.buildingPositionsX;
                    List<int> values = new List<int>();
                    // Unpacked varint entries and a packed block are both accepted, as for field
                    // 2.
                    if ((reader.WireType != ProtoBuf.WireType.String))
                    {
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            values.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    else
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                        {
                            values.Add(reader.ReadInt32());
                        }
                        ProtoReader.EndSubItem(token, reader);
                    }
                    int[] previous = existing;
                    int previousLength;
                    if ((existing == null))
                    {
                        previousLength = 0;
                    }
                    else
                    {
                        previousLength = previous.Length;
                    }
                    int offset = previousLength;
                    // For example, if the X array already held 2 entries and 3 more are read, the
                    // result has 5 entries, with the new ones at indexes 2 to 4.
                    int[] combined = new int[(offset + values.Count)];
                    if ((offset != 0))
                    {
                        existing.CopyTo(combined, 0);
                    }
                    values.CopyTo(combined, offset);
                    int[] result = combined;
                    if ((combined != null))
                    {
                        target.buildingPositionsX = result;
                    }
                    break;
                }
                // buildingPositionsY from field 4, appended to any existing Y array.
                case 4:
                {
                    if ((obj == null))
                    {
                        NewLayoutAction created = new NewLayoutAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    NewLayoutAction target = obj;
                    int[] existing = target.buildingPositionsY;
                    List<int> values = new List<int>();
                    if ((reader.WireType != ProtoBuf.WireType.String))
                    {
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            values.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    else
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                        {
                            values.Add(reader.ReadInt32());
                        }
                        ProtoReader.EndSubItem(token, reader);
                    }
                    int[] previous = existing;
                    int previousLength;
                    if ((existing == null))
                    {
                        previousLength = 0;
                    }
                    else
                    {
                        previousLength = previous.Length;
                    }
                    int offset = previousLength;
                    // The combined array again holds old plus new. The value list is copied in at
                    // the old length.
                    int[] combined = new int[(offset + values.Count)];
                    if ((offset != 0))
                    {
                        existing.CopyTo(combined, 0);
                    }
                    values.CopyTo(combined, offset);
                    int[] result = combined;
                    if ((combined != null))
                    {
                        target.buildingPositionsY = result;
                    }
                    break;
                }
                // destroyableIds from field 5, accumulated the same way as the building arrays.
                case 5:
                {
                    if ((obj == null))
                    {
                        NewLayoutAction created = new NewLayoutAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    NewLayoutAction target = obj;
                    int[] existing = target.destroyableIds;
                    List<int> values = new List<int>();
                    if ((reader.WireType != ProtoBuf.WireType.String))
                    {
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            values.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    else
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                        {
                            values.Add(reader.ReadInt32());
                        }
                        ProtoReader.EndSubItem(token, reader);
                    }
                    int[] previous = existing;
                    int previousLength;
                    if ((existing == null))
                    {
                        previousLength = 0;
                    }
                    else
                    {
                        previousLength = previous.Length;
                    }
                    int offset = previousLength;
                    int[] combined = new int[(offset + values.Count)];
                    if ((offset != 0))
                    {
                        existing.CopyTo(combined, 0);
                    }
                    values.CopyTo(combined, offset);
                    int[] result = combined;
                    if ((combined != null))
                    {
                        target.destroyableIds = result;
                    }
                    break;
                }
                // destroyablePositionsX from field 6. Element order follows the stream order, so
                // it lines up with destroyableIds only by index.
                case 6:
                {
                    if ((obj == null))
                    {
                        NewLayoutAction created = new NewLayoutAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    NewLayoutAction target = obj;
                    int[] existing = target.destroyablePositionsX;
                    List<int> values = new List<int>();
                    if ((reader.WireType != ProtoBuf.WireType.String))
                    {
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            values.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    else
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                        {
                            values.Add(reader.ReadInt32());
                        }
                        ProtoReader.EndSubItem(token, reader);
                    }
                    int[] previous = existing;
                    int previousLength;
                    if ((existing == null))
                    {
                        previousLength = 0;
                    }
                    else
                    {
                        previousLength = previous.Length;
                    }
                    int offset = previousLength;
                    int[] combined = new int[(offset + values.Count)];
                    if ((offset != 0))
                    {
                        existing.CopyTo(combined, 0);
                    }
                    values.CopyTo(combined, offset);
                    int[] result = combined;
                    if ((combined != null))
                    {
                        target.destroyablePositionsX = result;
                    }
                    break;
                }
                // destroyablePositionsY from field 7, the last of the appended arrays.
                case 7:
                {
                    if ((obj == null))
                    {
                        NewLayoutAction created = new NewLayoutAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    NewLayoutAction target = obj;
                    int[] existing = target.destroyablePositionsY;
                    List<int> values = new List<int>();
                    if ((reader.WireType != ProtoBuf.WireType.String))
                    {
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            values.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    else
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                        {
                            values.Add(reader.ReadInt32());
                        }
                        ProtoReader.EndSubItem(token, reader);
                    }
                    int[] previous = existing;
                    int previousLength;
                    if ((existing == null))
                    {
                        previousLength = 0;
                    }
                    else
                    {
                        previousLength = previous.Length;
                    }
                    int offset = previousLength;
                    int[] combined = new int[(offset + values.Count)];
                    if ((offset != 0))
                    {
                        existing.CopyTo(combined, 0);
                    }
                    values.CopyTo(combined, offset);
                    int[] result = combined;
                    if ((combined != null))
                    {
                        target.destroyablePositionsY = result;
                    }
                    break;
                }
                // Field numbers above 7, or any other unknown ones, are skipped without touching
                // the arrays.
                default:
                    if ((obj == null))
                    {
                        NewLayoutAction created = new NewLayoutAction();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    reader.SkipField();
                    break;
            }
        }
        // A message with no fields yields a NewLayoutAction whose arrays remain null, since no
        // array case ran.
        if ((obj == null))
        {
            NewLayoutAction created = new NewLayoutAction();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
    
    /// <summary>
    /// Serializes an OutOfSyncMessage as message text (field 1, omitted when null) and timestamp
    /// (field 2, always written).
    /// </summary>
    private static void Write(OutOfSyncMessage obj, ProtoWriter writer)
    {
        if ((obj.GetType() != typeof(OutOfSyncMessage)))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(OutOfSyncMessage), obj.GetType());
        }
        // An empty message string is still written, and only null is left out.
        string message = obj.message;
        if ((message != null))
        {
            ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoWriter.WriteString(message, writer);
        }
        System.DateTime timestamp = obj.timestamp;
        ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
        BclHelpers.WriteDateTime(timestamp, writer);
    }
    
    /// <summary>
    /// Reads an OutOfSyncMessage. Field 1 sets the text, field 2 sets the timestamp, and other
    /// fields are skipped.
    /// </summary>
    private static OutOfSyncMessage Read(OutOfSyncMessage obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            switch(field)
            {
                case 1:
                    if ((obj == null))
                    {
                        OutOfSyncMessage created = new OutOfSyncMessage();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    OutOfSyncMessage target = obj;
                    string message = reader.ReadString();
                    // Only a non-null read replaces the text, so an instance passed in keeps its
                    // message otherwise.
                    if ((message != null))
                    {
                        target.message = message;
                    }
                    break;
                case 2:
                    if ((obj == null))
                    {
                        OutOfSyncMessage created = new OutOfSyncMessage();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // Timestamp field 2 uses the same BclHelpers encoding as the writer.
                    obj.timestamp = BclHelpers.ReadDateTime(reader);
                    break;
                default:
                    if ((obj == null))
                    {
                        OutOfSyncMessage created = new OutOfSyncMessage();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    reader.SkipField();
                    break;
            }
        }
        if ((obj == null))
        {
            OutOfSyncMessage created = new OutOfSyncMessage();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
    
    /// <summary>
    /// Serializes an OutOfSyncMessageNew with the same fields 1 and 2 as OutOfSyncMessage, plus age
    /// as field 3. The first two fields therefore share numbers and encodings with the older type.
    /// </summary>
    private static void Write(OutOfSyncMessageNew obj, ProtoWriter writer)
    {
        if ((obj.GetType() != typeof(OutOfSyncMessageNew)))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(OutOfSyncMessageNew), obj.GetType());
        }
        string message = obj.message;
        if ((message != null))
        {
            ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoWriter.WriteString(message, writer);
        }
        System.DateTime timestamp = obj.timestamp;
        ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
        BclHelpers.WriteDateTime(timestamp, writer);
        // age is written after the timestamp and only when it isn't 0. A stream without field 3
        // reads back with age 0.
        int age = obj.age;
        if ((age != 0))
        {
            ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(age, writer);
        }
    }
    
    /// <summary>
    /// Reads an OutOfSyncMessageNew. Fields 1 to 3 map to message, timestamp and age, and other
    /// fields are skipped.
    /// </summary>
    private static OutOfSyncMessageNew Read(OutOfSyncMessageNew obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            switch(field)
            {
                case 1:
                    if ((obj == null))
                    {
                        OutOfSyncMessageNew created = new OutOfSyncMessageNew();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    OutOfSyncMessageNew target = obj;
                    // A string read from field 1 is applied only when it is non-null.
                    string message = reader.ReadString();
                    if ((message != null))
                    {
                        target.message = message;
                    }
                    break;
                case 2:
                    if ((obj == null))
                    {
                        OutOfSyncMessageNew created = new OutOfSyncMessageNew();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.timestamp = BclHelpers.ReadDateTime(reader);
                    break;
                case 3:
                    if ((obj == null))
                    {
                        OutOfSyncMessageNew created = new OutOfSyncMessageNew();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // age is a varint on field 3, and the last occurrence wins.
                    obj.age = reader.ReadInt32();
                    break;
                default:
                    if ((obj == null))
                    {
                        OutOfSyncMessageNew created = new OutOfSyncMessageNew();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    reader.SkipField();
                    break;
            }
        }
        // An empty body still produces an instance, with a null message, a default timestamp and
        // age 0.
        if ((obj == null))
        {
            OutOfSyncMessageNew created = new OutOfSyncMessageNew();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
    
    /// <summary>
    /// Serializes a ProtoSaveFile. It writes user (1), saveFileUser (2), the raw data bytes (3) and
    /// versionNumber (4), each omitted when null, and then always writes the timestamp (5).
    /// </summary>
    private static void Write(ProtoSaveFile obj, ProtoWriter writer)
    {
        if ((obj.GetType() != typeof(ProtoSaveFile)))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(ProtoSaveFile), obj.GetType());
        }
        string user = obj.user;
        if ((user != null))
        {
            ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoWriter.WriteString(user, writer);
        }
        string saveFileUser = obj.saveFileUser;
        if ((saveFileUser != null))
        {
            ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoWriter.WriteString(saveFileUser, writer);
        }
        // The data array is written length-prefixed with its content as is. A null array writes
        // nothing, while an empty array writes a zero-length entry.
        byte[] data = obj.data;
        if ((data != null))
        {
            ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoWriter.WriteBytes(data, writer);
        }
        // versionNumber is stored as a plain string field. Nothing here parses or checks its
        // content.
        string versionNumber = obj.versionNumber;
        if ((versionNumber != null))
        {
            ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
            ProtoWriter.WriteString(versionNumber, writer);
        }
        System.DateTime timestamp = obj.timestamp;
        // Timestamp is field 5 and is written for every save file.
        ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
        BclHelpers.WriteDateTime(timestamp, writer);
    }
    
    /// <summary>
    /// Reads a ProtoSaveFile, merging into obj when given. Strings replace the current value, data
    /// bytes append to the existing array, the timestamp overwrites, and unknown fields are
    /// skipped.
    /// </summary>
    private static ProtoSaveFile Read(ProtoSaveFile obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            switch(field)
            {
                case 1:
                {
                    if ((obj == null))
                    {
                        ProtoSaveFile created = new ProtoSaveFile();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    ProtoSaveFile target = obj;
                    // A later occurrence of field 1 replaces user. Only a non-null read is
                    // assigned.
                    string user = reader.ReadString();
                    if ((user != null))
                    {
                        target.user = user;
                    }
                    break;
                }
                case 2:
                {
                    if ((obj == null))
                    {
                        ProtoSaveFile created = new ProtoSaveFile();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    ProtoSaveFile target = obj;
                    // saveFileUser follows the same replace-if-non-null rule on field 2.
                    string saveFileUser = reader.ReadString();
                    if ((saveFileUser != null))
                    {
                        target.saveFileUser = saveFileUser;
                    }
                    break;
                }
                case 3:
                {
                    if ((obj == null))
                    {
                        ProtoSaveFile created = new ProtoSaveFile();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    ProtoSaveFile target = obj;
                    // AppendBytes concatenates the incoming block onto obj.data. For example,
                    // existing 3 bytes plus a 5-byte field gives 8 bytes, so reusing an instance
                    // that already has data extends it rather than overwriting it.
                    byte[] data = ProtoReader.AppendBytes(obj.data, reader);
                    if ((data != null))
                    {
                        target.data = data;
                    }
                    break;
                }
                case 4:
                {
                    if ((obj == null))
                    {
                        ProtoSaveFile created = new ProtoSaveFile();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    ProtoSaveFile target = obj;
                    // versionNumber from field 4 is assigned only when the read returns non-null.
                    string versionNumber = reader.ReadString();
                    if ((versionNumber != null))
                    {
                        target.versionNumber = versionNumber;
                    }
                    break;
                }
                case 5:
                    if ((obj == null))
                    {
                        ProtoSaveFile created = new ProtoSaveFile();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // The timestamp from field 5 overwrites any earlier value.
                    obj.timestamp = BclHelpers.ReadDateTime(reader);
                    break;
                default:
                    if ((obj == null))
                    {
                        ProtoSaveFile created = new ProtoSaveFile();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    reader.SkipField();
                    break;
            }
        }
        // A save file with no fields still comes back as a new ProtoSaveFile with all fields null
        // and a default timestamp.
        if ((obj == null))
        {
            ProtoSaveFile created = new ProtoSaveFile();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
}
