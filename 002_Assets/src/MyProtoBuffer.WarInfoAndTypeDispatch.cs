/*
 * Serializes and deserializes objects for a protobuf-net TypeModel through strongly typed
 * Write/Read pairs, with no reflection at run time. GetKeyImpl turns a System.Type into an integer
 * key by looking it up in the knownTypes dictionary. Serialize and Deserialize then switch on that
 * key to call the matching Write or Read overload, so each key must mean the same type in
 * knownTypes and in both switches. The WarBattleArray and WarInfo pairs show the pattern: Write
 * emits only fields that hold data, and Read loops over field headers, creates the object lazily
 * and skips fields it does not know.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
public sealed partial class MyProtoBuffer : ProtoBuf.Meta.TypeModel {
	/// <summary>
	/// Writes each of the eleven arrays as a repeated field numbered 1 to 11, with one header per
	/// element and no packed block. A null array writes nothing at all, so on reading it comes back
	/// null rather than empty.
	/// </summary>
	static void Write(WarBattleArray a, ProtoWriter b) {
		// The exact-type check means a subclass instance is refused with an exception, so a
		// derived type's extra members are never silently dropped.
		if(a.GetType() != typeof(WarBattleArray))TypeModel.ThrowUnexpectedSubtype(typeof(WarBattleArray), a.GetType());
		long[] h = a.WarID;
		if(null!=h)for(int i0=0,i1=h.Length;i0<i1;i0++) {
			// Every element gets its own header. For example, WarID {5, 7} is written as header 1,
			// 5, header 1, 7.
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
			ProtoWriter.WriteInt64(h[i0], b);
		}
		System.DateTime[] i = a.timestamp;
		if(null!=i)for(int j0=0,j1=i.Length;j0<j1;j0++) {
			// BclHelpers writes a DateTime as a small nested message, which is why this field uses
			// WireType.String instead of Variant.
			ProtoWriter.WriteFieldHeader(2, WireType.String, b);
			BclHelpers.WriteDateTime(i[j0], b);
		}
		long[] j = a.player1;
		if(null!=j)for(int k0=0,k1=j.Length;k0<k1;k0++) {
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
			ProtoWriter.WriteInt64(j[k0], b);
		}
		long[] k = a.player2;
		if(null!=k)for(int l0=0,l1=k.Length;l0<l1;l0++) {
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
			ProtoWriter.WriteInt64(k[l0], b);
		}
		string[] l = a.player1Name;
		if(null!=l)for(int m0=0,m1=l.Length;m0<m1;m0++) {
			// Null entries are skipped, not written as empty strings. Reading back {"a", null,
			// "b"} gives {"a", "b"}, so the array can end up shorter than the parallel arrays and
			// its positions shift.
			if(l[m0]==null)continue;
			ProtoWriter.WriteFieldHeader(5, WireType.String, b);
			ProtoWriter.WriteString(l[m0], b);
		}
		string[] m = a.player2Name;
		if(null!=m)for(int n0=0,n1=m.Length;n0<n1;n0++) {
			if(m[n0]==null)continue;
			ProtoWriter.WriteFieldHeader(6, WireType.String, b);
			ProtoWriter.WriteString(m[n0], b);
		}
		int[] n = a.winner;
		if(null!=n)for(int o0=0,o1=n.Length;o0<o1;o0++) {
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, b);
			ProtoWriter.WriteInt32(n[o0], b);
		}
		int[] o = a.attacker;
		if(null!=o)for(int p0=0,p1=o.Length;p0<p1;p0++) {
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, b);
			ProtoWriter.WriteInt32(o[p0], b);
		}
		int[] p = a.resultPoints;
		if(null!=p)for(int q0=0,q1=p.Length;q0<q1;q0++) {
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, b);
			ProtoWriter.WriteInt32(p[q0], b);
		}
		int[] q = a.player1Rank;
		if(null!=q)for(int r0=0,r1=q.Length;r0<r1;r0++) {
			ProtoWriter.WriteFieldHeader(10, WireType.Variant, b);
			ProtoWriter.WriteInt32(q[r0], b);
		}
		int[] r = a.player2Rank;
		if(null!=r)for(int s0=0,s1=r.Length;s0<s1;s0++) {
			ProtoWriter.WriteFieldHeader(11, WireType.Variant, b);
			ProtoWriter.WriteInt32(r[s0], b);
		}
	}
	/// <summary>
	/// Reads field headers until ReadFieldHeader returns 0, which marks the end of the current
	/// message. Each array case appends what it read to any array the instance already holds.
	/// Reading into an existing object therefore merges with it rather than replacing it, and a
	/// field split into several runs across the stream is joined in order.
	/// </summary>
	static WarBattleArray Read(WarBattleArray a, ProtoReader b) {
		int fieldNumber;
		while((fieldNumber = b.ReadFieldHeader()) > 0) {
			switch(fieldNumber) {
				case 1:
					// The instance is created only when the first field arrives. NoteObject
					// registers it with the reader before any of its data is read.
					if(a==null) {
						WarBattleArray tmp = new WarBattleArray();
						ProtoReader.NoteObject(tmp, b);
						a = tmp;
					}
				{
					long[] x = a.WarID;
					var tmp = new List<long>();
					// Both encodings are accepted. WireType.String means a packed, length-prefixed
					// block of varints; any other wire type means a run of separately headed
					// values.
					if (b.WireType == WireType.String) {
						SubItemToken tok = ProtoReader.StartSubItem(b);
						while (ProtoReader.HasSubValue(WireType.Variant, b)) tmp.Add(b.ReadInt64());
						ProtoReader.EndSubItem(tok, b);
					} else {
						int field = b.FieldNumber;
						// The first value's header has already been consumed, hence do-while.
						// TryReadFieldHeader moves on only if the next header has the same field
						// number; otherwise it leaves that header for the outer loop.
						do tmp.Add(b.ReadInt64());
						while(b.TryReadFieldHeader(field));
					}
					// Existing elements go first and the new ones follow. For example, WarID holds
					// {1, 2} and the stream brings 3 and 4: offset is 2, y has length 4 and ends
					// as {1, 2, 3, 4}.
					int offset = (null==x) ? 0 : x.Length;
					long[] y = new long[offset + tmp.Count];
					if(offset>0) x.CopyTo(y, 0);
					tmp.CopyTo(y, offset);
					if(null!=y) a.WarID = y;
				}
				break;
				case 2:
					if(a==null) {
						WarBattleArray tmp = new WarBattleArray();
						ProtoReader.NoteObject(tmp, b);
						a = tmp;
					}
				{
					System.DateTime[] x = a.timestamp;
					var tmp = new List<System.DateTime>();
					// Timestamps are read only in the unpacked form, because each DateTime is a
					// length-delimited sub-message and cannot appear inside a packed block.
					int field = b.FieldNumber;
					do tmp.Add(BclHelpers.ReadDateTime(b));
					while(b.TryReadFieldHeader(field));
					// The same append rule as WarID applies: existing timestamps are kept ahead of
					// the newly read ones.
					int offset = (null==x) ? 0 : x.Length;
					System.DateTime[] y = new System.DateTime[offset + tmp.Count];
					if(offset>0) x.CopyTo(y, 0);
					tmp.CopyTo(y, offset);
					if(null!=y) a.timestamp = y;
				}
				break;
				case 3:
					if(a==null) {
						WarBattleArray tmp = new WarBattleArray();
						ProtoReader.NoteObject(tmp, b);
						a = tmp;
					}
				{
					long[] x = a.player1;
					var tmp = new List<long>();
					if (b.WireType == WireType.String) {
						SubItemToken tok = ProtoReader.StartSubItem(b);
						while (ProtoReader.HasSubValue(WireType.Variant, b)) tmp.Add(b.ReadInt64());
						ProtoReader.EndSubItem(tok, b);
					} else {
						int field = b.FieldNumber;
						do tmp.Add(b.ReadInt64());
						while(b.TryReadFieldHeader(field));
					}
					int offset = (null==x) ? 0 : x.Length;
					long[] y = new long[offset + tmp.Count];
					if(offset>0) x.CopyTo(y, 0);
					tmp.CopyTo(y, offset);
					if(null!=y) a.player1 = y;
				}
				break;
				case 4:
					if(a==null) {
						WarBattleArray tmp = new WarBattleArray();
						ProtoReader.NoteObject(tmp, b);
						a = tmp;
					}
				{
					long[] x = a.player2;
					var tmp = new List<long>();
					if (b.WireType == WireType.String) {
						SubItemToken tok = ProtoReader.StartSubItem(b);
						while (ProtoReader.HasSubValue(WireType.Variant, b)) tmp.Add(b.ReadInt64());
						ProtoReader.EndSubItem(tok, b);
					} else {
						int field = b.FieldNumber;
						do tmp.Add(b.ReadInt64());
						while(b.TryReadFieldHeader(field));
					}
					int offset = (null==x) ? 0 : x.Length;
					long[] y = new long[offset + tmp.Count];
					if(offset>0) x.CopyTo(y, 0);
					tmp.CopyTo(y, offset);
					if(null!=y) a.player2 = y;
				}
				break;
				case 5:
					if(a==null) {
						WarBattleArray tmp = new WarBattleArray();
						ProtoReader.NoteObject(tmp, b);
						a = tmp;
					}
				{
					string[] x = a.player1Name;
					var tmp = new List<string>();
					int field = b.FieldNumber;
					// Strings are length-delimited too, so only the unpacked run of field 5
					// headers is handled here.
					do tmp.Add(b.ReadString());
					while(b.TryReadFieldHeader(field));
					int offset = (null==x) ? 0 : x.Length;
					string[] y = new string[offset + tmp.Count];
					if(offset>0) x.CopyTo(y, 0);
					tmp.CopyTo(y, offset);
					if(null!=y) a.player1Name = y;
				}
				break;
				case 6:
					if(a==null) {
						WarBattleArray tmp = new WarBattleArray();
						ProtoReader.NoteObject(tmp, b);
						a = tmp;
					}
				{
					string[] x = a.player2Name;
					var tmp = new List<string>();
					int field = b.FieldNumber;
					// player2Name follows player1Name's logic with field 6. Any nulls skipped on
					// writing are simply absent from the stream.
					do tmp.Add(b.ReadString());
					while(b.TryReadFieldHeader(field));
					int offset = (null==x) ? 0 : x.Length;
					string[] y = new string[offset + tmp.Count];
					if(offset>0) x.CopyTo(y, 0);
					tmp.CopyTo(y, offset);
					if(null!=y) a.player2Name = y;
				}
				break;
				case 7:
					if(a==null) {
						WarBattleArray tmp = new WarBattleArray();
						ProtoReader.NoteObject(tmp, b);
						a = tmp;
					}
				{
					int[] x = a.winner;
					var tmp = new List<int>();
					if (b.WireType == WireType.String) {
						SubItemToken tok = ProtoReader.StartSubItem(b);
						while (ProtoReader.HasSubValue(WireType.Variant, b)) tmp.Add(b.ReadInt32());
						ProtoReader.EndSubItem(tok, b);
					} else {
						int field = b.FieldNumber;
						do tmp.Add(b.ReadInt32());
						while(b.TryReadFieldHeader(field));
					}
					int offset = (null==x) ? 0 : x.Length;
					int[] y = new int[offset + tmp.Count];
					if(offset>0) x.CopyTo(y, 0);
					tmp.CopyTo(y, offset);
					if(null!=y) a.winner = y;
				}
				break;
				case 8:
					if(a==null) {
						WarBattleArray tmp = new WarBattleArray();
						ProtoReader.NoteObject(tmp, b);
						a = tmp;
					}
				{
					int[] x = a.attacker;
					var tmp = new List<int>();
					if (b.WireType == WireType.String) {
						SubItemToken tok = ProtoReader.StartSubItem(b);
						while (ProtoReader.HasSubValue(WireType.Variant, b)) tmp.Add(b.ReadInt32());
						ProtoReader.EndSubItem(tok, b);
					} else {
						int field = b.FieldNumber;
						do tmp.Add(b.ReadInt32());
						while(b.TryReadFieldHeader(field));
					}
					int offset = (null==x) ? 0 : x.Length;
					int[] y = new int[offset + tmp.Count];
					if(offset>0) x.CopyTo(y, 0);
					tmp.CopyTo(y, offset);
					if(null!=y) a.attacker = y;
				}
				break;
				case 9:
					if(a==null) {
						WarBattleArray tmp = new WarBattleArray();
						ProtoReader.NoteObject(tmp, b);
						a = tmp;
					}
				{
					int[] x = a.resultPoints;
					var tmp = new List<int>();
					if (b.WireType == WireType.String) {
						SubItemToken tok = ProtoReader.StartSubItem(b);
						while (ProtoReader.HasSubValue(WireType.Variant, b)) tmp.Add(b.ReadInt32());
						ProtoReader.EndSubItem(tok, b);
					} else {
						int field = b.FieldNumber;
						do tmp.Add(b.ReadInt32());
						while(b.TryReadFieldHeader(field));
					}
					int offset = (null==x) ? 0 : x.Length;
					int[] y = new int[offset + tmp.Count];
					if(offset>0) x.CopyTo(y, 0);
					tmp.CopyTo(y, offset);
					if(null!=y) a.resultPoints = y;
				}
				break;
				case 10:
					if(a==null) {
						WarBattleArray tmp = new WarBattleArray();
						ProtoReader.NoteObject(tmp, b);
						a = tmp;
					}
				{
					int[] x = a.player1Rank;
					var tmp = new List<int>();
					if (b.WireType == WireType.String) {
						SubItemToken tok = ProtoReader.StartSubItem(b);
						while (ProtoReader.HasSubValue(WireType.Variant, b)) tmp.Add(b.ReadInt32());
						ProtoReader.EndSubItem(tok, b);
					} else {
						int field = b.FieldNumber;
						do tmp.Add(b.ReadInt32());
						while(b.TryReadFieldHeader(field));
					}
					int offset = (null==x) ? 0 : x.Length;
					int[] y = new int[offset + tmp.Count];
					if(offset>0) x.CopyTo(y, 0);
					tmp.CopyTo(y, offset);
					if(null!=y) a.player1Rank = y;
				}
				break;
				case 11:
					if(a==null) {
						WarBattleArray tmp = new WarBattleArray();
						ProtoReader.NoteObject(tmp, b);
						a = tmp;
					}
				{
					int[] x = a.player2Rank;
					var tmp = new List<int>();
					if (b.WireType == WireType.String) {
						SubItemToken tok = ProtoReader.StartSubItem(b);
						while (ProtoReader.HasSubValue(WireType.Variant, b)) tmp.Add(b.ReadInt32());
						ProtoReader.EndSubItem(tok, b);
					} else {
						int field = b.FieldNumber;
						do tmp.Add(b.ReadInt32());
						while(b.TryReadFieldHeader(field));
					}
					int offset = (null==x) ? 0 : x.Length;
					int[] y = new int[offset + tmp.Count];
					if(offset>0) x.CopyTo(y, 0);
					tmp.CopyTo(y, offset);
					if(null!=y) a.player2Rank = y;
				}
				break;
				// Unknown field numbers are skipped rather than rejected, so a message with extra
				// fields still parses. The object is still created, as in the known cases.
				default:
					if(a==null) {
						WarBattleArray tmp = new WarBattleArray();
						ProtoReader.NoteObject(tmp, b);
						a = tmp;
					}
					// SkipField uses the current wire type to step over the whole field, including
					// a length-delimited payload.
					b.SkipField();
					break;
			}
		}
		// A message with no fields at all still yields a fresh, registered instance instead of
		// null.
		if(a==null) {
			WarBattleArray tmp = new WarBattleArray();
			ProtoReader.NoteObject(tmp, b);
			a = tmp;
		}
		return a;
	}
	/// <summary>
	/// Writes the single warId as field 1. Zero is omitted, so a WarInfo with warId 0 serializes to
	/// no bytes.
	/// </summary>
	static void Write(WarInfo a, ProtoWriter b) {
		if(a.GetType() != typeof(WarInfo))TypeModel.ThrowUnexpectedSubtype(typeof(WarInfo), a.GetType());
		int k = a.warId;
		// Leaving out the default keeps the message empty when there is no data. The reader side
		// gets it back because it never assigns warId when field 1 is absent.
		if(k !=(int)0) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
			ProtoWriter.WriteInt32(k, b);
		}
	}
	/// <summary>
	/// Reads field 1 into warId, and later occurrences overwrite earlier ones, so the last value in
	/// the stream wins. If field 1 never appears, warId keeps the value the instance already had.
	/// </summary>
	static WarInfo Read(WarInfo a, ProtoReader b) {
		int fieldNumber;
		while((fieldNumber = b.ReadFieldHeader()) > 0) {
			switch(fieldNumber) {
				case 1:
					if(a==null) {
						WarInfo tmp = new WarInfo();
						ProtoReader.NoteObject(tmp, b);
						a = tmp;
					}
					// ReadInt32 reads the varint that follows the header. For an existing instance
					// this replaces whatever warId held.
					a.warId = b.ReadInt32();
					break;
				default:
					if(a==null) {
						WarInfo tmp = new WarInfo();
						ProtoReader.NoteObject(tmp, b);
						a = tmp;
					}
					// Unknown fields are skipped, the same as in WarBattleArray.
					b.SkipField();
					break;
			}
		}
		// A payload with no fields, such as one written for warId 0, still produces an instance
		// here.
		if(a==null) {
			WarInfo tmp = new WarInfo();
			ProtoReader.NoteObject(tmp, b);
			a = tmp;
		}
		return a;
	}
	/// <summary>
	/// Looks the type up in knownTypes and returns -1 when it is absent, which the TypeModel base
	/// class treats as an unknown type. Only the exact type is matched, which fits the exact-type
	/// checks in the Write methods.
	/// </summary>
	protected override int GetKeyImpl(System.Type a) {
		int b;
		if(knownTypes.TryGetValue(a, out b)) return b;
		return -1;
	}
	/// <summary>
	/// Sends the object to the Write overload for key a. The cast throws InvalidCastException if b
	/// is not that type. A key outside 0 to 81 matches no case and writes nothing, with no error.
	/// </summary>
	protected override void Serialize(int a, object b, ProtoWriter c) {
		switch(a) {
			// The key numbers here must agree with the values in knownTypes and with the same
			// cases in Deserialize. Renumbering any one of them without the others would send data
			// to the wrong type.
			case 0:
				Write((AllianceAction)b, c);
				break;
			case 1:
				Write((AllianceBoardMessageItem)b, c);
				break;
			case 2:
				Write((AllianceBoardMessages)b, c);
				break;
			case 3:
				Write((AllianceBoardMessageSeen)b, c);
				break;
			case 4:
				Write((AllianceChatMessage)b, c);
				break;
			case 5:
				Write((AllianceListMessage)b, c);
				break;
			case 6:
				Write((AllianceUsers)b, c);
				break;
			case 7:
				Write((AllianceUsersNew)b, c);
				break;
			case 8:
				Write((AllianceUsersUpdate7)b, c);
				break;
			case 9:
				Write((AllocateUnitAction)b, c);
				break;
			case 10:
				Write((AnnouncementsMessage)b, c);
				break;
			case 11:
				Write((AttackBuildingAction)b, c);
				break;
			case 12:
				Write((BagItemMessage)b, c);
				break;
			case 13:
				Write((BaseLayoutRandomSeedsMessage)b, c);
				break;
			case 14:
				Write((BattleEndAction)b, c);
				break;
			case 15:
				Write((BlueprintRandomSeed)b, c);
				break;
			case 16:
				Write((BuildingAction)b, c);
				break;
			case 17:
				Write((BuildingDamageAction)b, c);
				break;
			case 18:
				Write((ChatMessage)b, c);
				break;
			case 19:
				Write((ClientIPMessage)b, c);
				break;
			case 20:
				Write((Command)b, c);
				break;
			case 21:
				Write((Container)b, c);
				break;
			case 22:
				Write((CreateAlliance)b, c);
				break;
			case 23:
				Write((CSVDataUpdate)b, c);
				break;
			case 24:
				Write((CSVDataUpdateV2)b, c);
				break;
			case 25:
				Write((CSVFilesSync)b, c);
				break;
			case 26:
				Write((DailyMissionsMessage)b, c);
				break;
			case 27:
				Write((DeployUnitAction)b, c);
				break;
			case 28:
				Write((DestroyableAction)b, c);
				break;
			case 29:
				Write((DonateTroopsAction)b, c);
				break;
			case 30:
				Write((DonateTroopsIdsMessage)b, c);
				break;
			case 31:
				Write((EditAlliance)b, c);
				break;
			case 32:
				Write((EnterNameAction)b, c);
				break;
			case 33:
				Write((FacebookIDMessage)b, c);
				break;
			case 34:
				Write((FinishUnitTrainingAction)b, c);
				break;
			case 35:
				Write((FriendsData)b, c);
				break;
			case 36:
				Write((GameCenterIDMessage)b, c);
				break;
			case 37:
				Write((GeneratedDestroyablesMessage)b, c);
				break;
			case 38:
				Write((GetAllianceChatMessages)b, c);
				break;
			case 39:
				Write((GetAllianceData)b, c);
				break;
			case 40:
				Write((GetWarInfo)b, c);
				break;
			case 41:
				Write((GiftBagMessage)b, c);
				break;
			case 42:
				Write((InAppPurchaseAndroid)b, c);
				break;
			case 43:
				Write((InAppPurchaseMessageGooglePlay)b, c);
				break;
			case 44:
				Write((InAppPurchasMessage)b, c);
				break;
			case 45:
				Write((InitEnemySync)b, c);
				break;
			case 46:
				Write((JoinAllianceAction)b, c);
				break;
			case 47:
				Write((ListByID)b, c);
				break;
			case 48:
				Write((MoveAction)b, c);
				break;
			case 49:
				Write((NewBuildingAction)b, c);
				break;
			case 50:
				Write((NewLayoutAction)b, c);
				break;
			case 51:
				Write((OutOfSyncMessage)b, c);
				break;
			case 52:
				Write((OutOfSyncMessageNew)b, c);
				break;
			case 53:
				Write((ProtoSaveFile)b, c);
				break;
			case 54:
				Write((ProtoSaveFileWithUserId)b, c);
				break;
			case 55:
				Write((ProtoUCLogin)b, c);
				break;
			case 56:
				Write((PublicDnsMessage)b, c);
				break;
			case 57:
				Write((PushNotificationIDMessage)b, c);
				break;
			case 58:
				Write((Reconnect)b, c);
				break;
			case 59:
				Write((ReconnectWithId)b, c);
				break;
			case 60:
				Write((ReplayCommandMessage)b, c);
				break;
			case 61:
				Write((ReplayDebugMessage)b, c);
				break;
			case 62:
				Write((ReportPlayerMessage)b, c);
				break;
			case 63:
				Write((RequestLockMessage)b, c);
				break;
			case 64:
				Write((RequestRandomEnemyMessage)b, c);
				break;
			case 65:
				Write((RequestTopList)b, c);
				break;
			case 66:
				Write((ResearchUnitAction)b, c);
				break;
			case 67:
				Write((SaveAsAction)b, c);
				break;
			case 68:
				Write((SearchAllianceAction)b, c);
				break;
			case 69:
				Write((SendString)b, c);
				break;
			case 70:
				Write((SetReserveUnitAction)b, c);
				break;
			case 71:
				Write((SpecialOfferMessage)b, c);
				break;
			case 72:
				Write((SyncConnection)b, c);
				break;
			case 73:
				Write((TerrainChangeMessage)b, c);
				break;
			case 74:
				Write((TeslaTowerChargeLeft)b, c);
				break;
			case 75:
				Write((TopListAction)b, c);
				break;
			case 76:
				Write((TrainUnit)b, c);
				break;
			case 77:
				Write((UnitPositionsMessage)b, c);
				break;
			case 78:
				Write((UserInfo)b, c);
				break;
			case 79:
				Write((UserList)b, c);
				break;
			case 80:
				// Key 80 routes to the WarBattleArray writer above.
				Write((WarBattleArray)b, c);
				break;
			case 81:
				// Key 81 routes to the WarInfo writer above.
				Write((WarInfo)b, c);
				break;
		}
	}
	/// <summary>
	/// Sends b to the Read overload for key a and returns the result. b may be null, in which case
	/// Read creates the instance, or an existing object that Read merges into. A null b passes
	/// through the casts without error.
	/// </summary>
	protected override object Deserialize(int a, object b, ProtoReader c) {
		switch (a) {
			case 0:
				// Each Read returns the instance it filled, which may be a new object rather than
				// b itself, so callers must use the return value.
				return Read((AllianceAction)b, c);
			case 1:
				return Read((AllianceBoardMessageItem)b, c);
			case 2:
				return Read((AllianceBoardMessages)b, c);
			case 3:
				return Read((AllianceBoardMessageSeen)b, c);
			case 4:
				return Read((AllianceChatMessage)b, c);
			case 5:
				return Read((AllianceListMessage)b, c);
			case 6:
				return Read((AllianceUsers)b, c);
			case 7:
				return Read((AllianceUsersNew)b, c);
			case 8:
				return Read((AllianceUsersUpdate7)b, c);
			case 9:
				return Read((AllocateUnitAction)b, c);
			case 10:
				return Read((AnnouncementsMessage)b, c);
			case 11:
				return Read((AttackBuildingAction)b, c);
			case 12:
				return Read((BagItemMessage)b, c);
			case 13:
				return Read((BaseLayoutRandomSeedsMessage)b, c);
			case 14:
				return Read((BattleEndAction)b, c);
			case 15:
				return Read((BlueprintRandomSeed)b, c);
			case 16:
				return Read((BuildingAction)b, c);
			case 17:
				return Read((BuildingDamageAction)b, c);
			case 18:
				return Read((ChatMessage)b, c);
			case 19:
				return Read((ClientIPMessage)b, c);
			case 20:
				return Read((Command)b, c);
			case 21:
				return Read((Container)b, c);
			case 22:
				return Read((CreateAlliance)b, c);
			case 23:
				return Read((CSVDataUpdate)b, c);
			case 24:
				return Read((CSVDataUpdateV2)b, c);
			case 25:
				return Read((CSVFilesSync)b, c);
			case 26:
				return Read((DailyMissionsMessage)b, c);
			case 27:
				return Read((DeployUnitAction)b, c);
			case 28:
				return Read((DestroyableAction)b, c);
			case 29:
				return Read((DonateTroopsAction)b, c);
			case 30:
				return Read((DonateTroopsIdsMessage)b, c);
			case 31:
				return Read((EditAlliance)b, c);
			case 32:
				return Read((EnterNameAction)b, c);
			case 33:
				return Read((FacebookIDMessage)b, c);
			case 34:
				return Read((FinishUnitTrainingAction)b, c);
			case 35:
				return Read((FriendsData)b, c);
			case 36:
				return Read((GameCenterIDMessage)b, c);
			case 37:
				return Read((GeneratedDestroyablesMessage)b, c);
			case 38:
				return Read((GetAllianceChatMessages)b, c);
			case 39:
				return Read((GetAllianceData)b, c);
			case 40:
				return Read((GetWarInfo)b, c);
			case 41:
				return Read((GiftBagMessage)b, c);
			case 42:
				return Read((InAppPurchaseAndroid)b, c);
			case 43:
				return Read((InAppPurchaseMessageGooglePlay)b, c);
			case 44:
				return Read((InAppPurchasMessage)b, c);
			case 45:
				return Read((InitEnemySync)b, c);
			case 46:
				return Read((JoinAllianceAction)b, c);
			case 47:
				return Read((ListByID)b, c);
			case 48:
				return Read((MoveAction)b, c);
			case 49:
				return Read((NewBuildingAction)b, c);
			case 50:
				return Read((NewLayoutAction)b, c);
			case 51:
				return Read((OutOfSyncMessage)b, c);
			case 52:
				return Read((OutOfSyncMessageNew)b, c);
			case 53:
				return Read((ProtoSaveFile)b, c);
			case 54:
				return Read((ProtoSaveFileWithUserId)b, c);
			case 55:
				return Read((ProtoUCLogin)b, c);
			case 56:
				return Read((PublicDnsMessage)b, c);
			case 57:
				return Read((PushNotificationIDMessage)b, c);
			case 58:
				return Read((Reconnect)b, c);
			case 59:
				return Read((ReconnectWithId)b, c);
			case 60:
				return Read((ReplayCommandMessage)b, c);
			case 61:
				return Read((ReplayDebugMessage)b, c);
			case 62:
				return Read((ReportPlayerMessage)b, c);
			case 63:
				return Read((RequestLockMessage)b, c);
			case 64:
				return Read((RequestRandomEnemyMessage)b, c);
			case 65:
				return Read((RequestTopList)b, c);
			case 66:
				return Read((ResearchUnitAction)b, c);
			case 67:
				return Read((SaveAsAction)b, c);
			case 68:
				return Read((SearchAllianceAction)b, c);
			case 69:
				return Read((SendString)b, c);
			case 70:
				return Read((SetReserveUnitAction)b, c);
			case 71:
				return Read((SpecialOfferMessage)b, c);
			case 72:
				return Read((SyncConnection)b, c);
			case 73:
				return Read((TerrainChangeMessage)b, c);
			case 74:
				return Read((TeslaTowerChargeLeft)b, c);
			case 75:
				return Read((TopListAction)b, c);
			case 76:
				return Read((TrainUnit)b, c);
			case 77:
				return Read((UnitPositionsMessage)b, c);
			case 78:
				return Read((UserInfo)b, c);
			case 79:
				return Read((UserList)b, c);
			case 80:
				// WarBattleArray reads append to any arrays already on b.
				return Read((WarBattleArray)b, c);
			case 81:
				// WarInfo reads overwrite warId only when field 1 is present.
				return Read((WarInfo)b, c);
		}
		// An unrecognised key returns null instead of throwing. Callers must handle a null result
		// for keys outside 0 to 81.
		return null;
	}
}
