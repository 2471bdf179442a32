#pragma warning disable 1591
    public sealed partial class MyProtoBuffer : global::ProtoBuf.Meta.TypeModel {
        /// <summary>
        /// Fills obj, or a new RequestTopList when obj is null, from the reader: tag 1 is
        /// isAlliance as a boolean, tag 2 is localizationId, tag 3 is timestamp as a DateTime
        /// sub-message. A non-null obj is merged into, so members absent from the stream keep their
        /// current values.
        /// </summary>
        private static global::RequestTopList Read(global::RequestTopList obj, global::ProtoBuf.ProtoReader reader) {
            int num;
            // ReadFieldHeader returns 0 once the current message or sub-item is exhausted, which
            // ends the loop; any positive value is the tag number of the next field.
            while ((num = reader.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1: {
                        // The instance is created only when a field actually arrives and is passed
                        // to NoteObject immediately, so the reader's reference tracking knows
                        // about it before any of its members are filled in.
                        if ((object)obj == null) { obj = new global::RequestTopList(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        obj.isAlliance = reader.ReadBoolean();
                        break;
                    }
                    case 2: {
                        if ((object)obj == null) { obj = new global::RequestTopList(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        string tmp = reader.ReadString();
                        // A null result leaves the existing localizationId untouched, while an
                        // empty string still replaces it.
                        if (tmp != null) obj.localizationId = tmp;
                        break;
                    }
                    case 3: {
                        if ((object)obj == null) { obj = new global::RequestTopList(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        // BclHelpers.ReadDateTime decodes the length-delimited sub-message that
                        // BclHelpers.WriteDateTime produces.
                        obj.timestamp = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
                        break;
                    }
                    default:
            // Unknown tags are consumed with SkipField so the rest of the message still parses;
            // the object is created first, so a message made up only of unknown fields still
            // yields an instance.
            if ((object)obj == null) { obj = new global::RequestTopList(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        reader.SkipField();
                        break;
                }
            }
            // Reached when the stream had no fields at all and obj was null: the caller gets an
            // empty RequestTopList rather than null.
            if ((object)obj == null) { obj = new global::RequestTopList(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// Emits unitType as tag 1, researchType as tag 2 and timestamp as tag 3, in that order.
        /// </summary>
        private static void Write(global::ResearchUnitAction obj, global::ProtoBuf.ProtoWriter writer) {
            // Only the exact type is accepted; a derived object throws through
            // ThrowUnexpectedSubtype, because this method knows nothing about members a subclass
            // might add.
            if ((object)obj.GetType() != typeof(global::ResearchUnitAction)) ThrowUnexpectedSubtype(typeof(global::ResearchUnitAction), obj.GetType());
            int tmp3 = obj.unitType;
            // Zero is treated as the default and omitted, and the reader then leaves the member at
            // its default. For example, unitType 0 writes nothing, while unitType 5 writes a tag-1
            // varint header followed by the value 5.
            if (tmp3 != (int)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(tmp3, writer); }
            byte tmp4 = obj.researchType;
            // researchType is a byte, written as a varint through WriteByte; 0 is omitted in the
            // same way.
            if (tmp4 != (byte)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteByte(tmp4, writer); }
            System.DateTime tmp5 = obj.timestamp;
            // There is no default check here, so timestamp is always written, even when it holds
            // DateTime's default value. WireType.String marks the field as length-delimited, which
            // is how BclHelpers encodes a DateTime.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.BclHelpers.WriteDateTime(tmp5, writer);
        }
        /// <summary>
        /// Mirrors the Write above: tag 1 becomes unitType, tag 2 becomes researchType, tag 3
        /// becomes timestamp, and the object is created lazily and registered as in the other
        /// readers.
        /// </summary>
        private static global::ResearchUnitAction Read(global::ResearchUnitAction obj, global::ProtoBuf.ProtoReader reader) {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1: {
                        if ((object)obj == null) { obj = new global::ResearchUnitAction(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        obj.unitType = reader.ReadInt32();
                        break;
                    }
                    case 2: {
                        if ((object)obj == null) { obj = new global::ResearchUnitAction(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        // ReadByte matches WriteByte on the writing side; reading tag 2 with a
                        // different integer width would not match what Write emits.
                        obj.researchType = reader.ReadByte();
                        break;
                    }
                    case 3: {
                        if ((object)obj == null) { obj = new global::ResearchUnitAction(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        obj.timestamp = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
                        break;
                    }
                    default:
            if ((object)obj == null) { obj = new global::ResearchUnitAction(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        reader.SkipField();
                        break;
                }
            }
            if ((object)obj == null) { obj = new global::ResearchUnitAction(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// saveName is the only member, written as tag 1. A null name writes nothing, so an empty
        /// message comes out, while an empty string is still written.
        /// </summary>
        private static void Write(global::SaveAsAction obj, global::ProtoBuf.ProtoWriter writer) {
            if ((object)obj.GetType() != typeof(global::SaveAsAction)) ThrowUnexpectedSubtype(typeof(global::SaveAsAction), obj.GetType());
            string tmp6 = obj.saveName;
            if (tmp6 != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.ProtoWriter.WriteString(tmp6, writer); }
        }
        /// <summary>
        /// A missing tag 1 leaves saveName unchanged on an existing obj, or at its default on a new
        /// one.
        /// </summary>
        private static global::SaveAsAction Read(global::SaveAsAction obj, global::ProtoBuf.ProtoReader reader) {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1: {
                        if ((object)obj == null) { obj = new global::SaveAsAction(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        string tmp = reader.ReadString();
                        if (tmp != null) obj.saveName = tmp;
                        break;
                    }
                    default:
            if ((object)obj == null) { obj = new global::SaveAsAction(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        reader.SkipField();
                        break;
                }
            }
            if ((object)obj == null) { obj = new global::SaveAsAction(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// Writes searchString as tag 1 when it is non-null.
        /// </summary>
        private static void Write(global::SearchAllianceAction obj, global::ProtoBuf.ProtoWriter writer) {
            if ((object)obj.GetType() != typeof(global::SearchAllianceAction)) ThrowUnexpectedSubtype(typeof(global::SearchAllianceAction), obj.GetType());
            string tmp7 = obj.searchString;
            if (tmp7 != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.ProtoWriter.WriteString(tmp7, writer); }
        }
        /// <summary>
        /// Reads tag 1 into searchString; a null read value keeps the previous string.
        /// </summary>
        private static global::SearchAllianceAction Read(global::SearchAllianceAction obj, global::ProtoBuf.ProtoReader reader) {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1: {
                        if ((object)obj == null) { obj = new global::SearchAllianceAction(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        string tmp = reader.ReadString();
                        if (tmp != null) obj.searchString = tmp;
                        break;
                    }
                    default:
            if ((object)obj == null) { obj = new global::SearchAllianceAction(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        reader.SkipField();
                        break;
                }
            }
            if ((object)obj == null) { obj = new global::SearchAllianceAction(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// Writes the name member as tag 1 when it is non-null.
        /// </summary>
        private static void Write(global::SendString obj, global::ProtoBuf.ProtoWriter writer) {
            if ((object)obj.GetType() != typeof(global::SendString)) ThrowUnexpectedSubtype(typeof(global::SendString), obj.GetType());
            string tmp8 = obj.name;
            if (tmp8 != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.ProtoWriter.WriteString(tmp8, writer); }
        }
        /// <summary>
        /// Reads tag 1 into name and skips every other tag.
        /// </summary>
        private static global::SendString Read(global::SendString obj, global::ProtoBuf.ProtoReader reader) {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1: {
                        if ((object)obj == null) { obj = new global::SendString(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        string tmp = reader.ReadString();
                        if (tmp != null) obj.name = tmp;
                        break;
                    }
                    default:
            if ((object)obj == null) { obj = new global::SendString(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        reader.SkipField();
                        break;
                }
            }
            if ((object)obj == null) { obj = new global::SendString(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// buildingId goes to tag 1 and unitType to tag 2; each is left out independently when it
        /// is zero, so an object with both at zero produces an empty message.
        /// </summary>
        private static void Write(global::SetReserveUnitAction obj, global::ProtoBuf.ProtoWriter writer) {
            if ((object)obj.GetType() != typeof(global::SetReserveUnitAction)) ThrowUnexpectedSubtype(typeof(global::SetReserveUnitAction), obj.GetType());
            int tmp3 = obj.buildingId;
            if (tmp3 != (int)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(tmp3, writer); }
            int tmp4 = obj.unitType;
            if (tmp4 != (int)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(tmp4, writer); }
        }
        /// <summary>
        /// Fields can arrive in any order and may repeat; for a repeated scalar tag the last value
        /// read wins.
        /// </summary>
        private static global::SetReserveUnitAction Read(global::SetReserveUnitAction obj, global::ProtoBuf.ProtoReader reader) {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1: {
                        if ((object)obj == null) { obj = new global::SetReserveUnitAction(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        obj.buildingId = reader.ReadInt32();
                        break;
                    }
                    case 2: {
                        if ((object)obj == null) { obj = new global::SetReserveUnitAction(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        obj.unitType = reader.ReadInt32();
                        break;
                    }
                    default:
            if ((object)obj == null) { obj = new global::SetReserveUnitAction(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        reader.SkipField();
                        break;
                }
            }
            if ((object)obj == null) { obj = new global::SetReserveUnitAction(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// Writes hoursValid (tag 1) and offerId (tag 2) only when non-zero, and always writes
        /// offerStartTime (tag 3).
        /// </summary>
        private static void Write(global::SpecialOfferMessage obj, global::ProtoBuf.ProtoWriter writer) {
            if ((object)obj.GetType() != typeof(global::SpecialOfferMessage)) ThrowUnexpectedSubtype(typeof(global::SpecialOfferMessage), obj.GetType());
            int tmp3 = obj.hoursValid;
            if (tmp3 != (int)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(tmp3, writer); }
            int tmp4 = obj.offerId;
            if (tmp4 != (int)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(tmp4, writer); }
            System.DateTime tmp5 = obj.offerStartTime;
            // offerStartTime is written unconditionally, so every serialized SpecialOfferMessage
            // carries tag 3.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.BclHelpers.WriteDateTime(tmp5, writer);
        }
        /// <summary>
        /// Reads tags 1 to 3 back into hoursValid, offerId and offerStartTime, skipping anything
        /// else.
        /// </summary>
        private static global::SpecialOfferMessage Read(global::SpecialOfferMessage obj, global::ProtoBuf.ProtoReader reader) {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1: {
                        if ((object)obj == null) { obj = new global::SpecialOfferMessage(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        obj.hoursValid = reader.ReadInt32();
                        break;
                    }
                    case 2: {
                        if ((object)obj == null) { obj = new global::SpecialOfferMessage(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        obj.offerId = reader.ReadInt32();
                        break;
                    }
                    case 3: {
                        if ((object)obj == null) { obj = new global::SpecialOfferMessage(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        obj.offerStartTime = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
                        break;
                    }
                    default:
            if ((object)obj == null) { obj = new global::SpecialOfferMessage(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        reader.SkipField();
                        break;
                }
            }
            if ((object)obj == null) { obj = new global::SpecialOfferMessage(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// Writes eight tags in order: syncData, currentTime, coins, supplies, medals,
        /// totalUnitsAmount, the messageReceipts entries, and lastActivityTime. The two DateTime
        /// members are always present; the int members are left out when zero.
        /// </summary>
        private static void Write(global::SyncConnection obj, global::ProtoBuf.ProtoWriter writer) {
            if ((object)obj.GetType() != typeof(global::SyncConnection)) ThrowUnexpectedSubtype(typeof(global::SyncConnection), obj.GetType());
            int tmpd = obj.syncData;
            if (tmpd != (int)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(tmpd, writer); }
            System.DateTime tmpe = obj.currentTime;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.BclHelpers.WriteDateTime(tmpe, writer);
            int tmpf = obj.coins;
            if (tmpf != (int)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(tmpf, writer); }
            int tmpg = obj.supplies;
            if (tmpg != (int)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(tmpg, writer); }
            int tmph = obj.medals;
            if (tmph != (int)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(tmph, writer); }
            int tmpi = obj.totalUnitsAmount;
            if (tmpi != (int)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(tmpi, writer); }
            // Each element is written as its own tag-7 varint (the unpacked form), zeros included.
            // A null or empty array writes nothing. For example, {3, 0} produces two tag-7 entries
            // carrying 3 and 0.
            int[] tmpj = obj.messageReceipts;
            if (tmpj != null) {
                foreach (int tmpk in tmpj) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(tmpk, writer);
                }
            }
            System.DateTime tmpl = obj.lastActivityTime;
            // lastActivityTime always goes last, as tag 8, even when it holds the default value.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.BclHelpers.WriteDateTime(tmpl, writer);
        }
        /// <summary>
        /// Reads all eight tags into a SyncConnection. Scalar tags overwrite the member, while tag
        /// 7 adds to messageReceipts instead of replacing it.
        /// </summary>
        private static global::SyncConnection Read(global::SyncConnection obj, global::ProtoBuf.ProtoReader reader) {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1: {
                        if ((object)obj == null) { obj = new global::SyncConnection(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        obj.syncData = reader.ReadInt32();
                        break;
                    }
                    case 2: {
                        if ((object)obj == null) { obj = new global::SyncConnection(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        obj.currentTime = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
                        break;
                    }
                    case 3: {
                        if ((object)obj == null) { obj = new global::SyncConnection(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        obj.coins = reader.ReadInt32();
                        break;
                    }
                    case 4: {
                        if ((object)obj == null) { obj = new global::SyncConnection(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        obj.supplies = reader.ReadInt32();
                        break;
                    }
                    case 5: {
                        if ((object)obj == null) { obj = new global::SyncConnection(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        obj.medals = reader.ReadInt32();
                        break;
                    }
                    case 6: {
                        if ((object)obj == null) { obj = new global::SyncConnection(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        obj.totalUnitsAmount = reader.ReadInt32();
                        break;
                    }
                    case 7: {
                        if ((object)obj == null) { obj = new global::SyncConnection(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        // tmp and ieee7 capture the object and its current receipts array, so the
                        // values read for this tag are appended after whatever the array already
                        // holds.
                        global::SyncConnection tmp = obj; int[] ieee7 = tmp.messageReceipts; int[] newArr;
            global::System.Collections.Generic.List<int> list = new global::System.Collections.Generic.List<int>();
            int i2;
            // A wire type other than length-delimited means the unpacked form. The first value is
            // read, then TryReadFieldHeader keeps reading while the next header has the same field
            // number; it consumes a header only when the number matches, so a different tag is
            // left for the outer loop.
            if (reader.WireType != ProtoBuf.WireType.String) {
                i2 = reader.FieldNumber;
                do { list.Add(reader.ReadInt32()); } while (reader.TryReadFieldHeader(i2));
            } else {
                // The length-delimited wire type means the packed form: every value sits in one
                // sub-item, and varints are read until HasSubValue reports that the block is used
                // up. EndSubItem then restores the reader to the enclosing message.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                { 
    list.Add(reader.ReadInt32());;
                }
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
            }
            // Merge step. With an existing array {1, 2} and list {7}, oldLen is 2, newArr has
            // length 3, the old values are copied to indices 0 and 1, and 7 goes to index 2,
            // giving {1, 2, 7}. If tag 7 shows up again later, separated by other tags, this case
            // runs again and appends once more.
            int oldLen = ieee7 == null ? 0 : ieee7.Length;
            newArr = new int[oldLen + list.Count];
            if (oldLen != 0) ieee7.CopyTo(newArr, 0);
            list.CopyTo(newArr, oldLen);
            // The member always receives a new array instead of having the old one extended in
            // place, so anyone else holding a reference to the previous array does not see the
            // added receipts.
            if (newArr != null) tmp.messageReceipts = newArr;
                        break;
                    }
                    case 8: {
                        if ((object)obj == null) { obj = new global::SyncConnection(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        // Tag 8 is decoded with the same BclHelpers DateTime format that Write
                        // uses.
                        obj.lastActivityTime = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
                        break;
                    }
                    default:
            if ((object)obj == null) { obj = new global::SyncConnection(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        reader.SkipField();
                        break;
                }
            }
            if ((object)obj == null) { obj = new global::SyncConnection(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// id is the only member, written as tag 1 when it is non-zero.
        /// </summary>
        private static void Write(global::TerrainChangeMessage obj, global::ProtoBuf.ProtoWriter writer) {
            if ((object)obj.GetType() != typeof(global::TerrainChangeMessage)) ThrowUnexpectedSubtype(typeof(global::TerrainChangeMessage), obj.GetType());
            int tmpm = obj.id;
            if (tmpm != (int)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(tmpm, writer); }
        }
        /// <summary>
        /// Reads tag 1 into id; an input with no fields gives a TerrainChangeMessage with id left
        /// at its default.
        /// </summary>
        private static global::TerrainChangeMessage Read(global::TerrainChangeMessage obj, global::ProtoBuf.ProtoReader reader) {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1: {
                        if ((object)obj == null) { obj = new global::TerrainChangeMessage(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        obj.id = reader.ReadInt32();
                        break;
                    }
                    default:
            if ((object)obj == null) { obj = new global::TerrainChangeMessage(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        reader.SkipField();
                        break;
                }
            }
            if ((object)obj == null) { obj = new global::TerrainChangeMessage(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// buildingId is tag 1 and chargeLeft is tag 2, each omitted when zero; a chargeLeft of 0
        /// therefore reads back as the default value rather than as an explicit field.
        /// </summary>
        private static void Write(global::TeslaTowerChargeLeft obj, global::ProtoBuf.ProtoWriter writer) {
            if ((object)obj.GetType() != typeof(global::TeslaTowerChargeLeft)) ThrowUnexpectedSubtype(typeof(global::TeslaTowerChargeLeft), obj.GetType());
            int tmpn = obj.buildingId;
            if (tmpn != (int)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(tmpn, writer); }
            int tmpo = obj.chargeLeft;
            if (tmpo != (int)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(tmpo, writer); }
        }
        /// <summary>
        /// Reads tags 1 and 2 back into buildingId and chargeLeft, skipping any other tag.
        /// </summary>
        private static global::TeslaTowerChargeLeft Read(global::TeslaTowerChargeLeft obj, global::ProtoBuf.ProtoReader reader) {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1: {
                        if ((object)obj == null) { obj = new global::TeslaTowerChargeLeft(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        obj.buildingId = reader.ReadInt32();
                        break;
                    }
                    case 2: {
                        if ((object)obj == null) { obj = new global::TeslaTowerChargeLeft(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        obj.chargeLeft = reader.ReadInt32();
                        break;
                    }
                    default:
            if ((object)obj == null) { obj = new global::TeslaTowerChargeLeft(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        reader.SkipField();
                        break;
                }
            }
            if ((object)obj == null) { obj = new global::TeslaTowerChargeLeft(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// Writes ten parallel arrays as repeated unpacked fields, tags 1 to 10, one run per array
        /// in tag order; a null array is left out entirely. The exact-type check is the same as in
        /// the other writers.
        /// </summary>
        private static void Write(global::TopListAction obj, global::ProtoBuf.ProtoWriter writer) {
            if ((object)obj.GetType() != typeof(global::TopListAction)) ThrowUnexpectedSubtype(typeof(global::TopListAction), obj.GetType());
            string[] tmpp = obj.names;
            if (tmpp != null) {
                foreach (string tmpq in tmpp) {
                    // Null entries in names are skipped, so the number of tag-1 values written can
                    // be smaller than the array length, while the numeric arrays always write
                    // every element.
                    if (tmpq != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.ProtoWriter.WriteString(tmpq, writer); }
                }
            }
            long[] tmpr = obj.ids;
            if (tmpr != null) {
                // Alliance and player ids are 64-bit, so each element goes through WriteInt64 as a
                // varint under tag 2.
                foreach (long tmps in tmpr) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt64(tmps, writer);
                }
            }
            int[] tmpt = obj.battleRanks;
            if (tmpt != null) {
                // battleRanks elements go out under tag 3 as Int32 varints, zero values included,
                // since the repeated loops apply no default check.
                foreach (int tmpu in tmpt) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(tmpu, writer);
                }
            }
            long[] tmpv = obj.allianceIds;
            if (tmpv != null) {
                foreach (long tmpw in tmpv) {
                    // allianceIds use tag 4 with WriteInt64, the same width as ids under tag 2.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt64(tmpw, writer);
                }
            }
            int[] tmpx = obj.levels;
            if (tmpx != null) {
                foreach (int tmpy in tmpx) {
                    // levels are written under tag 5 as Int32 varints, one header per element.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(tmpy, writer);
                }
            }
            string[] tmpz = obj.allianceNames;
            if (tmpz != null) {
                foreach (string tmp10 in tmpz) {
                    // allianceNames follow the same rule as names: a null element is skipped and
                    // an empty string is written.
                    if (tmp10 != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.ProtoWriter.WriteString(tmp10, writer); }
                }
            }
            short[] tmp11 = obj.allianceStatuses;
            if (tmp11 != null) {
                // The short arrays under tags 7, 8 and 9 each use WriteInt16, still as varints,
                // one header per element.
                foreach (short tmp12 in tmp11) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt16(tmp12, writer);
                }
            }
            short[] tmp13 = obj.allianceFrames;
            if (tmp13 != null) {
                foreach (short tmp14 in tmp13) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt16(tmp14, writer);
                }
            }
            short[] tmp15 = obj.allianceBanners;
            if (tmp15 != null) {
                foreach (short tmp16 in tmp15) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt16(tmp16, writer);
                }
            }
            bool[] tmp17 = obj.warMasters;
            if (tmp17 != null) {
                // warMasters booleans go out as tag-10 varints through WriteBoolean, and false
                // entries are written as well.
                foreach (bool tmp18 in tmp17) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteBoolean(tmp18, writer);
                }
            }
        }
    
    }
#pragma warning restore 1591
