/*
 * Converts five message types (TopListAction, TrainUnit, UnitPositionsMessage, UserInfo, UserList)
 * to and from protocol-buffer wire data, as private static members of a protobuf-net TypeModel.
 * Each Read loops over field headers until the reader reports zero, dispatches on the field
 * number, and creates and registers the target object the first time it is needed. Repeated fields
 * are appended to any array already present, and unknown field numbers are skipped. Each Write
 * first rejects subclasses, then emits fields in ascending field-number order and leaves out zero,
 * false and null values. All position state lives in the reader or writer passed in, so the
 * methods share no state of their own.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class MyProtoBuffer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Fills a TopListAction from the reader, or merges into the instance passed in when it is
    /// non-null. Every field (1 to 10) is repeated and maps to an array on the object. Incoming
    /// values are added after any values the array already holds. The method never returns null,
    /// because each path that leaves the loop creates an instance if none exists yet.
    /// </summary>
    private static global::TopListAction Read(global::TopListAction __instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        // ReadFieldHeader returns zero at the end of the current message, which ends the loop. A
        // positive value is the field number of the next entry. The wire type of that entry stays
        // available on the reader for the case code to inspect.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                // Field 1 holds the names. Strings are length-delimited and cannot be packed, so
                // this case only handles the unpacked form, where each element carries its own
                // header.
                case 1:
                    {
                        // The object is created only when the first field arrives. An instance
                        // supplied by the caller is therefore never replaced, and a merge keeps
                        // whatever it already holds.
                        if (__instance == null)
                        {
                            global::TopListAction topListAction;
                            object reference = topListAction = new global::TopListAction();
                            // The new object is registered with the reader as soon as it exists
                            // and before any of its contents are read, so reference tracking in
                            // the reader can see it while its fields are still being filled.
                            global::ProtoBuf.ProtoReader.NoteObject(reference, source);
                            __instance = topListAction;
                        }
                        global::TopListAction topListAction2 = __instance;
                        // The current array is taken before reading so that its contents can be
                        // kept ahead of the new elements.
                        string[] array2 = topListAction2.names;
                        List<string> list2 = new List<string>();
                        int fieldNumber2 = source.FieldNumber;
                        // The first string belongs to the header the outer loop already consumed.
                        // TryReadFieldHeader advances only when the next header has the same field
                        // number. Otherwise it leaves the reader in place, so the outer loop sees
                        // that header next. Each contiguous run of field-1 entries is therefore
                        // gathered in one pass.
                        do
                        {
                            list2.Add(source.ReadString());
                        }
                        while (source.TryReadFieldHeader(fieldNumber2));
                        string[] array3 = array2;
                        int num2;
                        if (array2 == null)
                        {
                            num2 = 0;
                        }
                        else
                        {
                            num2 = array3.Length;
                        }
                        // The old length is taken as zero when the field is still null. Example:
                        // if names holds ["a","b"] and the run read "c","d","e", then num3 is 2
                        // and the new array has 2 + 3 = 5 slots.
                        int num3 = num2;
                        array2 = new string[num3 + list2.Count];
                        if (num3 != 0)
                        {
                            // The old elements are copied only when there are any. This also
                            // avoids touching array3 when it is null.
                            array3.CopyTo(array2, 0);
                        }
                        // The new elements go directly after the old ones. In the example above
                        // the result is ["a","b","c","d","e"]. If the field appears again later in
                        // the message, as a separate run, this step repeats and allocates another,
                        // larger array.
                        list2.CopyTo(array2, num3);
                        string[] array4 = array2;
                        if (array2 == null)
                        {
                            continue;
                        }
                        // The field is replaced with a new array. It is not resized in place, so
                        // any other holder of the old array reference still sees only the old
                        // elements.
                        topListAction2.names = array4;
                        continue;
                    }
                // Field 2 holds the ids, 64-bit integers that the sender may encode either packed
                // or unpacked.
                case 2:
                    {
                        if (__instance == null)
                        {
                            global::TopListAction topListAction3;
                            object reference2 = topListAction3 = new global::TopListAction();
                            global::ProtoBuf.ProtoReader.NoteObject(reference2, source);
                            __instance = topListAction3;
                        }
                        global::TopListAction topListAction4 = __instance;
                        long[] array5 = topListAction4.ids;
                        List<long> list22 = new List<long>();
                        // A length-delimited wire type on a repeated integer field means packed
                        // encoding. Any other wire type means one varint per header, read as a run
                        // the same way as the string fields.
                        if (source.WireType != WireType.String)
                        {
                            int fieldNumber3 = source.FieldNumber;
                            do
                            {
                                list22.Add(source.ReadInt64());
                            }
                            while (source.TryReadFieldHeader(fieldNumber3));
                        }
                        else
                        {
                            // Packed form is a single length-prefixed block of varints.
                            // StartSubItem limits reading to that block. HasSubValue reports
                            // whether bytes remain and sets the wire type for the next ReadInt64.
                            // EndSubItem must follow, or the reader's position and limit would
                            // stay inside the block.
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
                            {
                                list22.Add(source.ReadInt64());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        }
                        // The merge is the same as in field 1. Example: existing ids [10] plus
                        // packed values 20 and 30 gives num3 = 1 and a 3-slot array [10, 20, 30].
                        long[] array6 = array5;
                        int num2;
                        if (array5 == null)
                        {
                            num2 = 0;
                        }
                        else
                        {
                            num2 = array6.Length;
                        }
                        int num3 = num2;
                        array5 = new long[num3 + list22.Count];
                        if (num3 != 0)
                        {
                            array6.CopyTo(array5, 0);
                        }
                        list22.CopyTo(array5, num3);
                        long[] array7 = array5;
                        if (array5 == null)
                        {
                            continue;
                        }
                        // The ids array is replaced only after all the incoming values have been
                        // read. If the reader fails partway through a run or block, the object
                        // keeps its earlier array.
                        topListAction4.ids = array7;
                        continue;
                    }
                // Field 3 holds battleRanks as 32-bit integers. It accepts both encodings and
                // appends to existing values in the same way as field 2.
                case 3:
                    {
                        if (__instance == null)
                        {
                            global::TopListAction topListAction5;
                            object reference3 = topListAction5 = new global::TopListAction();
                            global::ProtoBuf.ProtoReader.NoteObject(reference3, source);
                            __instance = topListAction5;
                        }
                        global::TopListAction topListAction6 = __instance;
                        int[] array8 = topListAction6.battleRanks;
                        List<int> list32 = new List<int>();
                        if (source.WireType != WireType.String)
                        {
                            int fieldNumber4 = source.FieldNumber;
                            do
                            {
                                // ReadInt32 reads a varint and yields a 32-bit value for each
                                // unpacked element.
                                list32.Add(source.ReadInt32());
                            }
                            while (source.TryReadFieldHeader(fieldNumber4));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
                            {
                                list32.Add(source.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
                        }
                        int[] array9 = array8;
                        int num4;
                        if (array8 == null)
                        {
                            num4 = 0;
                        }
                        else
                        {
                            num4 = array9.Length;
                        }
                        int num3 = num4;
                        array8 = new int[num3 + list32.Count];
                        if (num3 != 0)
                        {
                            array9.CopyTo(array8, 0);
                        }
                        list32.CopyTo(array8, num3);
                        int[] array10 = array8;
                        if (array8 == null)
                        {
                            continue;
                        }
                        topListAction6.battleRanks = array10;
                        continue;
                    }
                // Field 4 holds allianceIds as 64-bit integers. It follows the same
                // packed-or-unpacked read and append steps as the ids in field 2.
                case 4:
                    {
                        if (__instance == null)
                        {
                            global::TopListAction topListAction7;
                            object reference4 = topListAction7 = new global::TopListAction();
                            global::ProtoBuf.ProtoReader.NoteObject(reference4, source);
                            __instance = topListAction7;
                        }
                        global::TopListAction topListAction8 = __instance;
                        long[] array11 = topListAction8.allianceIds;
                        List<long> list42 = new List<long>();
                        if (source.WireType != WireType.String)
                        {
                            int fieldNumber5 = source.FieldNumber;
                            do
                            {
                                list42.Add(source.ReadInt64());
                            }
                            while (source.TryReadFieldHeader(fieldNumber5));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
                            {
                                list42.Add(source.ReadInt64());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token3, source);
                        }
                        long[] array12 = array11;
                        int num5;
                        if (array11 == null)
                        {
                            num5 = 0;
                        }
                        else
                        {
                            num5 = array12.Length;
                        }
                        int num3 = num5;
                        array11 = new long[num3 + list42.Count];
                        if (num3 != 0)
                        {
                            array12.CopyTo(array11, 0);
                        }
                        list42.CopyTo(array11, num3);
                        long[] array13 = array11;
                        if (array11 == null)
                        {
                            continue;
                        }
                        topListAction8.allianceIds = array13;
                        continue;
                    }
                // Field 5 holds levels as 32-bit integers. Each incoming occurrence adds to the
                // end of the array, so values already there keep their positions.
                case 5:
                    {
                        if (__instance == null)
                        {
                            global::TopListAction topListAction9;
                            object reference5 = topListAction9 = new global::TopListAction();
                            global::ProtoBuf.ProtoReader.NoteObject(reference5, source);
                            __instance = topListAction9;
                        }
                        global::TopListAction topListAction10 = __instance;
                        int[] array14 = topListAction10.levels;
                        List<int> list52 = new List<int>();
                        if (source.WireType != WireType.String)
                        {
                            int fieldNumber6 = source.FieldNumber;
                            do
                            {
                                list52.Add(source.ReadInt32());
                            }
                            while (source.TryReadFieldHeader(fieldNumber6));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken token4 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
                            {
                                list52.Add(source.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token4, source);
                        }
                        int[] array15 = array14;
                        int num6;
                        if (array14 == null)
                        {
                            num6 = 0;
                        }
                        else
                        {
                            num6 = array15.Length;
                        }
                        int num3 = num6;
                        array14 = new int[num3 + list52.Count];
                        if (num3 != 0)
                        {
                            array15.CopyTo(array14, 0);
                        }
                        list52.CopyTo(array14, num3);
                        int[] array16 = array14;
                        if (array14 == null)
                        {
                            continue;
                        }
                        topListAction10.levels = array16;
                        continue;
                    }
                // Field 6 holds allianceNames. Like names, it is read only in unpacked form, one
                // header per string.
                case 6:
                    {
                        if (__instance == null)
                        {
                            global::TopListAction topListAction11;
                            object reference6 = topListAction11 = new global::TopListAction();
                            global::ProtoBuf.ProtoReader.NoteObject(reference6, source);
                            __instance = topListAction11;
                        }
                        global::TopListAction topListAction12 = __instance;
                        string[] array17 = topListAction12.allianceNames;
                        List<string> list62 = new List<string>();
                        // The field number is captured so that TryReadFieldHeader continues only
                        // across consecutive allianceNames entries and stops at the first header
                        // with a different number.
                        int fieldNumber7 = source.FieldNumber;
                        do
                        {
                            list62.Add(source.ReadString());
                        }
                        while (source.TryReadFieldHeader(fieldNumber7));
                        string[] array18 = array17;
                        int num7;
                        if (array17 == null)
                        {
                            num7 = 0;
                        }
                        else
                        {
                            num7 = array18.Length;
                        }
                        int num3 = num7;
                        array17 = new string[num3 + list62.Count];
                        if (num3 != 0)
                        {
                            array18.CopyTo(array17, 0);
                        }
                        list62.CopyTo(array17, num3);
                        string[] array19 = array17;
                        if (array17 == null)
                        {
                            continue;
                        }
                        topListAction12.allianceNames = array19;
                        continue;
                    }
                // Field 7 holds allianceStatuses as 16-bit values. On the wire they are ordinary
                // varints, and ReadInt16 narrows each one to a short.
                case 7:
                    {
                        if (__instance == null)
                        {
                            global::TopListAction topListAction13;
                            object reference7 = topListAction13 = new global::TopListAction();
                            global::ProtoBuf.ProtoReader.NoteObject(reference7, source);
                            __instance = topListAction13;
                        }
                        global::TopListAction topListAction14 = __instance;
                        short[] array20 = topListAction14.allianceStatuses;
                        List<short> list72 = new List<short>();
                        if (source.WireType != WireType.String)
                        {
                            int fieldNumber8 = source.FieldNumber;
                            do
                            {
                                // In unpacked form each short carries its own field-7 header. The
                                // loop keeps reading while the next header repeats field 7.
                                list72.Add(source.ReadInt16());
                            }
                            while (source.TryReadFieldHeader(fieldNumber8));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken token5 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
                            {
                                list72.Add(source.ReadInt16());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token5, source);
                        }
                        short[] array21 = array20;
                        int num8;
                        if (array20 == null)
                        {
                            num8 = 0;
                        }
                        else
                        {
                            num8 = array21.Length;
                        }
                        int num3 = num8;
                        array20 = new short[num3 + list72.Count];
                        if (num3 != 0)
                        {
                            array21.CopyTo(array20, 0);
                        }
                        list72.CopyTo(array20, num3);
                        short[] array22 = array20;
                        if (array20 == null)
                        {
                            continue;
                        }
                        topListAction14.allianceStatuses = array22;
                        continue;
                    }
                // Field 8 holds allianceFrames, also read as shorts from either encoding and
                // appended after any existing entries.
                case 8:
                    {
                        if (__instance == null)
                        {
                            global::TopListAction topListAction15;
                            object reference8 = topListAction15 = new global::TopListAction();
                            global::ProtoBuf.ProtoReader.NoteObject(reference8, source);
                            __instance = topListAction15;
                        }
                        global::TopListAction topListAction16 = __instance;
                        short[] array23 = topListAction16.allianceFrames;
                        List<short> list82 = new List<short>();
                        if (source.WireType != WireType.String)
                        {
                            int fieldNumber9 = source.FieldNumber;
                            do
                            {
                                list82.Add(source.ReadInt16());
                            }
                            while (source.TryReadFieldHeader(fieldNumber9));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken token6 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
                            {
                                list82.Add(source.ReadInt16());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token6, source);
                        }
                        short[] array24 = array23;
                        int num9;
                        if (array23 == null)
                        {
                            num9 = 0;
                        }
                        else
                        {
                            num9 = array24.Length;
                        }
                        int num3 = num9;
                        array23 = new short[num3 + list82.Count];
                        if (num3 != 0)
                        {
                            array24.CopyTo(array23, 0);
                        }
                        list82.CopyTo(array23, num3);
                        short[] array25 = array23;
                        if (array23 == null)
                        {
                            continue;
                        }
                        topListAction16.allianceFrames = array25;
                        continue;
                    }
                // Field 9 holds allianceBanners, the last of the three short-valued arrays. The
                // read and merge steps are identical to fields 7 and 8.
                case 9:
                    {
                        if (__instance == null)
                        {
                            global::TopListAction topListAction17;
                            object reference9 = topListAction17 = new global::TopListAction();
                            global::ProtoBuf.ProtoReader.NoteObject(reference9, source);
                            __instance = topListAction17;
                        }
                        global::TopListAction topListAction18 = __instance;
                        short[] array26 = topListAction18.allianceBanners;
                        List<short> list92 = new List<short>();
                        if (source.WireType != WireType.String)
                        {
                            int fieldNumber10 = source.FieldNumber;
                            do
                            {
                                list92.Add(source.ReadInt16());
                            }
                            while (source.TryReadFieldHeader(fieldNumber10));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken token7 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
                            {
                                list92.Add(source.ReadInt16());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token7, source);
                        }
                        short[] array27 = array26;
                        int num10;
                        if (array26 == null)
                        {
                            num10 = 0;
                        }
                        else
                        {
                            num10 = array27.Length;
                        }
                        int num3 = num10;
                        array26 = new short[num3 + list92.Count];
                        if (num3 != 0)
                        {
                            array27.CopyTo(array26, 0);
                        }
                        list92.CopyTo(array26, num3);
                        short[] array28 = array26;
                        if (array26 == null)
                        {
                            continue;
                        }
                        topListAction18.allianceBanners = array28;
                        continue;
                    }
                // Field 10 holds warMasters as booleans. Each boolean is a varint on the wire, so
                // this field can also arrive packed.
                case 10:
                    {
                        if (__instance == null)
                        {
                            global::TopListAction topListAction19;
                            object reference10 = topListAction19 = new global::TopListAction();
                            global::ProtoBuf.ProtoReader.NoteObject(reference10, source);
                            __instance = topListAction19;
                        }
                        global::TopListAction topListAction20 = __instance;
                        bool[] array29 = topListAction20.warMasters;
                        List<bool> list102 = new List<bool>();
                        if (source.WireType != WireType.String)
                        {
                            int fieldNumber11 = source.FieldNumber;
                            do
                            {
                                // ReadBoolean reads one varint per element and turns it into a
                                // bool.
                                list102.Add(source.ReadBoolean());
                            }
                            while (source.TryReadFieldHeader(fieldNumber11));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken token8 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
                            {
                                list102.Add(source.ReadBoolean());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token8, source);
                        }
                        bool[] array30 = array29;
                        int num11;
                        if (array29 == null)
                        {
                            num11 = 0;
                        }
                        else
                        {
                            num11 = array30.Length;
                        }
                        int num3 = num11;
                        array29 = new bool[num3 + list102.Count];
                        if (num3 != 0)
                        {
                            array30.CopyTo(array29, 0);
                        }
                        list102.CopyTo(array29, num3);
                        bool[] array31 = array29;
                        if (array29 == null)
                        {
                            continue;
                        }
                        topListAction20.warMasters = array31;
                        continue;
                    }
            }
            // This is reached only for field numbers outside 1 to 10. The object is still created
            // first, so a message made up only of unknown fields yields an empty TopListAction
            // rather than null.
            if (__instance == null)
            {
                global::TopListAction topListAction21;
                object reference11 = topListAction21 = new global::TopListAction();
                global::ProtoBuf.ProtoReader.NoteObject(reference11, source);
                __instance = topListAction21;
            }
            // SkipField consumes the unknown entry according to its wire type, so the next
            // ReadFieldHeader starts at the following header. Without this the loop would read the
            // entry's payload as a header.
            source.SkipField();
        }
        // This covers a message with no fields at all, or a zero-length one. The caller still
        // receives a new, registered instance.
        if (__instance == null)
        {
            global::TopListAction topListAction22;
            object reference12 = topListAction22 = new global::TopListAction();
            global::ProtoBuf.ProtoReader.NoteObject(reference12, source);
            __instance = topListAction22;
        }
        // The result is either the caller's instance with fields appended to it, or the instance
        // created during reading.
        return __instance;
    }
    /// <summary>
    /// Writes a TrainUnit as six optional fields. The instance must be non-null, because GetType is
    /// called on it first.
    /// </summary>
    private static void Write(global::TrainUnit instance, global::ProtoBuf.ProtoWriter dest)
    {
        // Only the exact TrainUnit type is accepted. An instance of a derived class is rejected
        // here, before anything is written, so no partial message reaches the writer.
        if (instance.GetType() != typeof(global::TrainUnit))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TrainUnit), instance.GetType());
        }
        // Zero is the default for buildingId, so it is left out of the output. When such a message
        // is read back, the field keeps whatever value a freshly constructed TrainUnit holds.
        int num = instance.buildingId;
        if (num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        // trainAmount is a byte but is still written as a varint. Values from 1 to 127 take one
        // byte after the header and values from 128 to 255 take two. Zero is omitted.
        byte b = instance.trainAmount;
        if (b != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteByte(b, dest);
        }
        byte b2 = instance.unitType;
        if (b2 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteByte(b2, dest);
        }
        // A bool is written only when true. A false value produces no bytes at all, so a receiver
        // cannot tell false from absent.
        bool flag = instance.adding;
        if (flag)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(flag, dest);
        }
        bool flag2 = instance.isElite;
        if (flag2)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(flag2, dest);
        }
        // Unlike the other fields, the timestamp is written on every call, including when it holds
        // the default DateTime. Every encoded TrainUnit therefore contains field 6.
        DateTime timestamp = instance.timestamp;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
        // BclHelpers encodes a DateTime as a nested length-delimited item, which is why the header
        // announces WireType.String rather than Variant.
        global::ProtoBuf.BclHelpers.WriteDateTime(timestamp, dest);
    }

    /// <summary>
    /// Fills a TrainUnit from the reader, or overwrites fields on the instance passed in. All six
    /// fields are single values, so if one appears more than once the last occurrence wins.
    /// </summary>
    private static global::TrainUnit Read(global::TrainUnit __instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        // The loop ends when the reader returns zero at the end of the message. Fields may arrive
        // in any order, because each header is dispatched on its own.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
            case 1:
            {
                if (__instance == null)
                {
                    global::TrainUnit trainUnit;
                    object reference = trainUnit = new global::TrainUnit();
                    global::ProtoBuf.ProtoReader.NoteObject(reference, source);
                    __instance = trainUnit;
                }
                // The value is assigned directly. A repeated field-1 entry later in the message
                // replaces this buildingId rather than adding to it.
                __instance.buildingId = source.ReadInt32();
                continue;
            }
            case 2:
            {
                if (__instance == null)
                {
                    global::TrainUnit trainUnit2;
                    object reference2 = trainUnit2 = new global::TrainUnit();
                    global::ProtoBuf.ProtoReader.NoteObject(reference2, source);
                    __instance = trainUnit2;
                }
                // ReadByte reads a varint and narrows it to a byte for trainAmount. This matches
                // the WriteByte call in Write for field 2.
                __instance.trainAmount = source.ReadByte();
                continue;
            }
            case 3:
            {
                if (__instance == null)
                {
                    global::TrainUnit trainUnit3;
                    object reference3 = trainUnit3 = new global::TrainUnit();
                    global::ProtoBuf.ProtoReader.NoteObject(reference3, source);
                    __instance = trainUnit3;
                }
                // unitType is read the same way as trainAmount, from field 3.
                __instance.unitType = source.ReadByte();
                continue;
            }
            case 4:
            {
                if (__instance == null)
                {
                    global::TrainUnit trainUnit4;
                    object reference4 = trainUnit4 = new global::TrainUnit();
                    global::ProtoBuf.ProtoReader.NoteObject(reference4, source);
                    __instance = trainUnit4;
                }
                // adding is read from field 4. Write omits it when false, so an absent field
                // leaves the object's current value unchanged.
                __instance.adding = source.ReadBoolean();
                continue;
            }
            case 5:
            {
                if (__instance == null)
                {
                    global::TrainUnit trainUnit5;
                    object reference5 = trainUnit5 = new global::TrainUnit();
                    global::ProtoBuf.ProtoReader.NoteObject(reference5, source);
                    __instance = trainUnit5;
                }
                // isElite is read from field 5, with the same omission rule as adding.
                __instance.isElite = source.ReadBoolean();
                continue;
            }
            case 6:
            {
                if (__instance == null)
                {
                    global::TrainUnit trainUnit6;
                    object reference6 = trainUnit6 = new global::TrainUnit();
                    global::ProtoBuf.ProtoReader.NoteObject(reference6, source);
                    __instance = trainUnit6;
                }
                // ReadDateTime reads the nested item that Write produced with WriteDateTime. The
                // two must stay paired, because the nested layout is not a plain varint.
                __instance.timestamp = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                continue;
            }
            }
            // Unknown field numbers, those other than 1 to 6, are skipped after the instance has
            // been ensured. This keeps newer senders compatible as long as they reuse none of
            // these numbers for different types.
            if (__instance == null)
            {
                global::TrainUnit trainUnit7;
                object reference7 = trainUnit7 = new global::TrainUnit();
                global::ProtoBuf.ProtoReader.NoteObject(reference7, source);
                __instance = trainUnit7;
            }
            source.SkipField();
        }
        // An empty message still produces a registered TrainUnit, so callers never receive null
        // from this method.
        if (__instance == null)
        {
            global::TrainUnit trainUnit8;
            object reference8 = trainUnit8 = new global::TrainUnit();
            global::ProtoBuf.ProtoReader.NoteObject(reference8, source);
            __instance = trainUnit8;
        }
        return __instance;
    }

    /// <summary>
    /// Writes UnitPositionsMessage as three repeated fields in unpacked form. Every element gets
    /// its own header, even though Read also accepts packed blocks. The instance must be non-null.
    /// </summary>
    private static void Write(global::UnitPositionsMessage instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::UnitPositionsMessage))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::UnitPositionsMessage), instance.GetType());
        }
        // A null array writes nothing for field 1. An empty array writes nothing either, so the
        // two cannot be told apart once the message is read back.
        int[] unitIds = instance.unitIds;
        if (unitIds != null)
        {
            int[] array = unitIds;
            // One header and one varint are written per id. Example: unitIds [3, 7] produces two
            // field-1 entries, and Read collects them back into one array in the same order.
            foreach (int num in array)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
            }
        }
        // positionsX goes out as field 2, one varint per short. Negative shorts are widened as
        // signed integers before encoding, so each one takes more bytes on the wire than a small
        // positive value.
        short[] positionsX = instance.positionsX;
        if (positionsX != null)
        {
            short[] array2 = positionsX;
            foreach (short value in array2)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt16(value, dest);
            }
        }
        // positionsY is written independently of the other two arrays. Nothing here checks or ties
        // together the three arrays' lengths.
        short[] positionsY = instance.positionsY;
        if (positionsY != null)
        {
            short[] array3 = positionsY;
            foreach (short value2 in array3)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt16(value2, dest);
            }
        }
    }

    /// <summary>
    /// Fills a UnitPositionsMessage from the reader. Values are appended to the unitIds, positionsX
    /// and positionsY arrays, and each field accepts either packed or unpacked encoding.
    /// </summary>
    private static global::UnitPositionsMessage Read(global::UnitPositionsMessage __instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        if (__instance == null)
                        {
                            global::UnitPositionsMessage unitPositionsMessage;
                            object reference = unitPositionsMessage = new global::UnitPositionsMessage();
                            global::ProtoBuf.ProtoReader.NoteObject(reference, source);
                            __instance = unitPositionsMessage;
                        }
                        global::UnitPositionsMessage unitPositionsMessage2 = __instance;
                        int[] array2 = unitPositionsMessage2.unitIds;
                        List<int> list2 = new List<int>();
                        // Write always produces the unpacked form, but a packed block, which has a
                        // length-delimited wire type, is also accepted. Both forms end in the same
                        // list, so the choice affects only the bytes on the wire.
                        if (source.WireType != WireType.String)
                        {
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                                list2.Add(source.ReadInt32());
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                        }
                        else
                        {
                            // The token returned by StartSubItem must be handed to EndSubItem once
                            // the block has been read. Without it the reader's limit would stay at
                            // the end of this block.
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
                            {
                                list2.Add(source.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        }
                        // The merge is the same as in the other array fields. Example: unitIds
                        // already [1] and incoming 2 and 3 give num3 = 1 and a new array [1, 2,
                        // 3].
                        int[] array3 = array2;
                        int num2;
                        if (array2 == null)
                        {
                            num2 = 0;
                        }
                        else
                        {
                            num2 = array3.Length;
                        }
                        int num3 = num2;
                        array2 = new int[num3 + list2.Count];
                        if (num3 != 0)
                        {
                            array3.CopyTo(array2, 0);
                        }
                        list2.CopyTo(array2, num3);
                        int[] array4 = array2;
                        if (array2 == null)
                        {
                            continue;
                        }
                        // The new array replaces the old reference on the object, so the previous
                        // array instance is left unmodified.
                        unitPositionsMessage2.unitIds = array4;
                        continue;
                    }
                // Field 2 fills positionsX. ReadInt16 narrows each varint to a short, matching the
                // WriteInt16 call in Write.
                case 2:
                    {
                        if (__instance == null)
                        {
                            global::UnitPositionsMessage unitPositionsMessage3;
                            object reference2 = unitPositionsMessage3 = new global::UnitPositionsMessage();
                            global::ProtoBuf.ProtoReader.NoteObject(reference2, source);
                            __instance = unitPositionsMessage3;
                        }
                        global::UnitPositionsMessage unitPositionsMessage4 = __instance;
                        short[] array5 = unitPositionsMessage4.positionsX;
                        List<short> list22 = new List<short>();
                        if (source.WireType != WireType.String)
                        {
                            int fieldNumber2 = source.FieldNumber;
                            do
                            {
                                list22.Add(source.ReadInt16());
                            }
                            while (source.TryReadFieldHeader(fieldNumber2));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
                            {
                                list22.Add(source.ReadInt16());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
                        }
                        short[] array6 = array5;
                        int num4;
                        if (array5 == null)
                        {
                            num4 = 0;
                        }
                        else
                        {
                            num4 = array6.Length;
                        }
                        int num3 = num4;
                        array5 = new short[num3 + list22.Count];
                        if (num3 != 0)
                        {
                            array6.CopyTo(array5, 0);
                        }
                        list22.CopyTo(array5, num3);
                        short[] array7 = array5;
                        if (array5 == null)
                        {
                            continue;
                        }
                        unitPositionsMessage4.positionsX = array7;
                        continue;
                    }
                // Field 3 fills positionsY. Its element count comes only from the incoming data
                // and is not compared with the count in positionsX.
                case 3:
                    {
                        if (__instance == null)
                        {
                            global::UnitPositionsMessage unitPositionsMessage5;
                            object reference3 = unitPositionsMessage5 = new global::UnitPositionsMessage();
                            global::ProtoBuf.ProtoReader.NoteObject(reference3, source);
                            __instance = unitPositionsMessage5;
                        }
                        global::UnitPositionsMessage unitPositionsMessage6 = __instance;
                        short[] array8 = unitPositionsMessage6.positionsY;
                        List<short> list32 = new List<short>();
                        if (source.WireType != WireType.String)
                        {
                            int fieldNumber3 = source.FieldNumber;
                            do
                            {
                                list32.Add(source.ReadInt16());
                            }
                            while (source.TryReadFieldHeader(fieldNumber3));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
                            {
                                list32.Add(source.ReadInt16());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token3, source);
                        }
                        short[] array9 = array8;
                        int num5;
                        if (array8 == null)
                        {
                            num5 = 0;
                        }
                        else
                        {
                            num5 = array9.Length;
                        }
                        int num3 = num5;
                        array8 = new short[num3 + list32.Count];
                        if (num3 != 0)
                        {
                            array9.CopyTo(array8, 0);
                        }
                        list32.CopyTo(array8, num3);
                        short[] array10 = array8;
                        if (array8 == null)
                        {
                            continue;
                        }
                        unitPositionsMessage6.positionsY = array10;
                        continue;
                    }
            }
            // Any field number other than 1 to 3 is skipped, after the instance has been created,
            // so its bytes are discarded.
            if (__instance == null)
            {
                global::UnitPositionsMessage unitPositionsMessage7;
                object reference4 = unitPositionsMessage7 = new global::UnitPositionsMessage();
                global::ProtoBuf.ProtoReader.NoteObject(reference4, source);
                __instance = unitPositionsMessage7;
            }
            source.SkipField();
        }
        // With no fields present, a new message object is returned and all three arrays are left
        // as the constructor set them.
        if (__instance == null)
        {
            global::UnitPositionsMessage unitPositionsMessage8;
            object reference5 = unitPositionsMessage8 = new global::UnitPositionsMessage();
            global::ProtoBuf.ProtoReader.NoteObject(reference5, source);
            __instance = unitPositionsMessage8;
        }
        return __instance;
    }

    /// <summary>
    /// Writes a UserInfo as up to eleven fields. Each is left out when it holds zero, false or
    /// null. The instance must be non-null and of exactly the UserInfo type.
    /// </summary>
    private static void Write(global::UserInfo instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::UserInfo))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::UserInfo), instance.GetType());
        }
        // id is written as a 64-bit varint under field 1 and omitted when it is zero.
        long num = instance.id;
        if (num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(num, dest);
        }
        // A null name is skipped. An empty string is still written, as a header followed by a zero
        // length, so Read can tell empty apart from absent.
        string name = instance.name;
        if (name != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(name, dest);
        }
        long num2 = instance.allianceID;
        if (num2 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(num2, dest);
        }
        // battleRank is passed to WriteInt64, so it is encoded as a 64-bit varint even though
        // TopListAction reads its battleRanks as 32-bit integers.
        long num3 = instance.battleRank;
        if (num3 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(num3, dest);
        }
        string text = instance.allianceName;
        if (text != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(text, dest);
        }
        // shieldEndTimeTicks is a plain 64-bit varint here, not a nested DateTime item like
        // TrainUnit.timestamp. Zero means the field is left out.
        long num4 = instance.shieldEndTimeTicks;
        if (num4 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(num4, dest);
        }
        // level is also written through WriteInt64 under field 7.
        long num5 = instance.level;
        if (num5 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(num5, dest);
        }
        // allianceStatus is written as a single byte value. Nonzero values from 1 to 127 take one
        // varint byte.
        byte b = instance.allianceStatus;
        if (b != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteByte(b, dest);
        }
        // countryID follows the same rule as name: it is written when non-null, including when it
        // is empty.
        string countryID = instance.countryID;
        if (countryID != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(countryID, dest);
        }
        // isWarMaster appears on the wire only when it is true.
        bool flag = instance.isWarMaster;
        if (flag)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(flag, dest);
        }
        // previousScheduledWarId is the one 32-bit integer field in UserInfo and uses WriteInt32.
        // Read pairs it with ReadInt32.
        int num6 = instance.previousScheduledWarId;
        if (num6 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num6, dest);
        }
    }

    /// <summary>
    /// Fills a UserInfo from the reader, or overwrites fields on the instance passed in. Every
    /// field is single-valued, so a duplicate header replaces the earlier value.
    /// </summary>
    private static global::UserInfo Read(global::UserInfo __instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        if (__instance == null)
                        {
                            global::UserInfo userInfo;
                            object reference = userInfo = new global::UserInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(reference, source);
                            __instance = userInfo;
                        }
                        // ReadInt64 mirrors WriteInt64 for field 1.
                        __instance.id = source.ReadInt64();
                        continue;
                    }
                case 2:
                    {
                        if (__instance == null)
                        {
                            global::UserInfo userInfo2;
                            object reference2 = userInfo2 = new global::UserInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(reference2, source);
                            __instance = userInfo2;
                        }
                        global::UserInfo userInfo3 = __instance;
                        // The null check leaves an existing name in place if ReadString yields
                        // null. Any string it returns, including an empty one, is stored.
                        string text = source.ReadString();
                        if (text == null)
                        {
                            continue;
                        }
                        userInfo3.name = text;
                        continue;
                    }
                case 3:
                    {
                        if (__instance == null)
                        {
                            global::UserInfo userInfo4;
                            object reference3 = userInfo4 = new global::UserInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(reference3, source);
                            __instance = userInfo4;
                        }
                        // allianceID arrives as a 64-bit varint in field 3.
                        __instance.allianceID = source.ReadInt64();
                        continue;
                    }
                case 4:
                    {
                        if (__instance == null)
                        {
                            global::UserInfo userInfo5;
                            object reference4 = userInfo5 = new global::UserInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(reference4, source);
                            __instance = userInfo5;
                        }
                        // battleRank is read back with ReadInt64, matching how Write emitted it.
                        __instance.battleRank = source.ReadInt64();
                        continue;
                    }
                case 5:
                    {
                        if (__instance == null)
                        {
                            global::UserInfo userInfo6;
                            object reference5 = userInfo6 = new global::UserInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(reference5, source);
                            __instance = userInfo6;
                        }
                        global::UserInfo userInfo7 = __instance;
                        string text2 = source.ReadString();
                        if (text2 == null)
                        {
                            continue;
                        }
                        // allianceName from field 5 is stored only when the reader returns a
                        // non-null string.
                        userInfo7.allianceName = text2;
                        continue;
                    }
                case 6:
                    {
                        if (__instance == null)
                        {
                            global::UserInfo userInfo8;
                            object reference6 = userInfo8 = new global::UserInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(reference6, source);
                            __instance = userInfo8;
                        }
                        // shieldEndTimeTicks is read as a raw 64-bit number. No date conversion
                        // happens here.
                        __instance.shieldEndTimeTicks = source.ReadInt64();
                        continue;
                    }
                case 7:
                    {
                        if (__instance == null)
                        {
                            global::UserInfo userInfo9;
                            object reference7 = userInfo9 = new global::UserInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(reference7, source);
                            __instance = userInfo9;
                        }
                        // level is read back from field 7 with ReadInt64, matching Write.
                        __instance.level = source.ReadInt64();
                        continue;
                    }
                case 8:
                    {
                        if (__instance == null)
                        {
                            global::UserInfo userInfo10;
                            object reference8 = userInfo10 = new global::UserInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(reference8, source);
                            __instance = userInfo10;
                        }
                        // allianceStatus is read back from field 8 as a byte, the counterpart of
                        // WriteByte.
                        __instance.allianceStatus = source.ReadByte();
                        continue;
                    }
                case 9:
                    {
                        if (__instance == null)
                        {
                            global::UserInfo userInfo11;
                            object reference9 = userInfo11 = new global::UserInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(reference9, source);
                            __instance = userInfo11;
                        }
                        global::UserInfo userInfo12 = __instance;
                        string text3 = source.ReadString();
                        if (text3 == null)
                        {
                            continue;
                        }
                        // countryID from field 9 is stored under the same non-null rule as name.
                        userInfo12.countryID = text3;
                        continue;
                    }
                case 10:
                    {
                        if (__instance == null)
                        {
                            global::UserInfo userInfo13;
                            object reference10 = userInfo13 = new global::UserInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(reference10, source);
                            __instance = userInfo13;
                        }
                        // isWarMaster is set from field 10. When the field is absent, the current
                        // value stays as it was.
                        __instance.isWarMaster = source.ReadBoolean();
                        continue;
                    }
                case 11:
                    {
                        if (__instance == null)
                        {
                            global::UserInfo userInfo14;
                            object reference11 = userInfo14 = new global::UserInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(reference11, source);
                            __instance = userInfo14;
                        }
                        // previousScheduledWarId is read from field 11 with ReadInt32.
                        __instance.previousScheduledWarId = source.ReadInt32();
                        continue;
                    }
            }
            // Field numbers above 11, or any other unlisted number, are skipped after the instance
            // has been ensured.
            if (__instance == null)
            {
                global::UserInfo userInfo15;
                object reference12 = userInfo15 = new global::UserInfo();
                global::ProtoBuf.ProtoReader.NoteObject(reference12, source);
                __instance = userInfo15;
            }
            source.SkipField();
        }
        // A message with no fields still yields a new UserInfo rather than null.
        if (__instance == null)
        {
            global::UserInfo userInfo16;
            object reference13 = userInfo16 = new global::UserInfo();
            global::ProtoBuf.ProtoReader.NoteObject(reference13, source);
            __instance = userInfo16;
        }
        return __instance;
    }

    /// <summary>
    /// Writes a UserList as its single string field. The instance must be non-null and of exactly
    /// the UserList type.
    /// </summary>
    private static void Write(global::UserList instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::UserList))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::UserList), instance.GetType());
        }
        // users is the whole payload. A null value produces an empty message, and an empty string
        // produces one header with zero length.
        string users = instance.users;
        if (users != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(users, dest);
        }
    }

    /// <summary>
    /// Fills a UserList from the reader. Only field 1 is recognized, and a repeated field 1
    /// overwrites the earlier string.
    /// </summary>
    private static global::UserList Read(global::UserList __instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            // With only one known field, a plain comparison replaces the switch used by the other
            // Read methods. The control flow is otherwise the same.
            if (num == 1)
            {
                if (__instance == null)
                {
                    global::UserList userList;
                    object reference = userList = new global::UserList();
                    global::ProtoBuf.ProtoReader.NoteObject(reference, source);
                    __instance = userList;
                }
                global::UserList userList2 = __instance;
                // The string is read before the null check, so the field's bytes are consumed even
                // when nothing is assigned.
                string text = source.ReadString();
                if (text != null)
                {
                    userList2.users = text;
                }
                continue;
            }
            // Every other field number takes this path and is skipped after the object is ensured.
            if (__instance == null)
            {
                global::UserList userList3;
                object reference2 = userList3 = new global::UserList();
                global::ProtoBuf.ProtoReader.NoteObject(reference2, source);
                __instance = userList3;
            }
            source.SkipField();
        }
        // An empty message still yields a new, registered UserList.
        if (__instance == null)
        {
            global::UserList userList4;
            object reference3 = userList4 = new global::UserList();
            global::ProtoBuf.ProtoReader.NoteObject(reference3, source);
            __instance = userList4;
        }
        // The result always holds users from the last field-1 entry read, or keeps its earlier
        // value when no such entry was present.
        return __instance;
    }
}
