/*
 * Converts several message types to and from the protobuf wire format using protobuf-net's
 * low-level ProtoReader and ProtoWriter, with one static Write or Read method per type inside a
 * partial TypeModel. Each Read loops over field headers until the reader reports the end of the
 * message. It creates the target object lazily, so a caller can pass an existing instance to merge
 * into, or null to get a new one. Repeated fields are appended to any array the target already
 * holds, and unknown field numbers are skipped. Each Write leaves out null strings, zero numbers
 * and false flags, but it always writes DateTime fields, so each Read must leave defaults in place
 * for fields that never arrive.
 */
using System;
using System.Collections.Generic;

public sealed partial class MyProtoBuffer : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Fills a GetWarInfo from the reader, or merges into the passed instance when it is not null.
    /// Scalar fields (1, 5, 8, 9) are overwritten by the last occurrence in the stream. Array
    /// fields (2, 3, 4, 6, 7, 10, 11, 12, 13) grow by appending, so reading two chunks of the same
    /// message into one object concatenates their lists. The return value is the instance that was
    /// filled, which is a new object when value was null.
    /// </summary>
    private static GetWarInfo Read(GetWarInfo value, ProtoBuf.ProtoReader reader) {
        int field;
        // ReadFieldHeader returns the next field number, or 0 once the message or sub-message is
        // exhausted, which ends the loop. The switch then picks how to decode based only on that
        // number.
        while ((field = reader.ReadFieldHeader()) > 0) {
            switch (field) {
                case 1:
                    // Each case creates the instance only when the first field actually arrives,
                    // then registers it with the reader through NoteObject before any of its
                    // fields are assigned. Every case repeats this block, so the order in which
                    // fields appear on the wire does not matter.
                    if (value == null) {
                        GetWarInfo created = new GetWarInfo();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.warId = reader.ReadInt32();
                    break;
                case 2:
                    if (value == null) {
                        GetWarInfo created = new GetWarInfo();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // The current array is captured before reading so that the new elements can be
                    // appended after it rather than replacing it.
                    GetWarInfo idsTarget = value;
                    long[] oldIds = idsTarget.allianceIds;
                    List<long> newIds = new List<long>();
                    // Numeric repeated fields may arrive in either encoding. Unpacked means one
                    // header per element, each with the Variant wire type. Packed means a single
                    // length-delimited block, which has the String wire type. This check accepts
                    // both, so the reader works with writers that use either style.
                    if (reader.WireType != ProtoBuf.WireType.String) {
                        // The field number is saved so that TryReadFieldHeader can consume the
                        // next header only when it repeats this same field. For example, headers
                        // 2, 2, 2, 5 read three ids here and leave header 5 for the outer loop.
                        int idsField = reader.FieldNumber;
                        do {
                            newIds.Add(reader.ReadInt64());
                        } while (reader.TryReadFieldHeader(idsField));
                    } else {
                        // Packed path: StartSubItem enters the length-delimited block. HasSubValue
                        // keeps returning true while bytes remain inside it, and EndSubItem must
                        // be called with the same token to return the reader to the enclosing
                        // message.
                        ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader)) {
                            newIds.Add(reader.ReadInt64());
                        }
                        ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                    }
                    // A null existing array counts as length 0. Example: oldIds = {5, 7} and a
                    // packed block holding 9 and 11 gives idsLength = 2, a four-element mergedIds,
                    // {5, 7} copied to index 0 and {9, 11} copied from index 2, so the result is
                    // {5, 7, 9, 11}.
                    int idsLength = ((oldIds != null) ? oldIds.Length : 0);
                    // The merged array is sized exactly to old plus new, so the field ends up as a
                    // plain array with no spare slots. When nothing was read and there was no old
                    // array, the field receives an empty array.
                    long[] mergedIds = new long[idsLength + newIds.Count];
                    if (idsLength != 0) {
                        oldIds.CopyTo(mergedIds, 0);
                    }
                    newIds.CopyTo(mergedIds, idsLength);
                    long[] ids = mergedIds;
                    if (mergedIds != null) {
                        idsTarget.allianceIds = ids;
                    }
                    break;
                case 3:
                    if (value == null) {
                        GetWarInfo created = new GetWarInfo();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Alliance names are strings, which protobuf cannot pack. Only the
                    // repeated-header form is handled here: one length-delimited string per header
                    // for field 3.
                    GetWarInfo namesTarget = value;
                    string[] oldNames = namesTarget.allianceNames;
                    List<string> newNames = new List<string>();
                    // The do-while reads the value belonging to the header already consumed by the
                    // outer loop before it looks for more. TryReadFieldHeader then keeps pulling
                    // consecutive field-3 entries.
                    int namesField = reader.FieldNumber;
                    do {
                        newNames.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(namesField));
                    // This uses the same append rule as the ids: existing names stay first, and
                    // names from this read follow in wire order.
                    int namesLength = ((oldNames != null) ? oldNames.Length : 0);
                    string[] mergedNames = new string[namesLength + newNames.Count];
                    if (namesLength != 0) {
                        oldNames.CopyTo(mergedNames, 0);
                    }
                    newNames.CopyTo(mergedNames, namesLength);
                    string[] names = mergedNames;
                    if (mergedNames != null) {
                        namesTarget.allianceNames = names;
                    }
                    break;
                case 4:
                    if (value == null) {
                        GetWarInfo created = new GetWarInfo();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Scores use the same dual packed/unpacked handling as field 2, but each
                    // element is decoded as a 32-bit varint.
                    GetWarInfo scoresTarget = value;
                    int[] oldScores = scoresTarget.allianceScores;
                    List<int> newScores = new List<int>();
                    if (reader.WireType != ProtoBuf.WireType.String) {
                        int scoresField = reader.FieldNumber;
                        do {
                            newScores.Add(reader.ReadInt32());
                        } while (reader.TryReadFieldHeader(scoresField));
                    } else {
                        ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader)) {
                            newScores.Add(reader.ReadInt32());
                        }
                        ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                    }
                    // Example: no existing scores and three unpacked entries give scoresLength =
                    // 0, so the copy from the old array is skipped and the result holds just the
                    // three new values.
                    int scoresLength = ((oldScores != null) ? oldScores.Length : 0);
                    int[] mergedScores = new int[scoresLength + newScores.Count];
                    if (scoresLength != 0) {
                        oldScores.CopyTo(mergedScores, 0);
                    }
                    newScores.CopyTo(mergedScores, scoresLength);
                    int[] scores = mergedScores;
                    if (mergedScores != null) {
                        scoresTarget.allianceScores = scores;
                    }
                    break;
                case 5:
                    if (value == null) {
                        GetWarInfo created = new GetWarInfo();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // League is a single value, so a repeated field 5 simply overwrites it and the
                    // last one read wins.
                    value.league = reader.ReadInt32();
                    break;
                case 6:
                    if (value == null) {
                        GetWarInfo created = new GetWarInfo();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Field 6 is a repeated string like field 3, read only in unpacked form and
                    // appended to any existing playerScores.
                    GetWarInfo playerScoresTarget = value;
                    string[] oldPlayerScores = playerScoresTarget.playerScores;
                    List<string> newPlayerScores = new List<string>();
                    int playerScoresField = reader.FieldNumber;
                    do {
                        newPlayerScores.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(playerScoresField));
                    int playerScoresLength = ((oldPlayerScores != null) ? oldPlayerScores.Length : 0);
                    string[] mergedPlayerScores = new string[playerScoresLength + newPlayerScores.Count];
                    if (playerScoresLength != 0) {
                        oldPlayerScores.CopyTo(mergedPlayerScores, 0);
                    }
                    newPlayerScores.CopyTo(mergedPlayerScores, playerScoresLength);
                    string[] playerScores = mergedPlayerScores;
                    if (mergedPlayerScores != null) {
                        playerScoresTarget.playerScores = playerScores;
                    }
                    break;
                case 7:
                    if (value == null) {
                        GetWarInfo created = new GetWarInfo();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Member counts follow the same pattern as the scores on field 4. The packed
                    // and unpacked forms both end in the same merged int array.
                    GetWarInfo memberCountsTarget = value;
                    int[] oldMemberCounts = memberCountsTarget.allianceMemberCounts;
                    List<int> newMemberCounts = new List<int>();
                    if (reader.WireType != ProtoBuf.WireType.String) {
                        int memberCountsField = reader.FieldNumber;
                        do {
                            newMemberCounts.Add(reader.ReadInt32());
                        } while (reader.TryReadFieldHeader(memberCountsField));
                    } else {
                        ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader)) {
                            newMemberCounts.Add(reader.ReadInt32());
                        }
                        ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                    }
                    int memberCountsLength = ((oldMemberCounts != null) ? oldMemberCounts.Length : 0);
                    int[] mergedMemberCounts = new int[memberCountsLength + newMemberCounts.Count];
                    if (memberCountsLength != 0) {
                        oldMemberCounts.CopyTo(mergedMemberCounts, 0);
                    }
                    newMemberCounts.CopyTo(mergedMemberCounts, memberCountsLength);
                    int[] memberCounts = mergedMemberCounts;
                    if (mergedMemberCounts != null) {
                        memberCountsTarget.allianceMemberCounts = memberCounts;
                    }
                    break;
                case 8:
                    if (value == null) {
                        GetWarInfo created = new GetWarInfo();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // BclHelpers.ReadDateTime decodes the DateTime that protobuf-net's BCL helpers
                    // store as a nested message. A later field 8 replaces the earlier value rather
                    // than combining with it.
                    value.currentWarEndTime = ProtoBuf.BclHelpers.ReadDateTime(reader);
                    break;
                case 9:
                    if (value == null) {
                        GetWarInfo created = new GetWarInfo();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Field 9 is decoded the same way as field 8 and is likewise overwritten on
                    // repeat.
                    value.nextWarStartTime = ProtoBuf.BclHelpers.ReadDateTime(reader);
                    break;
                case 10:
                    if (value == null) {
                        GetWarInfo created = new GetWarInfo();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Last attacks are repeated strings on field 10, appended after any existing
                    // entries.
                    GetWarInfo attacksTarget = value;
                    string[] oldAttacks = attacksTarget.lastAttacks;
                    List<string> newAttacks = new List<string>();
                    int attacksField = reader.FieldNumber;
                    do {
                        newAttacks.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(attacksField));
                    int attacksLength = ((oldAttacks != null) ? oldAttacks.Length : 0);
                    string[] mergedAttacks = new string[attacksLength + newAttacks.Count];
                    if (attacksLength != 0) {
                        oldAttacks.CopyTo(mergedAttacks, 0);
                    }
                    newAttacks.CopyTo(mergedAttacks, attacksLength);
                    string[] attacks = mergedAttacks;
                    if (mergedAttacks != null) {
                        attacksTarget.lastAttacks = attacks;
                    }
                    break;
                case 11:
                    if (value == null) {
                        GetWarInfo created = new GetWarInfo();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Flag frames are stored as shorts. ReadInt16 decodes each varint element in
                    // either the packed or the unpacked form.
                    GetWarInfo framesTarget = value;
                    short[] oldFrames = framesTarget.allianceFlagFrames;
                    List<short> newFrames = new List<short>();
                    if (reader.WireType != ProtoBuf.WireType.String) {
                        int framesField = reader.FieldNumber;
                        do {
                            newFrames.Add(reader.ReadInt16());
                        } while (reader.TryReadFieldHeader(framesField));
                    } else {
                        ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader)) {
                            newFrames.Add(reader.ReadInt16());
                        }
                        ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                    }
                    int framesLength = ((oldFrames != null) ? oldFrames.Length : 0);
                    short[] mergedFrames = new short[framesLength + newFrames.Count];
                    if (framesLength != 0) {
                        oldFrames.CopyTo(mergedFrames, 0);
                    }
                    newFrames.CopyTo(mergedFrames, framesLength);
                    short[] frames = mergedFrames;
                    if (mergedFrames != null) {
                        framesTarget.allianceFlagFrames = frames;
                    }
                    break;
                case 12:
                    if (value == null) {
                        GetWarInfo created = new GetWarInfo();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Flag banners mirror the frame handling on field 12, with their own array and
                    // merge.
                    GetWarInfo bannersTarget = value;
                    short[] oldBanners = bannersTarget.allianceFlagBanners;
                    List<short> newBanners = new List<short>();
                    if (reader.WireType != ProtoBuf.WireType.String) {
                        int bannersField = reader.FieldNumber;
                        do {
                            newBanners.Add(reader.ReadInt16());
                        } while (reader.TryReadFieldHeader(bannersField));
                    } else {
                        ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader)) {
                            newBanners.Add(reader.ReadInt16());
                        }
                        ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                    }
                    int bannersLength = ((oldBanners != null) ? oldBanners.Length : 0);
                    short[] mergedBanners = new short[bannersLength + newBanners.Count];
                    if (bannersLength != 0) {
                        oldBanners.CopyTo(mergedBanners, 0);
                    }
                    newBanners.CopyTo(mergedBanners, bannersLength);
                    short[] banners = mergedBanners;
                    if (mergedBanners != null) {
                        bannersTarget.allianceFlagBanners = banners;
                    }
                    break;
                case 13:
                    if (value == null) {
                        GetWarInfo created = new GetWarInfo();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Field 13 holds repeated strings, collected and appended like the other
                    // string arrays.
                    GetWarInfo attackDefenseTarget = value;
                    string[] oldAttackDefense = attackDefenseTarget.allianceAttackDefenseData;
                    List<string> newAttackDefense = new List<string>();
                    int attackDefenseField = reader.FieldNumber;
                    do {
                        newAttackDefense.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(attackDefenseField));
                    int attackDefenseLength = ((oldAttackDefense != null) ? oldAttackDefense.Length : 0);
                    string[] mergedAttackDefense = new string[attackDefenseLength + newAttackDefense.Count];
                    if (attackDefenseLength != 0) {
                        oldAttackDefense.CopyTo(mergedAttackDefense, 0);
                    }
                    newAttackDefense.CopyTo(mergedAttackDefense, attackDefenseLength);
                    string[] attackDefense = mergedAttackDefense;
                    if (mergedAttackDefense != null) {
                        attackDefenseTarget.allianceAttackDefenseData = attackDefense;
                    }
                    break;
                // An unrecognised field number still forces the instance to exist. SkipField then
                // consumes that field's payload according to its wire type, so the loop stays
                // aligned on the next header.
                default:
                    if (value == null) {
                        GetWarInfo created = new GetWarInfo();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    reader.SkipField();
                    break;
            }
        }
        // An empty message never enters the loop. This makes sure the method returns a usable
        // default object instead of null, and that it is registered like one created inside the
        // loop.
        if (value == null) {
            GetWarInfo created = new GetWarInfo();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes a GiftBagMessage as at most one field. When giftBag is null, nothing is emitted and
    /// the message is empty on the wire.
    /// </summary>
    private static void Write(GiftBagMessage value, ProtoBuf.ProtoWriter writer) {
        // Only the exact type may pass, because a derived type would have members this method
        // cannot encode. ThrowUnexpectedSubtype reports the mismatch instead of writing a partial
        // message.
        if (value.GetType() != typeof(GiftBagMessage)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(GiftBagMessage), value.GetType());
        }
        byte[] giftBag = value.giftBag;
        // A non-null byte array goes out as a length-delimited field 1. An empty array is still
        // written, with length zero, which differs from the null case.
        if (giftBag != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteBytes(giftBag, writer);
        }
    }

    /// <summary>
    /// Reads a GiftBagMessage, creating the instance lazily in the same way as the other Read
    /// methods.
    /// </summary>
    private static GiftBagMessage Read(GiftBagMessage value, ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            switch (field) {
                case 1:
                    if (value == null) {
                        GiftBagMessage created = new GiftBagMessage();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    GiftBagMessage target = value;
                    // AppendBytes adds the incoming bytes after any bytes already in giftBag. Two
                    // field-1 entries of 3 and 4 bytes therefore yield a single 7-byte array.
                    byte[] giftBag = ProtoBuf.ProtoReader.AppendBytes(value.giftBag, reader);
                    if (giftBag != null) {
                        target.giftBag = giftBag;
                    }
                    break;
                default:
                    // Unknown fields are skipped, but the object is still created so that callers
                    // get an instance back.
                    if (value == null) {
                        GiftBagMessage created = new GiftBagMessage();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    reader.SkipField();
                    break;
            }
        }
        // With no fields at all, an empty GiftBagMessage is returned, which leaves giftBag at its
        // default.
        if (value == null) {
            GiftBagMessage created = new GiftBagMessage();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes an InAppPurchaseAndroid as fields 1 through 9, in field-number order. These numbers
    /// and wire types must match the cases in the Read method for the same type.
    /// </summary>
    private static void Write(InAppPurchaseAndroid value, ProtoBuf.ProtoWriter writer) {
        if (value.GetType() != typeof(InAppPurchaseAndroid)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(InAppPurchaseAndroid), value.GetType());
        }
        // Strings are written only when non-null. A null itemID is therefore absent on the wire
        // and stays at its default after reading.
        string itemID = value.itemID;
        if (itemID != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(itemID, writer);
        }
        string purchaseData = value.purchaseData;
        if (purchaseData != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(purchaseData, writer);
        }
        // A reason of 0 is not written at all, so on reading the field keeps whatever value the
        // target already had, which is the default for a fresh instance.
        int reason = value.reason;
        if (reason != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(reason, writer);
        }
        string signature = value.signature;
        if (signature != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(signature, writer);
        }
        // The timestamp has no default check, so it is always written even when unset. Its header
        // uses the String wire type because BclHelpers encodes DateTime as a nested message.
        DateTime timestamp = value.timestamp;
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
        ProtoBuf.BclHelpers.WriteDateTime(timestamp, writer);
        // Each flag is written only when true. A false value relies on the reader leaving the
        // field at its default.
        bool success = value.success;
        if (success) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(success, writer);
        }
        bool connectionFailed = value.verificationServerConnectionFailed;
        if (connectionFailed) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(connectionFailed, writer);
        }
        bool specialOffer = value.isSpecialOfferPurchase;
        if (specialOffer) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(specialOffer, writer);
        }
        // The channel id follows the same omit-when-zero rule as the reason field, on field 9.
        int channelId = value.channelid;
        if (channelId != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(channelId, writer);
        }
    }

    /// <summary>
    /// Reads an InAppPurchaseAndroid. Every field is a scalar, so a later occurrence of a field
    /// overwrites the earlier one and nothing is appended.
    /// </summary>
    private static InAppPurchaseAndroid Read(InAppPurchaseAndroid value, ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            switch (field) {
                case 1:
                    if (value == null) {
                        InAppPurchaseAndroid created = new InAppPurchaseAndroid();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    InAppPurchaseAndroid itemTarget = value;
                    // The string is assigned only when the reader returns a non-null value, which
                    // keeps any existing itemID otherwise.
                    string itemID = reader.ReadString();
                    if (itemID != null) {
                        itemTarget.itemID = itemID;
                    }
                    break;
                case 2:
                    if (value == null) {
                        InAppPurchaseAndroid created = new InAppPurchaseAndroid();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    InAppPurchaseAndroid dataTarget = value;
                    string purchaseData = reader.ReadString();
                    if (purchaseData != null) {
                        dataTarget.purchaseData = purchaseData;
                    }
                    break;
                case 3:
                    if (value == null) {
                        InAppPurchaseAndroid created = new InAppPurchaseAndroid();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // The reason is read as a 32-bit varint, matching WriteInt32 in the Write
                    // method.
                    value.reason = reader.ReadInt32();
                    break;
                case 4:
                    if (value == null) {
                        InAppPurchaseAndroid created = new InAppPurchaseAndroid();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    InAppPurchaseAndroid signatureTarget = value;
                    string signature = reader.ReadString();
                    if (signature != null) {
                        signatureTarget.signature = signature;
                    }
                    break;
                case 5:
                    if (value == null) {
                        InAppPurchaseAndroid created = new InAppPurchaseAndroid();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Field 5 is decoded by BclHelpers, the counterpart of the always-written
                    // timestamp.
                    value.timestamp = ProtoBuf.BclHelpers.ReadDateTime(reader);
                    break;
                case 6:
                    if (value == null) {
                        InAppPurchaseAndroid created = new InAppPurchaseAndroid();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // The booleans on fields 6 to 8 are varints. Because the Write method omits
                    // them when false, they arrive only when true.
                    value.success = reader.ReadBoolean();
                    break;
                case 7:
                    if (value == null) {
                        InAppPurchaseAndroid created = new InAppPurchaseAndroid();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.verificationServerConnectionFailed = reader.ReadBoolean();
                    break;
                case 8:
                    if (value == null) {
                        InAppPurchaseAndroid created = new InAppPurchaseAndroid();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.isSpecialOfferPurchase = reader.ReadBoolean();
                    break;
                case 9:
                    if (value == null) {
                        InAppPurchaseAndroid created = new InAppPurchaseAndroid();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // The channel id, field 9, is read the same way as the reason field.
                    value.channelid = reader.ReadInt32();
                    break;
                // Any field number outside 1 to 9 is skipped after the instance is created.
                default:
                    if (value == null) {
                        InAppPurchaseAndroid created = new InAppPurchaseAndroid();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    reader.SkipField();
                    break;
            }
        }
        if (value == null) {
            InAppPurchaseAndroid created = new InAppPurchaseAndroid();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes an InAppPurchaseMessageGooglePlay. It has the same layout as the Android type except
    /// that there is no reason or channel id, so field numbers 3 and 9 are never written.
    /// </summary>
    private static void Write(InAppPurchaseMessageGooglePlay value, ProtoBuf.ProtoWriter writer) {
        if (value.GetType() != typeof(InAppPurchaseMessageGooglePlay)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(InAppPurchaseMessageGooglePlay), value.GetType());
        }
        string itemID = value.itemID;
        if (itemID != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(itemID, writer);
        }
        string purchaseData = value.purchaseData;
        if (purchaseData != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(purchaseData, writer);
        }
        // The signature keeps field number 4 even though 3 is unused. Readers locate fields by
        // number, so the gap is harmless.
        string signature = value.signature;
        if (signature != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(signature, writer);
        }
        // As in the other purchase types, the timestamp is always written and is not checked
        // against a default.
        DateTime timestamp = value.timestamp;
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
        ProtoBuf.BclHelpers.WriteDateTime(timestamp, writer);
        bool success = value.success;
        if (success) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(success, writer);
        }
        bool connectionFailed = value.verificationServerConnectionFailed;
        if (connectionFailed) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(connectionFailed, writer);
        }
        bool specialOffer = value.isSpecialOfferPurchase;
        if (specialOffer) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(specialOffer, writer);
        }
    }

    /// <summary>
    /// Reads an InAppPurchaseMessageGooglePlay. It has no case for field 3, so a field 3 arriving
    /// from another writer falls to the default branch and is skipped.
    /// </summary>
    private static InAppPurchaseMessageGooglePlay Read(InAppPurchaseMessageGooglePlay value, ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            switch (field) {
                case 1:
                    if (value == null) {
                        InAppPurchaseMessageGooglePlay created = new InAppPurchaseMessageGooglePlay();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    InAppPurchaseMessageGooglePlay itemTarget = value;
                    string itemID = reader.ReadString();
                    if (itemID != null) {
                        itemTarget.itemID = itemID;
                    }
                    break;
                case 2:
                    if (value == null) {
                        InAppPurchaseMessageGooglePlay created = new InAppPurchaseMessageGooglePlay();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    InAppPurchaseMessageGooglePlay dataTarget = value;
                    string purchaseData = reader.ReadString();
                    if (purchaseData != null) {
                        dataTarget.purchaseData = purchaseData;
                    }
                    break;
                case 4:
                    if (value == null) {
                        InAppPurchaseMessageGooglePlay created = new InAppPurchaseMessageGooglePlay();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Field 4 keeps its existing value when the reader yields null, the same as
                    // the other string fields.
                    InAppPurchaseMessageGooglePlay signatureTarget = value;
                    string signature = reader.ReadString();
                    if (signature != null) {
                        signatureTarget.signature = signature;
                    }
                    break;
                case 5:
                    if (value == null) {
                        InAppPurchaseMessageGooglePlay created = new InAppPurchaseMessageGooglePlay();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.timestamp = ProtoBuf.BclHelpers.ReadDateTime(reader);
                    break;
                case 6:
                    if (value == null) {
                        InAppPurchaseMessageGooglePlay created = new InAppPurchaseMessageGooglePlay();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.success = reader.ReadBoolean();
                    break;
                case 7:
                    if (value == null) {
                        InAppPurchaseMessageGooglePlay created = new InAppPurchaseMessageGooglePlay();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.verificationServerConnectionFailed = reader.ReadBoolean();
                    break;
                case 8:
                    if (value == null) {
                        InAppPurchaseMessageGooglePlay created = new InAppPurchaseMessageGooglePlay();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.isSpecialOfferPurchase = reader.ReadBoolean();
                    break;
                // Unknown fields, including numbers 3 and 9 used by the Android layout, are
                // skipped after the instance exists.
                default:
                    if (value == null) {
                        InAppPurchaseMessageGooglePlay created = new InAppPurchaseMessageGooglePlay();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    reader.SkipField();
                    break;
            }
        }
        // An empty message returns a fresh instance rather than null.
        if (value == null) {
            InAppPurchaseMessageGooglePlay created = new InAppPurchaseMessageGooglePlay();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes an InAppPurchasMessage. Its field numbers differ from the other purchase types, with
    /// itemIndex on 1 and the timestamp on 4, so messages of this type cannot be decoded with
    /// another type's Read.
    /// </summary>
    private static void Write(InAppPurchasMessage value, ProtoBuf.ProtoWriter writer) {
        if (value.GetType() != typeof(InAppPurchasMessage)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(InAppPurchasMessage), value.GetType());
        }
        // A byte index of 0 is not written. On reading, 0 is simply the default of the absent
        // field.
        byte itemIndex = value.itemIndex;
        if (itemIndex != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteByte(itemIndex, writer);
        }
        string itemID = value.itemID;
        if (itemID != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(itemID, writer);
        }
        string receiptData = value.receiptData;
        if (receiptData != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(receiptData, writer);
        }
        // The timestamp on field 4 is always written, as a nested message.
        DateTime timestamp = value.timestamp;
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
        ProtoBuf.BclHelpers.WriteDateTime(timestamp, writer);
        bool success = value.success;
        if (success) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(success, writer);
        }
        // The transaction id sits on field 6, between the success flag and the connection-failure
        // flag.
        string transactionID = value.transactionID;
        if (transactionID != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(transactionID, writer);
        }
        bool connectionFailed = value.verificationServerConnectionFailed;
        if (connectionFailed) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(connectionFailed, writer);
        }
        bool specialOffer = value.isSpecialOfferPurchase;
        if (specialOffer) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(specialOffer, writer);
        }
    }

    /// <summary>
    /// Reads an InAppPurchasMessage. Every field is a scalar, so a repeated field overwrites the
    /// earlier value.
    /// </summary>
    private static InAppPurchasMessage Read(InAppPurchasMessage value, ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            switch (field) {
                case 1:
                    if (value == null) {
                        InAppPurchasMessage created = new InAppPurchasMessage();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // ReadByte decodes the varint written by WriteByte into the single-byte
                    // itemIndex.
                    value.itemIndex = reader.ReadByte();
                    break;
                case 2:
                    if (value == null) {
                        InAppPurchasMessage created = new InAppPurchasMessage();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    InAppPurchasMessage itemTarget = value;
                    string itemID = reader.ReadString();
                    if (itemID != null) {
                        itemTarget.itemID = itemID;
                    }
                    break;
                case 3:
                    if (value == null) {
                        InAppPurchasMessage created = new InAppPurchasMessage();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    InAppPurchasMessage receiptTarget = value;
                    string receiptData = reader.ReadString();
                    if (receiptData != null) {
                        receiptTarget.receiptData = receiptData;
                    }
                    break;
                case 4:
                    if (value == null) {
                        InAppPurchasMessage created = new InAppPurchasMessage();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.timestamp = ProtoBuf.BclHelpers.ReadDateTime(reader);
                    break;
                case 5:
                    if (value == null) {
                        InAppPurchasMessage created = new InAppPurchasMessage();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.success = reader.ReadBoolean();
                    break;
                case 6:
                    if (value == null) {
                        InAppPurchasMessage created = new InAppPurchasMessage();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // The transaction id on field 6 is kept unchanged when the reader yields null.
                    InAppPurchasMessage transactionTarget = value;
                    string transactionID = reader.ReadString();
                    if (transactionID != null) {
                        transactionTarget.transactionID = transactionID;
                    }
                    break;
                case 7:
                    if (value == null) {
                        InAppPurchasMessage created = new InAppPurchasMessage();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.verificationServerConnectionFailed = reader.ReadBoolean();
                    break;
                case 8:
                    if (value == null) {
                        InAppPurchasMessage created = new InAppPurchasMessage();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    value.isSpecialOfferPurchase = reader.ReadBoolean();
                    break;
                // Unknown field numbers are skipped once the instance has been created.
                default:
                    if (value == null) {
                        InAppPurchasMessage created = new InAppPurchasMessage();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    reader.SkipField();
                    break;
            }
        }
        // An empty payload yields a default InAppPurchasMessage.
        if (value == null) {
            InAppPurchasMessage created = new InAppPurchasMessage();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes an InitEnemySync as a single DateTime on field 1. After the subtype check it has no
    /// other condition, so every message carries the time even when it is the default value.
    /// </summary>
    private static void Write(InitEnemySync value, ProtoBuf.ProtoWriter writer) {
        if (value.GetType() != typeof(InitEnemySync)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(InitEnemySync), value.GetType());
        }
        DateTime initEnemyTime = value.initEnemyTime;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
        ProtoBuf.BclHelpers.WriteDateTime(initEnemyTime, writer);
    }
}
