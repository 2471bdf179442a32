/*
 * Reads and writes three message types in the protobuf wire format through protobuf-net's
 * ProtoReader and ProtoWriter, as static helpers on a TypeModel subclass. Each Read method loops
 * over field headers until the reader reports zero. It creates the target object lazily the first
 * time any field, known or unknown, arrives, and creates an empty one if the stream held no
 * fields, so it does not return null. Passing an existing object merges into it: repeated fields
 * are appended to the arrays it already holds, and absent scalar fields keep their old values. The
 * Write methods reject any runtime type other than the exact message type, then emit fields in
 * ascending number, skipping null references and zero longs.
 */
using System;
using ProtoBuf.Meta;

public sealed partial class MyProtoBuffer : TypeModel
{
    /// <summary>
    /// Fills a FriendsData from the reader, one field header at a time. Fields 1, 2, 3, 5, 12 and
    /// 14 are string arrays; fields 4, 6, 13 and 15 are long arrays; fields 7 to 11 and 16 to 20
    /// are int arrays. Each of them is appended to rather than replaced, so reading into an
    /// instance that already holds values grows its arrays. Any field number above 20 is skipped.
    /// The result is the instance passed in, or the one created here when data was null.
    /// </summary>
    private static FriendsData Read(FriendsData data, global::ProtoBuf.ProtoReader source)
    {
        // num first holds the field number of the current header, and inside each case it is
        // reused as the length of the existing array. The reuse does no harm because the loop
        // condition assigns it afresh before the switch runs again.
        int num;
        // ReadFieldHeader returns zero at the end of the message, which ends the loop. Each case
        // must leave the reader just past its own field, so that this call finds the next header
        // rather than a value.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                // Field 1, a repeated string. The block below is the template that the other
                // string fields (2, 3, 5, 12 and 14) repeat with only the target array changed.
                case 1:
                    {
                        // The instance is created only when a field is actually seen. It is
                        // registered with the reader through NoteObject immediately after
                        // construction, before any of its fields are filled, and every case and
                        // the default branch repeat this same lazy step.
                        if (data == null)
                        {
                            FriendsData o = new FriendsData();
                            global::ProtoBuf.ProtoReader.NoteObject(o, source);
                            data = o;
                        }
                        FriendsData friendsData = data;
                        // Captures the array the object already holds, so the values read below
                        // are placed after it instead of overwriting it.
                        string[] gameCenterIds = friendsData.gameCenterIds;
                        string text2;
                        // A fresh list gathers only the values of this run of the field; the
                        // existing array is merged with it afterwards.
                        global::System.Collections.Generic.List<string> list = new global::System.Collections.Generic.List<string>();
                        // Strings arrive as separate length-delimited entries, each with the same
                        // field number. Remembering that number lets TryReadFieldHeader consume
                        // consecutive entries of this field in one pass. A header for any other
                        // field stops the loop without being consumed, and the outer switch then
                        // handles it.
                        int fieldNumber = source.FieldNumber;
                        // A do-while is used because the header that selected this case has
                        // already been read, so one value is owed before the first check.
                        do
                        {
                            text2 = source.ReadString();
                            list.Add(text2);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        // Length of the existing array, or zero when the field was never set on
                        // this object.
                        if (gameCenterIds == null)
                        {
                            num = 0;
                        }
                        else
                        {
                            num = gameCenterIds.Length;
                        }
                        // Worked example: with two existing entries and three just read, the new
                        // array has length 5. The old values occupy indexes 0 and 1 and the new
                        // ones indexes 2 to 4, keeping stream order. If the same field turns up
                        // again later, after other fields, this case runs again and appends once
                        // more.
                        string[] array3 = new string[num + list.Count];
                        // The copy is skipped when the count is zero, which also covers a null
                        // existing array.
                        if (num != 0)
                        {
                            gameCenterIds.CopyTo(array3, 0);
                        }
                        // The new values are placed at offset num, directly after whatever was
                        // copied in.
                        list.CopyTo(array3, num);
                        string[] array5 = array3;
                        if (array3 != null)
                        {
                            // The field receives a newly allocated array, so a reference a caller
                            // kept to the previous array does not see the appended values.
                            friendsData.gameCenterIds = array5;
                        }
                        // The switch has no break statements; each case ends with continue, which
                        // returns control to the header loop.
                        continue;
                    }
                // Field 2 fills facebookIds with the same gather-then-append steps as field 1.
                case 2:
                    {
                        if (data == null)
                        {
                            FriendsData o2 = new FriendsData();
                            global::ProtoBuf.ProtoReader.NoteObject(o2, source);
                            data = o2;
                        }
                        FriendsData friendsData2 = data;
                        // Existing facebookIds are kept at the front of the merged array.
                        string[] facebookIds = friendsData2.facebookIds;
                        string text3;
                        global::System.Collections.Generic.List<string> list2 = new global::System.Collections.Generic.List<string>();
                        int fieldNumber2 = source.FieldNumber;
                        do
                        {
                            text3 = source.ReadString();
                            list2.Add(text3);
                        }
                        while (source.TryReadFieldHeader(fieldNumber2));
                        if (facebookIds == null)
                        {
                            num = 0;
                        }
                        else
                        {
                            num = facebookIds.Length;
                        }
                        string[] array9 = new string[num + list2.Count];
                        if (num != 0)
                        {
                            facebookIds.CopyTo(array9, 0);
                        }
                        list2.CopyTo(array9, num);
                        string[] array11 = array9;
                        if (array9 != null)
                        {
                            friendsData2.facebookIds = array11;
                        }
                        continue;
                    }
                // Field 3 appends to gcNames the same way.
                case 3:
                    {
                        if (data == null)
                        {
                            FriendsData o3 = new FriendsData();
                            global::ProtoBuf.ProtoReader.NoteObject(o3, source);
                            data = o3;
                        }
                        FriendsData friendsData3 = data;
                        string[] gcNames = friendsData3.gcNames;
                        string text4;
                        global::System.Collections.Generic.List<string> list3 = new global::System.Collections.Generic.List<string>();
                        int fieldNumber3 = source.FieldNumber;
                        do
                        {
                            text4 = source.ReadString();
                            list3.Add(text4);
                        }
                        while (source.TryReadFieldHeader(fieldNumber3));
                        if (gcNames == null)
                        {
                            num = 0;
                        }
                        else
                        {
                            num = gcNames.Length;
                        }
                        string[] array15 = new string[num + list3.Count];
                        if (num != 0)
                        {
                            gcNames.CopyTo(array15, 0);
                        }
                        list3.CopyTo(array15, num);
                        string[] array17 = array15;
                        if (array15 != null)
                        {
                            friendsData3.gcNames = array17;
                        }
                        continue;
                    }
                // Field 4 is the first numeric array, a long array, and it introduces the
                // two-encoding read that fields 6, 13 and 15 repeat for longs and fields 7 to 11
                // and 16 to 20 repeat for ints.
                case 4:
                    {
                        if (data == null)
                        {
                            FriendsData o4 = new FriendsData();
                            global::ProtoBuf.ProtoReader.NoteObject(o4, source);
                            data = o4;
                        }
                        FriendsData friendsData4 = data;
                        long[] gcUserIds = friendsData4.gcUserIds;
                        global::System.Collections.Generic.List<long> list4 = new global::System.Collections.Generic.List<long>();
                        // A repeated numeric field may arrive in either of two forms. If the
                        // header's wire type is anything but String, the values are individual
                        // entries, each with its own header. If it is String, they are packed into
                        // one length-delimited block.
                        if (source.WireType != global::ProtoBuf.WireType.String)
                        {
                            // Unpacked form: read one value, then keep going while the next header
                            // carries the same field number, as in the string cases.
                            int fieldNumber4 = source.FieldNumber;
                            do
                            {
                                list4.Add(source.ReadInt64());
                            }
                            while (source.TryReadFieldHeader(fieldNumber4));
                        }
                        else
                        {
                            // Packed form: StartSubItem enters the block and returns a token that
                            // EndSubItem needs in order to restore the outer message's bounds.
                            // HasSubValue, given Variant, reports whether another varint remains
                            // before the block ends. For example, a block of three varints yields
                            // three ReadInt64 calls, and then HasSubValue returns false.
                            global::ProtoBuf.SubItemToken token4 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                                list4.Add(source.ReadInt64());
                            }
                            // EndSubItem must be called with the same token once the block is
                            // drained, before the outer loop reads the next header.
                            global::ProtoBuf.ProtoReader.EndSubItem(token4, source);
                        }
                        // Both branches feed the same list, so the merge is identical whether
                        // values arrived packed, unpacked, or mixed across several occurrences of
                        // field 4.
                        num = (gcUserIds == null) ? 0 : gcUserIds.Length;
                        // Same sizing rule as the string fields: old length plus newly read count.
                        // For example, 0 existing ids and 4 read gives an array of 4.
                        long[] array20 = new long[num + list4.Count];
                        if (num != 0)
                        {
                            gcUserIds.CopyTo(array20, 0);
                        }
                        list4.CopyTo(array20, num);
                        long[] array21 = array20;
                        if (array20 != null)
                        {
                            friendsData4.gcUserIds = array21;
                        }
                        continue;
                    }
                // Field 5 appends to gcAllianceNames; strings take only the repeated-header path,
                // with no packed branch.
                case 5:
                    {
                        if (data == null)
                        {
                            FriendsData o5 = new FriendsData();
                            global::ProtoBuf.ProtoReader.NoteObject(o5, source);
                            data = o5;
                        }
                        FriendsData friendsData5 = data;
                        string[] gcAllianceNames = friendsData5.gcAllianceNames;
                        string text5;
                        global::System.Collections.Generic.List<string> list5 = new global::System.Collections.Generic.List<string>();
                        int fieldNumber5 = source.FieldNumber;
                        do
                        {
                            text5 = source.ReadString();
                            list5.Add(text5);
                        }
                        while (source.TryReadFieldHeader(fieldNumber5));
                        if (gcAllianceNames == null)
                        {
                            num = 0;
                        }
                        else
                        {
                            num = gcAllianceNames.Length;
                        }
                        string[] array24 = new string[num + list5.Count];
                        if (num != 0)
                        {
                            gcAllianceNames.CopyTo(array24, 0);
                        }
                        list5.CopyTo(array24, num);
                        string[] array26 = array24;
                        if (array24 != null)
                        {
                            friendsData5.gcAllianceNames = array26;
                        }
                        continue;
                    }
                // Field 6 reads longs into gcAllianceIds, accepting either packed or unpacked
                // form.
                case 6:
                    {
                        if (data == null)
                        {
                            FriendsData o6 = new FriendsData();
                            global::ProtoBuf.ProtoReader.NoteObject(o6, source);
                            data = o6;
                        }
                        FriendsData friendsData6 = data;
                        long[] gcAllianceIds = friendsData6.gcAllianceIds;
                        global::System.Collections.Generic.List<long> list6 = new global::System.Collections.Generic.List<long>();
                        // Same wire-type test as field 4; only the target array differs.
                        if (source.WireType != global::ProtoBuf.WireType.String)
                        {
                            int fieldNumber6 = source.FieldNumber;
                            do
                            {
                                list6.Add(source.ReadInt64());
                            }
                            while (source.TryReadFieldHeader(fieldNumber6));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken token6 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                                list6.Add(source.ReadInt64());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token6, source);
                        }
                        num = (gcAllianceIds == null) ? 0 : gcAllianceIds.Length;
                        long[] array29 = new long[num + list6.Count];
                        if (num != 0)
                        {
                            gcAllianceIds.CopyTo(array29, 0);
                        }
                        list6.CopyTo(array29, num);
                        long[] array30 = array29;
                        if (array29 != null)
                        {
                            friendsData6.gcAllianceIds = array30;
                        }
                        continue;
                    }
                // Field 7 is the first int array. It follows the same two-form read as the long
                // fields, but each value goes through ReadInt32 into an int list.
                case 7:
                    {
                        if (data == null)
                        {
                            FriendsData o7 = new FriendsData();
                            global::ProtoBuf.ProtoReader.NoteObject(o7, source);
                            data = o7;
                        }
                        FriendsData friendsData7 = data;
                        int[] gcAllianceStatuses = friendsData7.gcAllianceStatuses;
                        global::System.Collections.Generic.List<int> list7 = new global::System.Collections.Generic.List<int>();
                        if (source.WireType != global::ProtoBuf.WireType.String)
                        {
                            int fieldNumber7 = source.FieldNumber;
                            do
                            {
                                // ReadInt32 here and ReadInt64 in the long cases decide the
                                // element type of the list and of the merged array.
                                list7.Add(source.ReadInt32());
                            }
                            while (source.TryReadFieldHeader(fieldNumber7));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken token7 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                                list7.Add(source.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token7, source);
                        }
                        num = (gcAllianceStatuses == null) ? 0 : gcAllianceStatuses.Length;
                        int[] array33 = new int[num + list7.Count];
                        if (num != 0)
                        {
                            gcAllianceStatuses.CopyTo(array33, 0);
                        }
                        list7.CopyTo(array33, num);
                        int[] array34 = array33;
                        if (array33 != null)
                        {
                            friendsData7.gcAllianceStatuses = array34;
                        }
                        continue;
                    }
                // Field 8 appends to gcBattleRanks using the int pattern of field 7.
                case 8:
                    {
                        if (data == null)
                        {
                            FriendsData o8 = new FriendsData();
                            global::ProtoBuf.ProtoReader.NoteObject(o8, source);
                            data = o8;
                        }
                        FriendsData friendsData8 = data;
                        int[] gcBattleRanks = friendsData8.gcBattleRanks;
                        global::System.Collections.Generic.List<int> list8 = new global::System.Collections.Generic.List<int>();
                        if (source.WireType != global::ProtoBuf.WireType.String)
                        {
                            int fieldNumber8 = source.FieldNumber;
                            do
                            {
                                list8.Add(source.ReadInt32());
                            }
                            while (source.TryReadFieldHeader(fieldNumber8));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken token8 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                                list8.Add(source.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token8, source);
                        }
                        num = (gcBattleRanks == null) ? 0 : gcBattleRanks.Length;
                        int[] array37 = new int[num + list8.Count];
                        if (num != 0)
                        {
                            gcBattleRanks.CopyTo(array37, 0);
                        }
                        list8.CopyTo(array37, num);
                        int[] array38 = array37;
                        if (array37 != null)
                        {
                            friendsData8.gcBattleRanks = array38;
                        }
                        continue;
                    }
                // Field 9 appends to gcLevels using the same int pattern.
                case 9:
                    {
                        if (data == null)
                        {
                            FriendsData o9 = new FriendsData();
                            global::ProtoBuf.ProtoReader.NoteObject(o9, source);
                            data = o9;
                        }
                        FriendsData friendsData9 = data;
                        int[] gcLevels = friendsData9.gcLevels;
                        global::System.Collections.Generic.List<int> list9 = new global::System.Collections.Generic.List<int>();
                        if (source.WireType != global::ProtoBuf.WireType.String)
                        {
                            int fieldNumber9 = source.FieldNumber;
                            do
                            {
                                list9.Add(source.ReadInt32());
                            }
                            while (source.TryReadFieldHeader(fieldNumber9));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken token9 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                                list9.Add(source.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token9, source);
                        }
                        num = (gcLevels == null) ? 0 : gcLevels.Length;
                        int[] array41 = new int[num + list9.Count];
                        if (num != 0)
                        {
                            gcLevels.CopyTo(array41, 0);
                        }
                        list9.CopyTo(array41, num);
                        int[] array42 = array41;
                        if (array41 != null)
                        {
                            friendsData9.gcLevels = array42;
                        }
                        continue;
                    }
                // Field 10 appends to gcAllianceFrames using the same int pattern.
                case 10:
                    {
                        if (data == null)
                        {
                            FriendsData o10 = new FriendsData();
                            global::ProtoBuf.ProtoReader.NoteObject(o10, source);
                            data = o10;
                        }
                        FriendsData friendsData10 = data;
                        int[] gcAllianceFrames = friendsData10.gcAllianceFrames;
                        global::System.Collections.Generic.List<int> list10 = new global::System.Collections.Generic.List<int>();
                        if (source.WireType != global::ProtoBuf.WireType.String)
                        {
                            int fieldNumber10 = source.FieldNumber;
                            do
                            {
                                list10.Add(source.ReadInt32());
                            }
                            while (source.TryReadFieldHeader(fieldNumber10));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken token10 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                                list10.Add(source.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token10, source);
                        }
                        num = (gcAllianceFrames == null) ? 0 : gcAllianceFrames.Length;
                        int[] array45 = new int[num + list10.Count];
                        if (num != 0)
                        {
                            gcAllianceFrames.CopyTo(array45, 0);
                        }
                        list10.CopyTo(array45, num);
                        int[] array46 = array45;
                        if (array45 != null)
                        {
                            friendsData10.gcAllianceFrames = array46;
                        }
                        continue;
                    }
                // Field 11 appends to gcAllianceBanners, the last of the int fields in this first
                // group.
                case 11:
                    {
                        if (data == null)
                        {
                            FriendsData o11 = new FriendsData();
                            global::ProtoBuf.ProtoReader.NoteObject(o11, source);
                            data = o11;
                        }
                        FriendsData friendsData11 = data;
                        int[] gcAllianceBanners = friendsData11.gcAllianceBanners;
                        global::System.Collections.Generic.List<int> list11 = new global::System.Collections.Generic.List<int>();
                        if (source.WireType != global::ProtoBuf.WireType.String)
                        {
                            int fieldNumber11 = source.FieldNumber;
                            do
                            {
                                list11.Add(source.ReadInt32());
                            }
                            while (source.TryReadFieldHeader(fieldNumber11));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken token11 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                                list11.Add(source.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token11, source);
                        }
                        num = (gcAllianceBanners == null) ? 0 : gcAllianceBanners.Length;
                        int[] array49 = new int[num + list11.Count];
                        if (num != 0)
                        {
                            gcAllianceBanners.CopyTo(array49, 0);
                        }
                        list11.CopyTo(array49, num);
                        int[] array50 = array49;
                        if (array49 != null)
                        {
                            friendsData11.gcAllianceBanners = array50;
                        }
                        continue;
                    }
                // Field 12 returns to the string pattern, appending to facebookNames.
                case 12:
                    {
                        if (data == null)
                        {
                            FriendsData o12 = new FriendsData();
                            global::ProtoBuf.ProtoReader.NoteObject(o12, source);
                            data = o12;
                        }
                        FriendsData friendsData12 = data;
                        string[] facebookNames = friendsData12.facebookNames;
                        string text6;
                        global::System.Collections.Generic.List<string> list12 = new global::System.Collections.Generic.List<string>();
                        int fieldNumber12 = source.FieldNumber;
                        // Each entry is read as its own string; the loop ends at the first header
                        // with another field number or at the end of the message.
                        do
                        {
                            text6 = source.ReadString();
                            list12.Add(text6);
                        }
                        while (source.TryReadFieldHeader(fieldNumber12));
                        if (facebookNames == null)
                        {
                            num = 0;
                        }
                        else
                        {
                            num = facebookNames.Length;
                        }
                        string[] array54 = new string[num + list12.Count];
                        if (num != 0)
                        {
                            facebookNames.CopyTo(array54, 0);
                        }
                        list12.CopyTo(array54, num);
                        string[] array56 = array54;
                        if (array54 != null)
                        {
                            friendsData12.facebookNames = array56;
                        }
                        continue;
                    }
                // Field 13 appends longs to facebookUserIds, accepting packed or unpacked input as
                // in field 4.
                case 13:
                    {
                        if (data == null)
                        {
                            FriendsData o13 = new FriendsData();
                            global::ProtoBuf.ProtoReader.NoteObject(o13, source);
                            data = o13;
                        }
                        FriendsData friendsData13 = data;
                        long[] facebookUserIds = friendsData13.facebookUserIds;
                        global::System.Collections.Generic.List<long> list13 = new global::System.Collections.Generic.List<long>();
                        if (source.WireType != global::ProtoBuf.WireType.String)
                        {
                            int fieldNumber13 = source.FieldNumber;
                            do
                            {
                                list13.Add(source.ReadInt64());
                            }
                            while (source.TryReadFieldHeader(fieldNumber13));
                        }
                        else
                        {
                            // The packed block's length bounds this inner loop, so reading stops
                            // at the block's end and not at the end of the message.
                            global::ProtoBuf.SubItemToken token13 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                                list13.Add(source.ReadInt64());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token13, source);
                        }
                        num = (facebookUserIds == null) ? 0 : facebookUserIds.Length;
                        long[] array59 = new long[num + list13.Count];
                        if (num != 0)
                        {
                            facebookUserIds.CopyTo(array59, 0);
                        }
                        list13.CopyTo(array59, num);
                        long[] array60 = array59;
                        if (array59 != null)
                        {
                            friendsData13.facebookUserIds = array60;
                        }
                        continue;
                    }
                // Field 14 appends strings to facebookAllianceNames.
                case 14:
                    {
                        if (data == null)
                        {
                            FriendsData o14 = new FriendsData();
                            global::ProtoBuf.ProtoReader.NoteObject(o14, source);
                            data = o14;
                        }
                        FriendsData friendsData14 = data;
                        string[] facebookAllianceNames = friendsData14.facebookAllianceNames;
                        string text7;
                        global::System.Collections.Generic.List<string> list14 = new global::System.Collections.Generic.List<string>();
                        int fieldNumber14 = source.FieldNumber;
                        do
                        {
                            text7 = source.ReadString();
                            list14.Add(text7);
                        }
                        while (source.TryReadFieldHeader(fieldNumber14));
                        if (facebookAllianceNames == null)
                        {
                            num = 0;
                        }
                        else
                        {
                            num = facebookAllianceNames.Length;
                        }
                        string[] array63 = new string[num + list14.Count];
                        if (num != 0)
                        {
                            facebookAllianceNames.CopyTo(array63, 0);
                        }
                        list14.CopyTo(array63, num);
                        string[] array65 = array63;
                        if (array63 != null)
                        {
                            friendsData14.facebookAllianceNames = array65;
                        }
                        continue;
                    }
                // Field 15 appends longs to facebookAllianceIds.
                case 15:
                    {
                        if (data == null)
                        {
                            FriendsData o15 = new FriendsData();
                            global::ProtoBuf.ProtoReader.NoteObject(o15, source);
                            data = o15;
                        }
                        FriendsData friendsData15 = data;
                        long[] facebookAllianceIds = friendsData15.facebookAllianceIds;
                        global::System.Collections.Generic.List<long> list15 = new global::System.Collections.Generic.List<long>();
                        if (source.WireType != global::ProtoBuf.WireType.String)
                        {
                            int fieldNumber15 = source.FieldNumber;
                            do
                            {
                                list15.Add(source.ReadInt64());
                            }
                            while (source.TryReadFieldHeader(fieldNumber15));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken token15 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                                list15.Add(source.ReadInt64());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token15, source);
                        }
                        num = (facebookAllianceIds == null) ? 0 : facebookAllianceIds.Length;
                        long[] array68 = new long[num + list15.Count];
                        if (num != 0)
                        {
                            facebookAllianceIds.CopyTo(array68, 0);
                        }
                        list15.CopyTo(array68, num);
                        long[] array69 = array68;
                        if (array68 != null)
                        {
                            friendsData15.facebookAllianceIds = array69;
                        }
                        continue;
                    }
                // Fields 16 to 20 mirror fields 7 to 11 as int arrays. This one appends to
                // facebookAllianceStatuses.
                case 16:
                    {
                        if (data == null)
                        {
                            FriendsData o16 = new FriendsData();
                            global::ProtoBuf.ProtoReader.NoteObject(o16, source);
                            data = o16;
                        }
                        FriendsData friendsData16 = data;
                        int[] facebookAllianceStatuses = friendsData16.facebookAllianceStatuses;
                        global::System.Collections.Generic.List<int> list16 = new global::System.Collections.Generic.List<int>();
                        if (source.WireType != global::ProtoBuf.WireType.String)
                        {
                            int fieldNumber16 = source.FieldNumber;
                            do
                            {
                                list16.Add(source.ReadInt32());
                            }
                            while (source.TryReadFieldHeader(fieldNumber16));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken token16 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                                list16.Add(source.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token16, source);
                        }
                        num = (facebookAllianceStatuses == null) ? 0 : facebookAllianceStatuses.Length;
                        int[] array72 = new int[num + list16.Count];
                        if (num != 0)
                        {
                            facebookAllianceStatuses.CopyTo(array72, 0);
                        }
                        list16.CopyTo(array72, num);
                        int[] array73 = array72;
                        if (array72 != null)
                        {
                            friendsData16.facebookAllianceStatuses = array73;
                        }
                        continue;
                    }
                // Field 17 appends to facebookBattleRanks.
                case 17:
                    {
                        if (data == null)
                        {
                            FriendsData o17 = new FriendsData();
                            global::ProtoBuf.ProtoReader.NoteObject(o17, source);
                            data = o17;
                        }
                        FriendsData friendsData17 = data;
                        int[] facebookBattleRanks = friendsData17.facebookBattleRanks;
                        global::System.Collections.Generic.List<int> list17 = new global::System.Collections.Generic.List<int>();
                        if (source.WireType != global::ProtoBuf.WireType.String)
                        {
                            int fieldNumber17 = source.FieldNumber;
                            do
                            {
                                list17.Add(source.ReadInt32());
                            }
                            while (source.TryReadFieldHeader(fieldNumber17));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken token17 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                                list17.Add(source.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token17, source);
                        }
                        num = (facebookBattleRanks == null) ? 0 : facebookBattleRanks.Length;
                        int[] array76 = new int[num + list17.Count];
                        if (num != 0)
                        {
                            facebookBattleRanks.CopyTo(array76, 0);
                        }
                        list17.CopyTo(array76, num);
                        int[] array77 = array76;
                        if (array76 != null)
                        {
                            friendsData17.facebookBattleRanks = array77;
                        }
                        continue;
                    }
                // Field 18 appends to facebookLevels.
                case 18:
                    {
                        if (data == null)
                        {
                            FriendsData o18 = new FriendsData();
                            global::ProtoBuf.ProtoReader.NoteObject(o18, source);
                            data = o18;
                        }
                        FriendsData friendsData18 = data;
                        int[] facebookLevels = friendsData18.facebookLevels;
                        global::System.Collections.Generic.List<int> list18 = new global::System.Collections.Generic.List<int>();
                        if (source.WireType != global::ProtoBuf.WireType.String)
                        {
                            int fieldNumber18 = source.FieldNumber;
                            do
                            {
                                list18.Add(source.ReadInt32());
                            }
                            while (source.TryReadFieldHeader(fieldNumber18));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken token18 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                                list18.Add(source.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token18, source);
                        }
                        num = (facebookLevels == null) ? 0 : facebookLevels.Length;
                        int[] array80 = new int[num + list18.Count];
                        if (num != 0)
                        {
                            facebookLevels.CopyTo(array80, 0);
                        }
                        list18.CopyTo(array80, num);
                        int[] array81 = array80;
                        if (array80 != null)
                        {
                            friendsData18.facebookLevels = array81;
                        }
                        continue;
                    }
                // Field 19 appends to facebookAllianceFrames.
                case 19:
                    {
                        if (data == null)
                        {
                            FriendsData o19 = new FriendsData();
                            global::ProtoBuf.ProtoReader.NoteObject(o19, source);
                            data = o19;
                        }
                        FriendsData friendsData19 = data;
                        int[] facebookAllianceFrames = friendsData19.facebookAllianceFrames;
                        global::System.Collections.Generic.List<int> list19 = new global::System.Collections.Generic.List<int>();
                        if (source.WireType != global::ProtoBuf.WireType.String)
                        {
                            int fieldNumber19 = source.FieldNumber;
                            do
                            {
                                list19.Add(source.ReadInt32());
                            }
                            while (source.TryReadFieldHeader(fieldNumber19));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken token19 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                                list19.Add(source.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token19, source);
                        }
                        num = (facebookAllianceFrames == null) ? 0 : facebookAllianceFrames.Length;
                        int[] array84 = new int[num + list19.Count];
                        if (num != 0)
                        {
                            facebookAllianceFrames.CopyTo(array84, 0);
                        }
                        list19.CopyTo(array84, num);
                        int[] array85 = array84;
                        if (array84 != null)
                        {
                            friendsData19.facebookAllianceFrames = array85;
                        }
                        continue;
                    }
                // Field 20 appends to facebookAllianceBanners, the highest field number this
                // reader recognises.
                case 20:
                    {
                        if (data == null)
                        {
                            FriendsData o20 = new FriendsData();
                            global::ProtoBuf.ProtoReader.NoteObject(o20, source);
                            data = o20;
                        }
                        FriendsData friendsData20 = data;
                        int[] facebookAllianceBanners = friendsData20.facebookAllianceBanners;
                        global::System.Collections.Generic.List<int> list20 = new global::System.Collections.Generic.List<int>();
                        if (source.WireType != global::ProtoBuf.WireType.String)
                        {
                            int fieldNumber20 = source.FieldNumber;
                            do
                            {
                                list20.Add(source.ReadInt32());
                            }
                            while (source.TryReadFieldHeader(fieldNumber20));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken token20 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                                list20.Add(source.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token20, source);
                        }
                        num = (facebookAllianceBanners == null) ? 0 : facebookAllianceBanners.Length;
                        int[] array88 = new int[num + list20.Count];
                        if (num != 0)
                        {
                            facebookAllianceBanners.CopyTo(array88, 0);
                        }
                        list20.CopyTo(array88, num);
                        int[] array89 = array88;
                        if (array88 != null)
                        {
                            friendsData20.facebookAllianceBanners = array89;
                        }
                        continue;
                    }
                // An unrecognised field still triggers creation of the instance, so a message
                // holding only unknown fields yields an empty FriendsData rather than null.
                default:
                    if (data == null)
                    {
                        FriendsData o21 = new FriendsData();
                        global::ProtoBuf.ProtoReader.NoteObject(o21, source);
                        data = o21;
                    }
                    // SkipField advances past the value according to its wire type, so the next
                    // ReadFieldHeader starts on a header boundary.
                    source.SkipField();
                    continue;
            }
        }
        // Reached with data still null only when the message had no fields and no instance was
        // passed in. An empty object is created and registered so the method does not return null.
        if (data == null)
        {
            FriendsData o22 = new FriendsData();
            global::ProtoBuf.ProtoReader.NoteObject(o22, source);
            data = o22;
        }
        return data;
    }

    /// <summary>
    /// Writes a GameCenterIDMessage as up to three fields, in the order 1, 2, 3, with values that
    /// the Read method below maps back onto the same members.
    /// </summary>
    private static void Write(GameCenterIDMessage messageType, global::ProtoBuf.ProtoWriter dest)
    {
        // The exact-type check runs before anything is written, so a subclass instance is rejected
        // through ThrowUnexpectedSubtype and emits no partial output. A null messageType fails at
        // the GetType call itself.
        if (((object)messageType).GetType() != typeof(GameCenterIDMessage))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(GameCenterIDMessage), ((object)messageType).GetType());
        }
        string gameCenterId = messageType.gameCenterId;
        // A null id writes nothing for field 1. Reading such a message back leaves gameCenterId at
        // whatever the target object already held.
        if (gameCenterId != null)
        {
            // String wire type means a length prefix followed by the encoded text.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(gameCenterId, dest);
        }
        long newUserId = messageType.newUserId;
        // Only exactly 0 is omitted; negative and positive values are both written. An absent
        // field 2 leaves newUserId unchanged on read, which is 0 on a fresh object, so 0 survives
        // a round trip.
        if (newUserId != 0L)
        {
            // The Variant wire type here matches the ReadInt64 used for field 2 in the Read
            // method.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(newUserId, dest);
        }
        long newAdditionalId = messageType.newAdditionalId;
        // Same zero-skipping rule as newUserId, applied to field 3.
        if (newAdditionalId != 0L)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(newAdditionalId, dest);
        }
    }

    /// <summary>
    /// Counterpart of the Write above. Fields 1 to 3 map to gameCenterId, newUserId and
    /// newAdditionalId, and any other field number falls out of the switch to the skip path. A
    /// repeated occurrence of a field overwrites the earlier value instead of appending, unlike the
    /// array fields of FriendsData.
    /// </summary>
    private static GameCenterIDMessage Read(GameCenterIDMessage data, global::ProtoBuf.ProtoReader source)
    {
        int num;
        // Same header loop as the FriendsData reader: a zero header ends it.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (data == null)
                    {
                        GameCenterIDMessage o = new GameCenterIDMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(o, source);
                        data = o;
                    }
                    // Field 1: the object is created on first use, then the string is read.
                    GameCenterIDMessage gameCenterIDMessage = data;
                    string text = source.ReadString();
                    // Only a non-null string replaces the current gameCenterId; otherwise the
                    // previous value stays.
                    if (text != null)
                    {
                        gameCenterIDMessage.gameCenterId = text;
                    }
                    continue;
                }
                case 2:
                {
                    if (data == null)
                    {
                        GameCenterIDMessage o2 = new GameCenterIDMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(o2, source);
                        data = o2;
                    }
                    // Field 2 is assigned directly from the varint, so the last occurrence in the
                    // stream wins.
                    data.newUserId = source.ReadInt64();
                    continue;
                }
                case 3:
                {
                    if (data == null)
                    {
                        GameCenterIDMessage o3 = new GameCenterIDMessage();
                        global::ProtoBuf.ProtoReader.NoteObject(o3, source);
                        data = o3;
                    }
                    // Field 3 likewise keeps the last value read.
                    data.newAdditionalId = source.ReadInt64();
                    continue;
                }
            }
            // Unknown field numbers leave the switch without hitting a continue and land here. The
            // object is still created, so the result is non-null, and SkipField moves past the
            // unread value.
            if (data == null)
            {
                GameCenterIDMessage o4 = new GameCenterIDMessage();
                global::ProtoBuf.ProtoReader.NoteObject(o4, source);
                data = o4;
            }
            source.SkipField();
        }
        // Covers a message with no fields at all, returning a fresh registered object instead of
        // null.
        if (data == null)
        {
            GameCenterIDMessage o5 = new GameCenterIDMessage();
            global::ProtoBuf.ProtoReader.NoteObject(o5, source);
            data = o5;
        }
        return data;
    }

    /// <summary>
    /// Writes four int arrays (ids, x, y and type) as repeated fields 1 to 4, in that order. Each
    /// element gets its own header, which is the unpacked encoding. Each array is written
    /// independently of the others' lengths, and a null array simply contributes no entries.
    /// </summary>
    private static void Write(GeneratedDestroyablesMessage messageType, global::ProtoBuf.ProtoWriter dest)
    {
        // Same exact-type guard as the GameCenterIDMessage writer; it runs before any field is
        // emitted.
        if (((object)messageType).GetType() != typeof(GeneratedDestroyablesMessage))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(GeneratedDestroyablesMessage), ((object)messageType).GetType());
        }
        int[] ids = messageType.ids;
        // A null array is skipped. An empty array also writes nothing, so on the wire the two
        // cannot be told apart.
        if (ids != null)
        {
            // Example: ids = {5, 8} emits header 1, varint 5, header 1, varint 8. All of field 1's
            // entries are written before any of field 2's.
            for (int i = 0; i < ids.Length; i++)
            {
                int value = ids[i];
                // The header is repeated for every element because the values are written
                // unpacked. A reader that accepts both forms, as the int fields of the FriendsData
                // reader do, collects them into one list.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
        }
        // Field 2 takes the x values with the same per-element header pattern.
        int[] x = messageType.x;
        if (x != null)
        {
            for (int j = 0; j < x.Length; j++)
            {
                int value2 = x[j];
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(value2, dest);
            }
        }
        // Field 3 takes the y values, one header and one varint per element.
        int[] y = messageType.y;
        if (y != null)
        {
            for (int k = 0; k < y.Length; k++)
            {
                int value3 = y[k];
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(value3, dest);
            }
        }
        // Field 4 takes the type values and is the last field this writer emits.
        int[] type = messageType.type;
        if (type != null)
        {
            for (int m = 0; m < type.Length; m++)
            {
                int value4 = type[m];
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(value4, dest);
            }
        }
    }
}
