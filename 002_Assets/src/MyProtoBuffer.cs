/*
 * Implements protobuf-net serialization by hand for several message types as static Read and Write
 * methods on a TypeModel subclass. Each Read loops over field headers until the reader reports
 * none are left, and dispatches on the field number. It creates the target object only when it
 * first needs one, registers it with the reader through NoteObject, and skips unknown fields.
 * Repeated fields are appended to any array the object already holds, so reading into an existing
 * instance merges rather than replaces. Each Write rejects subtypes, omits zero or null scalars,
 * and gives every array element its own field header.
 */
using System;

public sealed partial class MyProtoBuffer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Reads four repeated int fields (1 to 4) into a GeneratedDestroyablesMessage. Each field is
    /// accepted in both packed and unpacked encoding, and if obj is passed in non-null, the values
    /// are merged into it.
    /// </summary>
    private static global::GeneratedDestroyablesMessage Read(global::GeneratedDestroyablesMessage obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        // The switch is the body of the while loop. ReadFieldHeader returns 0 at the end of the
        // message, and every case ends in continue so that the next header is read.
        while((fieldNumber = source.ReadFieldHeader()) > 0) switch(fieldNumber)
        {
            case 1:
            {
                // The object is built on the first field seen and registered with NoteObject
                // before any member is set. A caller-supplied obj is reused as is.
                if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::GeneratedDestroyablesMessage(), source);
                var val = obj;
                // The current array is kept so that new values are appended after it. For example,
                // ids {1,2} followed by wire values 3 and 4 gives {1,2,3,4}.
                var oldVal = val.ids
                    ;
                var newVal = new System.Collections.Generic.List<int>();
                // Packed encoding puts the whole run in one length-delimited item, so the wire
                // type shows as String and the values inside are varints.
                if (source.WireType == global::ProtoBuf.WireType.String) // note: wire-type may have been updated by "packed"
                {
                    var len = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // HasSubValue stays true while bytes remain inside the sub-item opened by
                        // StartSubItem, so this loop consumes exactly the packed run.
                        while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                        {

                            newVal.Add(source.ReadInt32());
                        }
                        // The token returned by StartSubItem must be passed back here to close
                        // that length scope and let the outer loop resume after the run.
                        global::ProtoBuf.ProtoReader.EndSubItem(len, source);
                }
                else
                {
                    // In unpacked form the first header is already consumed by the outer loop.
                    // TryReadFieldHeader takes the next header only if it carries the same field
                    // number, so consecutive values are gathered in one pass. Other headers are
                    // left for the outer loop.
                    var field = source.FieldNumber;
                    do
                    {
                        newVal.Add(source.ReadInt32());
                    } while (source.TryReadFieldHeader(field));
                }
                // The merged array is sized from the old array plus the new values. With oldLen 2
                // and newLen 3, arr has 5 slots: old values fill indexes 0 to 1 and new values
                // fill 2 to 4.
                int oldLen = oldVal == null ? 0 : oldVal.Length; int newLen = newVal.Count;
                int[] arr = new int[oldLen + newLen];
                if (oldLen != 0) oldVal.CopyTo(arr, 0);
                newVal.CopyTo(arr, oldLen);
                // The member is given a new array, and the old array object is only read from.
                if (arr != null) val.ids = arr;
                
                continue;
            }
            // Field 2 fills x by the same packed or unpacked procedure as field 1, appending to
            // the existing x.
            case 2:
            {
                if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::GeneratedDestroyablesMessage(), source);
                var val = obj;
                var oldVal = val.x
                    ;
                var newVal = new System.Collections.Generic.List<int>();
                if (source.WireType == global::ProtoBuf.WireType.String) // note: wire-type may have been updated by "packed"
                {
                    var len = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                        {

                            newVal.Add(source.ReadInt32());
                        }
                        global::ProtoBuf.ProtoReader.EndSubItem(len, source);
                }
                else
                {
                    var field = source.FieldNumber;
                    do
                    {
                        newVal.Add(source.ReadInt32());
                    } while (source.TryReadFieldHeader(field));
                }
                int oldLen = oldVal == null ? 0 : oldVal.Length; int newLen = newVal.Count;
                int[] arr = new int[oldLen + newLen];
                if (oldLen != 0) oldVal.CopyTo(arr, 0);
                newVal.CopyTo(arr, oldLen);
                if (arr != null) val.x = arr;
                
                continue;
            }
            // Field 3 fills y in the same way, appending to any existing y.
            case 3:
            {
                if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::GeneratedDestroyablesMessage(), source);
                var val = obj;
                var oldVal = val.y
                    ;
                var newVal = new System.Collections.Generic.List<int>();
                if (source.WireType == global::ProtoBuf.WireType.String) // note: wire-type may have been updated by "packed"
                {
                    var len = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                        {

                            newVal.Add(source.ReadInt32());
                        }
                        global::ProtoBuf.ProtoReader.EndSubItem(len, source);
                }
                else
                {
                    var field = source.FieldNumber;
                    do
                    {
                        newVal.Add(source.ReadInt32());
                    } while (source.TryReadFieldHeader(field));
                }
                int oldLen = oldVal == null ? 0 : oldVal.Length; int newLen = newVal.Count;
                int[] arr = new int[oldLen + newLen];
                if (oldLen != 0) oldVal.CopyTo(arr, 0);
                newVal.CopyTo(arr, oldLen);
                if (arr != null) val.y = arr;
                
                continue;
            }
            // Field 4 fills type in the same way, appending to any existing type.
            case 4:
            {
                if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::GeneratedDestroyablesMessage(), source);
                var val = obj;
                var oldVal = val.type
                    ;
                var newVal = new System.Collections.Generic.List<int>();
                if (source.WireType == global::ProtoBuf.WireType.String) // note: wire-type may have been updated by "packed"
                {
                    var len = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                        {

                            newVal.Add(source.ReadInt32());
                        }
                        global::ProtoBuf.ProtoReader.EndSubItem(len, source);
                }
                else
                {
                    var field = source.FieldNumber;
                    do
                    {
                        newVal.Add(source.ReadInt32());
                    } while (source.TryReadFieldHeader(field));
                }
                int oldLen = oldVal == null ? 0 : oldVal.Length; int newLen = newVal.Count;
                int[] arr = new int[oldLen + newLen];
                if (oldLen != 0) oldVal.CopyTo(arr, 0);
                newVal.CopyTo(arr, oldLen);
                if (arr != null) val.type = arr;
                
                continue;
            }
            default:
            {
                
                    // An unknown field still forces the object to exist, so input made only of
                    // unknown fields yields a non-null result.
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::GeneratedDestroyablesMessage(), source);
                // SkipField discards the payload according to its wire type, leaving the reader at
                // the next header.
                source.SkipField();
                continue;
            }
        }
        // When the input is empty the loop never runs, so a fresh instance is made here. This
        // method never returns null.
        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::GeneratedDestroyablesMessage(), source);
        return obj;
    }

    /// <summary>
    /// Writes GetAllianceChatMessages as field 1 allianceId (int64), repeated field 2 messages
    /// (strings) and field 3 newMessagesAmount (int32), in that order.
    /// </summary>
    private static void Write(global::GetAllianceChatMessages message, global::ProtoBuf.ProtoWriter dest)
    {
        // Only the exact type is written. A subclass goes to ThrowUnexpectedSubtype, because this
        // writer knows only the declared members.
        if(((object)message).GetType() != typeof(global::GetAllianceChatMessages)) ThrowUnexpectedSubtype(typeof(global::GetAllianceChatMessages), ((object)message).GetType());
        long val;
        string[] arr;
        int val0;
        val = message.allianceId;
        // A zero allianceId produces no bytes, so on reading the member keeps whatever value the
        // object already holds.
        if(val != 0)
        {           

            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(val, dest);
            
        }
        arr = message.messages;
        if(arr != null)
        {           

            // Each string gets its own field 2 header. Null elements are dropped, so {"a", null,
            // "b"} reads back as {"a","b"}.
            foreach (var item in arr)
            {  
                if(item != null)
                {           

                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(item, dest);
                    
                }
            }
            
        }
        // newMessagesAmount follows the same rule: zero is omitted and anything else is written as
        // a varint int32.
        val0 = message.newMessagesAmount;
        if(val0 != 0)
        {           

            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val0, dest);
            
        }
    }

    /// <summary>
    /// Reads GetAllianceChatMessages by field number, mirroring the writer above. Scalars overwrite
    /// the member, and strings append to messages.
    /// </summary>
    private static global::GetAllianceChatMessages Read(global::GetAllianceChatMessages obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0) switch(fieldNumber)
        {
            case 1:
            {
                if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::GetAllianceChatMessages(), source);
                // A scalar field that appears more than once ends up with the last value read.
                obj.allianceId = source.ReadInt64();
                continue;
            }
            case 2:
            {
                if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::GetAllianceChatMessages(), source);
                var val = obj;
                var oldVal = val.messages
                    ;
                string[] newVal;
                var newValTmp = new System.Collections.Generic.List<string>();
                // Strings can only arrive unpacked, so consecutive field 2 headers are collected
                // here through TryReadFieldHeader.
                var field = source.FieldNumber;
                do
                {
                    newValTmp.Add(source.ReadString());
                } while (source.TryReadFieldHeader(field));
                // The strings are appended after any existing messages. With 1 old and 2 new,
                // newVal holds 3 entries with the old one first.
                int oldLen = oldVal == null ? 0 : oldVal.Length; int newLen = newValTmp.Count;
                newVal = new string[oldLen + newLen];
                if (oldLen != 0) oldVal.CopyTo(newVal, 0);
                newValTmp.CopyTo(newVal, oldLen);
                if (newVal != null) val.messages = newVal;
                
                continue;
            }
            case 3:
            {
                if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::GetAllianceChatMessages(), source);
                obj.newMessagesAmount = source.ReadInt32();
                continue;
            }
            default:
            {
                
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::GetAllianceChatMessages(), source);
                source.SkipField();
                continue;
            }
        }
        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::GetAllianceChatMessages(), source);
        return obj;
    }

    /// <summary>
    /// Writes the ten GetAllianceData members as fields 1 to 10. Numbers equal to zero and null
    /// strings are left out.
    /// </summary>
    private static void Write(global::GetAllianceData message, global::ProtoBuf.ProtoWriter dest)
    {
        if(((object)message).GetType() != typeof(global::GetAllianceData)) ThrowUnexpectedSubtype(typeof(global::GetAllianceData), ((object)message).GetType());
        long val;
        string val0;
        string val1;
        int val2;
        int val3;
        int val4;
        int val5;
        // flagFrame and flagBanner are shorts, written with WriteInt16 under a Variant header and
        // read back with ReadInt16.
        short val6;
        short val7;
        int val8;
        val = message.allianceId;
        if(val != 0)
        {           

            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(val, dest);
            
        }
        val0 = message.name;
        // Only null is skipped, so an empty name is still written as a zero-length string.
        if(val0 != null)
        {           

            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val0, dest);
            
        }
        val1 = message.description;
        if(val1 != null)
        {           

            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val1, dest);
            
        }
        val2 = message.battleRank;
        if(val2 != 0)
        {           

            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val2, dest);
            
        }
        val3 = message.type;
        if(val3 != 0)
        {           

            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val3, dest);
            
        }
        val4 = message.minRank;
        if(val4 != 0)
        {           

            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val4, dest);
            
        }
        val5 = message.memberCount;
        if(val5 != 0)
        {           

            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val5, dest);
            
        }
        // Field 8 uses the same zero-skip rule as the int fields, applied to a short.
        val6 = message.flagFrame;
        if(val6 != 0)
        {           

            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt16(val6, dest);
            
        }
        val7 = message.flagBanner;
        if(val7 != 0)
        {           

            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt16(val7, dest);
            
        }
        val8 = message.totalWarBullets;
        if(val8 != 0)
        {           

            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val8, dest);
            
        }
    }

    /// <summary>
    /// Reads GetAllianceData field by field. Every case overwrites its member, so repeated fields
    /// keep the last value.
    /// </summary>
    private static global::GetAllianceData Read(global::GetAllianceData obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0) switch(fieldNumber)
        {
            case 1:
            {
                if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::GetAllianceData(), source);
                obj.allianceId = source.ReadInt64();
                continue;
            }
            case 2:
            {
                if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::GetAllianceData(), source);
                var val = obj;
                var readValue = source.ReadString();
                // The name is replaced only when ReadString gives a non-null value; otherwise the
                // existing name stays.
                if(readValue != null) val.name = readValue;
                continue;
            }
            case 3:
            {
                if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::GetAllianceData(), source);
                var val = obj;
                var readValue = source.ReadString();
                // description follows the same rule as name under field 3.
                if(readValue != null) val.description = readValue;
                continue;
            }
            case 4:
            {
                if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::GetAllianceData(), source);
                obj.battleRank = source.ReadInt32();
                continue;
            }
            case 5:
            {
                if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::GetAllianceData(), source);
                obj.type = source.ReadInt32();
                continue;
            }
            case 6:
            {
                if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::GetAllianceData(), source);
                obj.minRank = source.ReadInt32();
                continue;
            }
            case 7:
            {
                if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::GetAllianceData(), source);
                obj.memberCount = source.ReadInt32();
                continue;
            }
            case 8:
            {
                if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::GetAllianceData(), source);
                // Field 8 is read as a 16-bit value to match WriteInt16 in the writer.
                obj.flagFrame = source.ReadInt16();
                continue;
            }
            case 9:
            {
                if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::GetAllianceData(), source);
                obj.flagBanner = source.ReadInt16();
                continue;
            }
            case 10:
            {
                if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::GetAllianceData(), source);
                // totalWarBullets is field 10, the last one the writer emits.
                obj.totalWarBullets = source.ReadInt32();
                continue;
            }
            default:
            {
                
                    // Unknown fields are skipped after the object is ensured, as in the other
                    // readers.
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::GetAllianceData(), source);
                source.SkipField();
                continue;
            }
        }
        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::GetAllianceData(), source);
        return obj;
    }

    /// <summary>
    /// Writes GetWarInfo: field 1 warId, a set of per-alliance arrays, league, two DateTime values,
    /// and further string and short arrays up to field 13.
    /// </summary>
    private static void Write(global::GetWarInfo message, global::ProtoBuf.ProtoWriter dest)
    {
        if(((object)message).GetType() != typeof(global::GetWarInfo)) ThrowUnexpectedSubtype(typeof(global::GetWarInfo), ((object)message).GetType());
        int val;
        long[] arr;
        string[] arr0;
        int[] arr1;
        int val0;
        string[] arr2;
        int[] arr3;
        System.DateTime val1;
        System.DateTime val2;
        string[] arr4;
        short[] arr5;
        short[] arr6;
        string[] arr7;
        val = message.warId;
        if(val != 0)
        {           

            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            
        }
        arr = message.allianceIds;
        if(arr != null)
        {           

            // Array elements are written unpacked, each with its own header. Zeros inside arrays
            // are written too, unlike scalar zeros.
            foreach (var item in arr)
            {  
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt64(item, dest);
            }
            
        }
        arr0 = message.allianceNames;
        if(arr0 != null)
        {           

            foreach (var item in arr0)
            {  
                // Null names are skipped, so the array read back is shorter than allianceNames by
                // the number of nulls.
                if(item != null)
                {           

                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(item, dest);
                    
                }
            }
            
        }
        // allianceScores go out as one int32 varint per element under field 4.
        arr1 = message.allianceScores;
        if(arr1 != null)
        {           

            foreach (var item in arr1)
            {  
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(item, dest);
            }
            
        }
        val0 = message.league;
        if(val0 != 0)
        {           

            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val0, dest);
            
        }
        // playerScores are strings, written under field 6 with nulls skipped.
        arr2 = message.playerScores;
        if(arr2 != null)
        {           

            foreach (var item in arr2)
            {  
                if(item != null)
                {           

                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(item, dest);
                    
                }
            }
            
        }
        // allianceMemberCounts are written as int32 varints under field 7, zeros included.
        arr3 = message.allianceMemberCounts;
        if(arr3 != null)
        {           

            foreach (var item in arr3)
            {  
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(item, dest);
            }
            
        }
        // Both DateTime fields are written with no default check. They use a String header because
        // BclHelpers writes the value as a length-delimited nested item.
        val1 = message.currentWarEndTime;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.BclHelpers.WriteDateTime(val1, dest);
        val2 = message.nextWarStartTime;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.BclHelpers.WriteDateTime(val2, dest);
        // lastAttacks are strings under field 10, with nulls skipped.
        arr4 = message.lastAttacks;
        if(arr4 != null)
        {           

            foreach (var item in arr4)
            {  
                if(item != null)
                {           

                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(item, dest);
                    
                }
            }
            
        }
        // Short arrays use WriteInt16 per element under Variant headers, fields 11 and 12.
        arr5 = message.allianceFlagFrames;
        if(arr5 != null)
        {           

            foreach (var item in arr5)
            {  
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt16(item, dest);
            }
            
        }
        arr6 = message.allianceFlagBanners;
        if(arr6 != null)
        {           

            foreach (var item in arr6)
            {  
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt16(item, dest);
            }
            
        }
        // allianceAttackDefenseData is the last field, 13: one string per non-null element.
        arr7 = message.allianceAttackDefenseData;
        if(arr7 != null)
        {           

            foreach (var item in arr7)
            {  
                if(item != null)
                {           

                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(item, dest);
                    
                }
            }
            
        }
    }
}
