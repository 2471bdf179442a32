public sealed partial class MyProtoBuffer : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Serializes a ProtoSaveFileWithUserId as protobuf fields 1 to 6 in ascending order. Each
    /// field is a header holding the field number and wire type, followed by its payload. Fields
    /// that hold their default value are left out, except the timestamp.
    /// </summary>
    private static void Write(ProtoSaveFileWithUserId obj, ProtoBuf.ProtoWriter writer) {
        // Only the exact type is accepted. A derived instance is rejected through
        // ThrowUnexpectedSubtype, which throws, so no partial output is produced for it.
        if (obj.GetType() != typeof(ProtoSaveFileWithUserId)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(ProtoSaveFileWithUserId), obj.GetType());
        }
        // A zero id is omitted, so a reader never sees field 1 and leaves the member as it was.
        // When present, field 1 as a varint gets header byte 8, that is (1 << 3) | 0.
        long userId = obj.userId;
        if (userId != 0L) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(userId, writer);
        }
        // Null strings are skipped. An empty string is still written, as a header plus a zero
        // length, so empty and null stay distinct on the wire.
        string userName = obj.userName;
        if (userName != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(userName, writer);
        }
        // The byte array is length-delimited like a string: the header for field 3 (byte 26), the
        // length as a varint, then the raw bytes. Null writes no field, while an empty array
        // writes a zero length.
        byte[] data = obj.data;
        if (data != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteBytes(data, writer);
        }
        string versionNumber = obj.versionNumber;
        if (versionNumber != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(versionNumber, writer);
        }
        // The timestamp is written unconditionally, even for a default DateTime, so every
        // serialized message carries field 5. BclHelpers encodes it as a nested message, which is
        // why the header uses the length-delimited wire type.
        System.DateTime timestamp = obj.timestamp;
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
        ProtoBuf.BclHelpers.WriteDateTime(timestamp, writer);
        // Field 6 follows the same zero-skip rule as field 1. A negative value encoded as a plain
        // varint takes ten bytes on the wire.
        long additionalId = obj.additionalId;
        if (additionalId != 0L) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(additionalId, writer);
        }
    }
    /// <summary>
    /// Deserializes into obj, or into a new instance when obj is null, reading field headers until
    /// the message ends. When obj is passed in, fields present in the stream overwrite its members
    /// and field 3 is appended to its byte array, so the call merges rather than replaces. Members
    /// absent from the stream keep their current values.
    /// </summary>
    private static ProtoSaveFileWithUserId Read(ProtoSaveFileWithUserId obj, ProtoBuf.ProtoReader reader) {
        int field;
        // ReadFieldHeader returns zero at the end of the message, which ends the loop. Fields may
        // arrive in any order and may repeat; for scalar members the later value wins, because
        // each branch simply assigns.
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (field == 1) {
                // The instance is created only when the first field arrives, and NoteObject
                // registers it with the reader before any member is filled in. The same block
                // repeats in every branch so that whichever field comes first creates it.
                if (obj == null) {
                    ProtoSaveFileWithUserId created = new ProtoSaveFileWithUserId();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // ReadInt64 decodes the varint written by WriteInt64; a repeated field 1
                // overwrites the earlier value.
                obj.userId = reader.ReadInt64();
                continue;
            }
            if (field == 2) {
                if (obj == null) {
                    ProtoSaveFileWithUserId created = new ProtoSaveFileWithUserId();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // The null check means that if ReadString gives back no string, the existing
                // userName is kept rather than being replaced with null.
                string userName = reader.ReadString();
                if (userName != null) {
                    obj.userName = userName;
                }
                continue;
            }
            if (field == 3) {
                if (obj == null) {
                    ProtoSaveFileWithUserId created = new ProtoSaveFileWithUserId();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // AppendBytes concatenates the incoming bytes onto the existing array. With
                // obj.data holding 4 bytes and an incoming field of 3 bytes, the result has 7
                // bytes, old bytes first.
                byte[] data = ProtoBuf.ProtoReader.AppendBytes(obj.data, reader);
                if (data != null) {
                    obj.data = data;
                }
                continue;
            }
            if (field == 4) {
                if (obj == null) {
                    ProtoSaveFileWithUserId created = new ProtoSaveFileWithUserId();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                string versionNumber = reader.ReadString();
                if (versionNumber != null) {
                    obj.versionNumber = versionNumber;
                }
                continue;
            }
            if (field == 5) {
                if (obj == null) {
                    ProtoSaveFileWithUserId created = new ProtoSaveFileWithUserId();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // Decodes the nested DateTime form produced by BclHelpers.WriteDateTime in the
                // Write method above.
                obj.timestamp = ProtoBuf.BclHelpers.ReadDateTime(reader);
                continue;
            }
            if (field == 6) {
                if (obj == null) {
                    ProtoSaveFileWithUserId created = new ProtoSaveFileWithUserId();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                obj.additionalId = reader.ReadInt64();
                continue;
            }
            // Any field number not handled above still creates the instance, then SkipField
            // consumes its payload according to its wire type. Unrecognised fields are therefore
            // dropped instead of stopping the read.
            if (obj == null) {
                ProtoSaveFileWithUserId created = new ProtoSaveFileWithUserId();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            reader.SkipField();
        }
        // When obj is null and the stream holds no fields, no branch ran, so the instance is
        // created here. Every path therefore returns a non-null object.
        if (obj == null) {
            ProtoSaveFileWithUserId created = new ProtoSaveFileWithUserId();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
    /// <summary>
    /// Writes ProtoUCLogin as fields 1 to 3: the user id and additionalId as 64-bit varints and sid
    /// as a length-delimited string, each omitted when zero or null.
    /// </summary>
    private static void Write(ProtoUCLogin obj, ProtoBuf.ProtoWriter writer) {
        if (obj.GetType() != typeof(ProtoUCLogin)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(ProtoUCLogin), obj.GetType());
        }
        long userId = obj.userId;
        if (userId != 0L) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(userId, writer);
        }
        // Field 2 with the length-delimited wire type gives header byte 18, that is (2 << 3) | 2.
        string sid = obj.sid;
        if (sid != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(sid, writer);
        }
        long additionalId = obj.additionalId;
        if (additionalId != 0L) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(additionalId, writer);
        }
    }
    /// <summary>
    /// Mirrors the Write method above: fields 1 and 3 are read as 64-bit varints and field 2 as a
    /// string. It uses the same lazy creation, skipping of unknown fields and non-null result as
    /// the other readers here.
    /// </summary>
    private static ProtoUCLogin Read(ProtoUCLogin obj, ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (field == 1) {
                if (obj == null) {
                    ProtoUCLogin created = new ProtoUCLogin();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                obj.userId = reader.ReadInt64();
                continue;
            }
            if (field == 2) {
                if (obj == null) {
                    ProtoUCLogin created = new ProtoUCLogin();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                string sid = reader.ReadString();
                if (sid != null) {
                    obj.sid = sid;
                }
                continue;
            }
            if (field == 3) {
                if (obj == null) {
                    ProtoUCLogin created = new ProtoUCLogin();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // Field 3 here is a varint, while field 3 of ProtoSaveFileWithUserId is bytes.
                // Field numbers are scoped per message type, so each reader decodes only its own
                // type's numbering.
                obj.additionalId = reader.ReadInt64();
                continue;
            }
            if (obj == null) {
                ProtoUCLogin created = new ProtoUCLogin();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            reader.SkipField();
        }
        if (obj == null) {
            ProtoUCLogin created = new ProtoUCLogin();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
    /// <summary>
    /// PublicDnsMessage has a single string field. A null publicDns writes nothing, giving a
    /// zero-length message.
    /// </summary>
    private static void Write(PublicDnsMessage obj, ProtoBuf.ProtoWriter writer) {
        if (obj.GetType() != typeof(PublicDnsMessage)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PublicDnsMessage), obj.GetType());
        }
        string publicDns = obj.publicDns;
        if (publicDns != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(publicDns, writer);
        }
    }
    /// <summary>
    /// A zero-length message skips the loop and reaches the final block directly, yielding a new
    /// instance whose publicDns was never assigned.
    /// </summary>
    private static PublicDnsMessage Read(PublicDnsMessage obj, ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (field == 1) {
                if (obj == null) {
                    PublicDnsMessage created = new PublicDnsMessage();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                string publicDns = reader.ReadString();
                if (publicDns != null) {
                    obj.publicDns = publicDns;
                }
                continue;
            }
            if (obj == null) {
                PublicDnsMessage created = new PublicDnsMessage();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            reader.SkipField();
        }
        if (obj == null) {
            PublicDnsMessage created = new PublicDnsMessage();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
    /// <summary>
    /// Writes the push notification id as field 1 and newUserId as field 2. Zero or null values are
    /// left out, so a message with both unset serializes to no bytes.
    /// </summary>
    private static void Write(PushNotificationIDMessage obj, ProtoBuf.ProtoWriter writer) {
        if (obj.GetType() != typeof(PushNotificationIDMessage)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PushNotificationIDMessage), obj.GetType());
        }
        string pnId = obj.pnId;
        if (pnId != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(pnId, writer);
        }
        long newUserId = obj.newUserId;
        if (newUserId != 0L) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(newUserId, writer);
        }
    }
    /// <summary>
    /// Absent fields are not touched. A stream lacking field 2 leaves newUserId at whatever obj
    /// already held, or at the value of a freshly constructed instance.
    /// </summary>
    private static PushNotificationIDMessage Read(PushNotificationIDMessage obj, ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (field == 1) {
                if (obj == null) {
                    PushNotificationIDMessage created = new PushNotificationIDMessage();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                string pnId = reader.ReadString();
                if (pnId != null) {
                    obj.pnId = pnId;
                }
                continue;
            }
            if (field == 2) {
                if (obj == null) {
                    PushNotificationIDMessage created = new PushNotificationIDMessage();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // newUserId is read as a 64-bit varint, matching WriteInt64 on the writing side.
                obj.newUserId = reader.ReadInt64();
                continue;
            }
            if (obj == null) {
                PushNotificationIDMessage created = new PushNotificationIDMessage();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            reader.SkipField();
        }
        if (obj == null) {
            PushNotificationIDMessage created = new PushNotificationIDMessage();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
    /// <summary>
    /// Reconnect carries only userName, in field 1, and writes it only when it is not null.
    /// </summary>
    private static void Write(Reconnect obj, ProtoBuf.ProtoWriter writer) {
        if (obj.GetType() != typeof(Reconnect)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Reconnect), obj.GetType());
        }
        string userName = obj.userName;
        if (userName != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(userName, writer);
        }
    }
    /// <summary>
    /// Follows the same single-field pattern as PublicDnsMessage: field 1 fills userName and any
    /// other field is skipped.
    /// </summary>
    private static Reconnect Read(Reconnect obj, ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (field == 1) {
                if (obj == null) {
                    Reconnect created = new Reconnect();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                string userName = reader.ReadString();
                if (userName != null) {
                    obj.userName = userName;
                }
                continue;
            }
            if (obj == null) {
                Reconnect created = new Reconnect();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            reader.SkipField();
        }
        if (obj == null) {
            Reconnect created = new Reconnect();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
    /// <summary>
    /// ReconnectWithId carries only the 64-bit user id. A zero id writes an empty message, which
    /// the reader leaves at the member's default.
    /// </summary>
    private static void Write(ReconnectWithId obj, ProtoBuf.ProtoWriter writer) {
        if (obj.GetType() != typeof(ReconnectWithId)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(ReconnectWithId), obj.GetType());
        }
        long userId = obj.userId;
        if (userId != 0L) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(userId, writer);
        }
    }
    /// <summary>
    /// Field 1 is read as a 64-bit varint; any other field is skipped.
    /// </summary>
    private static ReconnectWithId Read(ReconnectWithId obj, ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (field == 1) {
                if (obj == null) {
                    ReconnectWithId created = new ReconnectWithId();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                obj.userId = reader.ReadInt64();
                continue;
            }
            if (obj == null) {
                ReconnectWithId created = new ReconnectWithId();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            reader.SkipField();
        }
        if (obj == null) {
            ReconnectWithId created = new ReconnectWithId();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
    /// <summary>
    /// Serializes one replay command as three scalar fields followed by two repeated fields. The
    /// arrays are written unpacked, with one header per element, while the reader below accepts
    /// both that form and the packed form.
    /// </summary>
    private static void Write(ReplayCommandMessage obj, ProtoBuf.ProtoWriter writer) {
        if (obj.GetType() != typeof(ReplayCommandMessage)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(ReplayCommandMessage), obj.GetType());
        }
        int commandId = obj.commandId;
        if (commandId != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(commandId, writer);
        }
        int fixedFrameNumber = obj.fixedFrameNumber;
        if (fixedFrameNumber != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(fixedFrameNumber, writer);
        }
        // The byte is written as a varint: values up to 127 take one byte, and values from 128 to
        // 255 take two.
        byte commandType = obj.commandType;
        if (commandType != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteByte(commandType, writer);
        }
        // Each element gets its own field 4 header. For {5, -1} this writes header 32 and value 5,
        // then header 32 and ten bytes for -1, because negative int32 varints are sign-extended to
        // 64 bits. An empty array writes nothing, so on the wire it cannot be told apart from
        // null.
        int[] intParameters = obj.intParameters;
        if (intParameters != null) {
            foreach (int intParameter in intParameters) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(intParameter, writer);
            }
        }
        // Floats use the Fixed32 wire type, four bytes each after a header byte of 45, that is (5
        // << 3) | 5. Three floats therefore take 15 bytes.
        float[] floatParameters = obj.floatParameters;
        if (floatParameters != null) {
            foreach (float floatParameter in floatParameters) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(floatParameter, writer);
            }
        }
    }
    /// <summary>
    /// Reads a replay command. Scalar fields overwrite, while fields 4 and 5 are appended in stream
    /// order to any array already on obj.
    /// </summary>
    private static ReplayCommandMessage Read(ReplayCommandMessage obj, ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (field == 1) {
                if (obj == null) {
                    ReplayCommandMessage created = new ReplayCommandMessage();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                obj.commandId = reader.ReadInt32();
                continue;
            }
            if (field == 2) {
                if (obj == null) {
                    ReplayCommandMessage created = new ReplayCommandMessage();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                obj.fixedFrameNumber = reader.ReadInt32();
                continue;
            }
            if (field == 3) {
                if (obj == null) {
                    ReplayCommandMessage created = new ReplayCommandMessage();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // ReadByte decodes the varint back into the single byte that WriteByte wrote.
                obj.commandType = reader.ReadByte();
                continue;
            }
            if (field == 4) {
                if (obj == null) {
                    ReplayCommandMessage created = new ReplayCommandMessage();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // The existing array is kept so the new values can be appended after it. Repeated
                // occurrences of field 4, whether spread across the stream or added to a passed-in
                // obj, all accumulate.
                int[] existing = obj.intParameters;
                System.Collections.Generic.List<int> values = new System.Collections.Generic.List<int>();
                // A wire type other than length-delimited means unpacked elements, each with its
                // own header. The do/while reads the current value, and TryReadFieldHeader
                // consumes the next header only if it repeats the same field number. A run of
                // consecutive field 4 entries is therefore collected in one pass.
                if (reader.WireType != ProtoBuf.WireType.String) {
                    int fieldNumber = reader.FieldNumber;
                    do {
                        values.Add(reader.ReadInt32());
                    } while (reader.TryReadFieldHeader(fieldNumber));
                } else {
                    // The length-delimited form is a packed block. StartSubItem limits reading to
                    // the block's length, HasSubValue reports whether values remain, and
                    // EndSubItem with the same token returns the reader to the outer message.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader)) {
                        values.Add(reader.ReadInt32());
                    }
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                }
                // The merged array has room for both old and new values. With existing {1, 2} and
                // incoming values {7, 8, 9}, merged has length 5 and holds 1, 2, 7, 8, 9.
                int existingLength = (existing == null) ? 0 : existing.Length;
                int[] merged = new int[existingLength + values.Count];
                if (existingLength != 0) {
                    existing.CopyTo(merged, 0);
                }
                // New values start at index existingLength, right after the copied old values; in
                // the example above, at index 2.
                values.CopyTo(merged, existingLength);
                obj.intParameters = merged;
                continue;
            }
            if (field == 5) {
                if (obj == null) {
                    ReplayCommandMessage created = new ReplayCommandMessage();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // Field 5 repeats the field 4 logic for floats, appending the decoded values to
                // floatParameters.
                float[] existing = obj.floatParameters;
                System.Collections.Generic.List<float> values = new System.Collections.Generic.List<float>();
                if (reader.WireType != ProtoBuf.WireType.String) {
                    int fieldNumber = reader.FieldNumber;
                    do {
                        values.Add(reader.ReadSingle());
                    } while (reader.TryReadFieldHeader(fieldNumber));
                } else {
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    // In packed form each float occupies four Fixed32 bytes, so a 12-byte block
                    // yields three values.
                    while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Fixed32, reader)) {
                        values.Add(reader.ReadSingle());
                    }
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                }
                int existingLength = (existing == null) ? 0 : existing.Length;
                float[] merged = new float[existingLength + values.Count];
                if (existingLength != 0) {
                    existing.CopyTo(merged, 0);
                }
                values.CopyTo(merged, existingLength);
                obj.floatParameters = merged;
                continue;
            }
            if (obj == null) {
                ReplayCommandMessage created = new ReplayCommandMessage();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            reader.SkipField();
        }
        if (obj == null) {
            ReplayCommandMessage created = new ReplayCommandMessage();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
    /// <summary>
    /// ReplayDebugMessage holds one text message in field 1, which is skipped when null.
    /// </summary>
    private static void Write(ReplayDebugMessage obj, ProtoBuf.ProtoWriter writer) {
        if (obj.GetType() != typeof(ReplayDebugMessage)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(ReplayDebugMessage), obj.GetType());
        }
        string message = obj.message;
        if (message != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(message, writer);
        }
    }
    /// <summary>
    /// Reads field 1 into message. A reused obj keeps its old text when the stream lacks field 1.
    /// </summary>
    private static ReplayDebugMessage Read(ReplayDebugMessage obj, ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (field == 1) {
                if (obj == null) {
                    ReplayDebugMessage created = new ReplayDebugMessage();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                string message = reader.ReadString();
                if (message != null) {
                    obj.message = message;
                }
                continue;
            }
            if (obj == null) {
                ReplayDebugMessage created = new ReplayDebugMessage();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            reader.SkipField();
        }
        if (obj == null) {
            ReplayDebugMessage created = new ReplayDebugMessage();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
    /// <summary>
    /// Writes a player report: names as strings in fields 1 and 3, ids as 64-bit varints in fields
    /// 2 and 4, and the report text in field 5. Each is left out when null or zero.
    /// </summary>
    private static void Write(ReportPlayerMessage obj, ProtoBuf.ProtoWriter writer) {
        if (obj.GetType() != typeof(ReportPlayerMessage)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(ReportPlayerMessage), obj.GetType());
        }
        string informerName = obj.informerName;
        if (informerName != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(informerName, writer);
        }
        // Odd field numbers here carry strings and even ones carry ids. Renumbering a field
        // changes which wire type the reader expects for that number.
        long informerId = obj.informerId;
        if (informerId != 0L) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(informerId, writer);
        }
        string reportedName = obj.reportedName;
        if (reportedName != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(reportedName, writer);
        }
        long reportedId = obj.reportedId;
        if (reportedId != 0L) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(reportedId, writer);
        }
        string reportedMessage = obj.reportedMessage;
        if (reportedMessage != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(reportedMessage, writer);
        }
    }
    /// <summary>
    /// The reader fills the same five members by field number. A report with both ids zero arrives
    /// with only its string fields, and the id members keep their prior values.
    /// </summary>
    private static ReportPlayerMessage Read(ReportPlayerMessage obj, ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (field == 1) {
                if (obj == null) {
                    ReportPlayerMessage created = new ReportPlayerMessage();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                string informerName = reader.ReadString();
                if (informerName != null) {
                    obj.informerName = informerName;
                }
                continue;
            }
            if (field == 2) {
                if (obj == null) {
                    ReportPlayerMessage created = new ReportPlayerMessage();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                obj.informerId = reader.ReadInt64();
                continue;
            }
            if (field == 3) {
                if (obj == null) {
                    ReportPlayerMessage created = new ReportPlayerMessage();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                string reportedName = reader.ReadString();
                if (reportedName != null) {
                    obj.reportedName = reportedName;
                }
                continue;
            }
            if (field == 4) {
                if (obj == null) {
                    ReportPlayerMessage created = new ReportPlayerMessage();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                obj.reportedId = reader.ReadInt64();
                continue;
            }
            if (field == 5) {
                if (obj == null) {
                    ReportPlayerMessage created = new ReportPlayerMessage();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                string reportedMessage = reader.ReadString();
                if (reportedMessage != null) {
                    obj.reportedMessage = reportedMessage;
                }
                continue;
            }
            if (obj == null) {
                ReportPlayerMessage created = new ReportPlayerMessage();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            reader.SkipField();
        }
        if (obj == null) {
            ReportPlayerMessage created = new ReportPlayerMessage();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
    /// <summary>
    /// RequestLockMessage writes the user id plus two flags. False flags are omitted, and true ones
    /// go out as varint 1.
    /// </summary>
    private static void Write(RequestLockMessage obj, ProtoBuf.ProtoWriter writer) {
        if (obj.GetType() != typeof(RequestLockMessage)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(RequestLockMessage), obj.GetType());
        }
        long userId = obj.userId;
        if (userId != 0L) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(userId, writer);
        }
        // Only true is written, so a false flag and an absent field look the same on the wire.
        bool attacking = obj.attacking;
        if (attacking) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(attacking, writer);
        }
        bool banned = obj.banned;
        if (banned) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(banned, writer);
        }
    }
    /// <summary>
    /// Because false flags are never written, a reused obj with a flag already true stays true
    /// unless the stream carries that field. Ids come back via ReadInt64 and flags via ReadBoolean.
    /// </summary>
    private static RequestLockMessage Read(RequestLockMessage obj, ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (field == 1) {
                if (obj == null) {
                    RequestLockMessage created = new RequestLockMessage();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                obj.userId = reader.ReadInt64();
                continue;
            }
            if (field == 2) {
                if (obj == null) {
                    RequestLockMessage created = new RequestLockMessage();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                obj.attacking = reader.ReadBoolean();
                continue;
            }
            if (field == 3) {
                if (obj == null) {
                    RequestLockMessage created = new RequestLockMessage();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                obj.banned = reader.ReadBoolean();
                continue;
            }
            if (obj == null) {
                RequestLockMessage created = new RequestLockMessage();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            reader.SkipField();
        }
        if (obj == null) {
            RequestLockMessage created = new RequestLockMessage();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
    /// <summary>
    /// Writes the user id as a 64-bit varint and the two levels as 32-bit varints in fields 2 and
    /// 3, each skipped when zero.
    /// </summary>
    private static void Write(RequestRandomEnemyMessage obj, ProtoBuf.ProtoWriter writer) {
        if (obj.GetType() != typeof(RequestRandomEnemyMessage)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(RequestRandomEnemyMessage), obj.GetType());
        }
        long userId = obj.userId;
        if (userId != 0L) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(userId, writer);
        }
        // hqLevel and battleRank use WriteInt32, so a negative value still costs ten bytes as a
        // varint.
        int hqLevel = obj.hqLevel;
        if (hqLevel != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(hqLevel, writer);
        }
        int battleRank = obj.battleRank;
        if (battleRank != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(battleRank, writer);
        }
    }
    /// <summary>
    /// Reads fields 1 to 3 back into userId, hqLevel and battleRank; any other field is skipped.
    /// </summary>
    private static RequestRandomEnemyMessage Read(RequestRandomEnemyMessage obj, ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (field == 1) {
                if (obj == null) {
                    RequestRandomEnemyMessage created = new RequestRandomEnemyMessage();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                obj.userId = reader.ReadInt64();
                continue;
            }
            if (field == 2) {
                if (obj == null) {
                    RequestRandomEnemyMessage created = new RequestRandomEnemyMessage();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                obj.hqLevel = reader.ReadInt32();
                continue;
            }
            if (field == 3) {
                if (obj == null) {
                    RequestRandomEnemyMessage created = new RequestRandomEnemyMessage();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                obj.battleRank = reader.ReadInt32();
                continue;
            }
            if (obj == null) {
                RequestRandomEnemyMessage created = new RequestRandomEnemyMessage();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            reader.SkipField();
        }
        if (obj == null) {
            RequestRandomEnemyMessage created = new RequestRandomEnemyMessage();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
    /// <summary>
    /// Serializes a top-list request: the flag in field 1 only when true, the localization id in
    /// field 2 when not null, and the timestamp in field 3 unconditionally.
    /// </summary>
    private static void Write(RequestTopList obj, ProtoBuf.ProtoWriter writer) {
        if (obj.GetType() != typeof(RequestTopList)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(RequestTopList), obj.GetType());
        }
        // A false flag writes nothing, so the flag appears on the wire only when true, as header
        // byte 8 followed by payload 1.
        bool isAlliance = obj.isAlliance;
        if (isAlliance) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(isAlliance, writer);
        }
        string localizationId = obj.localizationId;
        if (localizationId != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(localizationId, writer);
        }
        // As in ProtoSaveFileWithUserId, the DateTime is a nested message under a length-delimited
        // header and is written even when it holds the default value.
        System.DateTime timestamp = obj.timestamp;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
        ProtoBuf.BclHelpers.WriteDateTime(timestamp, writer);
    }
}
