	public sealed partial class MyProtoBuffer : global::ProtoBuf.Meta.TypeModel
	{
		/// <summary>
		/// Builds or extends a Container from the reader. It reads field headers until the reader
		/// reports no more and dispatches on the field number. For fields 1, 2 and 3 it appends the
		/// values read to whatever array the instance already holds, instead of replacing that
		/// array. Other field numbers are skipped. A null instance is created the first time one is
		/// needed, so the method returns a non-null Container even for an empty message.
		/// </summary>
		private static global::Container Read(global::Container instance, global::ProtoBuf.ProtoReader source)
		{
			int num;

			// ReadFieldHeader yields the next field number, and a value of zero or less ends the
			// loop at the end of the message. Each case ends with continue, so only numbers
			// without a case reach the skip code below the switch.
			while (((num = source.ReadFieldHeader()) > 0))
			{
				switch (num)
				{
					case 1:
					{
						// The instance is created lazily and handed to NoteObject before any field
						// is stored on it, so the reader knows the object from the moment it
						// exists. Every case and the code after the switch repeat this pattern.
						if ((instance == null))
						{
							global::Container container = new global::Container();
							global::ProtoBuf.ProtoReader.NoteObject((object)container, source);
							instance = container;
						}
						global::Container container2 = instance;
						// The current array is kept so the new strings can be placed after it.
						// Reading into an existing Container therefore merges names rather than
						// overwriting them.
						string[] value = container2.name;
						global::System.Collections.Generic.List<string> list = new global::System.Collections.Generic.List<string>();
						// The field number is saved so that TryReadFieldHeader consumes the next
						// header only when it repeats this same field. A header for any other
						// field is left in place for the outer loop to read.
						int num2 = source.FieldNumber;
						// A do-while is used because the header for the first string has already
						// been consumed, so one value is always read before checking for more.
						// Adjacent entries of field 1 are gathered in a single pass.
						do
						{
							list.Add(source.ReadString());
						}
						while ((source.TryReadFieldHeader(num2)));
						string[] array = value;
						int num3;
						// A null existing array counts as length zero. For example, an existing
						// array of 2 names plus 3 strings read gives a new array of 5. The old
						// items sit at indexes 0 and 1 and the new ones at 2 to 4.
						if ((value == null))
						{
							num3 = 0;
						}
						else
						{
							num3 = array.Length;
						}
						num2 = num3;
						string[] array2 = new string[(num3 + list.Count)];
						// Copying is skipped when there were no earlier items, which also keeps
						// CopyTo from being called on a null array.
						if ((num2 != 0))
						{
							value.CopyTo((global::System.Array)array2, 0);
						}
						// The new items start at the old length held in num2, directly after any
						// earlier entries.
						list.CopyTo(array2, num2);
						string[] array3 = array2;
						if ((array2 != null))
						{
							container2.name = array3;
						}
						continue;
					}
					// Field 2 follows the same append pattern as field 1, with a byte array for
					// each element instead of a string.
					case 2:
					{
						if ((instance == null))
						{
							global::Container container3 = new global::Container();
							global::ProtoBuf.ProtoReader.NoteObject((object)container3, source);
							instance = container3;
						}
						global::Container container4 = instance;
						byte[][] value2 = container4.data;
						global::System.Collections.Generic.List<byte[]> list2 = new global::System.Collections.Generic.List<byte[]>();
						int num4 = source.FieldNumber;
						do
						{
							// AppendBytes is given null, so each entry gets its own new byte array
							// rather than being added onto an earlier one.
							list2.Add(global::ProtoBuf.ProtoReader.AppendBytes((byte[])null, source));
						}
						while ((source.TryReadFieldHeader(num4)));
						byte[][] array4 = value2;
						int num5;
						if ((value2 == null))
						{
							num5 = 0;
						}
						else
						{
							num5 = array4.Length;
						}
						num4 = num5;
						// For example, 1 existing block plus 2 blocks read makes an outer array of
						// 3 entries, with the old block first.
						byte[][] array5 = new byte[(num5 + list2.Count)][];
						if ((num4 != 0))
						{
							value2.CopyTo((global::System.Array)array5, 0);
						}
						list2.CopyTo(array5, num4);
						byte[][] array6 = array5;
						if ((array5 != null))
						{
							container4.data = array6;
						}
						continue;
					}
					// Field 3 accepts integers in two wire layouts, so the code checks the wire
					// type of the header it just read before reading any value.
					case 3:
					{
						if ((instance == null))
						{
							global::Container container5 = new global::Container();
							global::ProtoBuf.ProtoReader.NoteObject((object)container5, source);
							instance = container5;
						}
						global::Container container6 = instance;
						int[] value3 = container6.orderNumber;
						global::System.Collections.Generic.List<int> list3 = new global::System.Collections.Generic.List<int>();
						// Any wire type other than String means the unpacked form. In that form
						// each int carries its own header and is gathered in a do-while, the same
						// way as the strings of field 1.
						if ((source.WireType != global::ProtoBuf.WireType.String))
						{
							int num6 = source.FieldNumber;
							do
							{
								list3.Add(source.ReadInt32());
							}
							while ((source.TryReadFieldHeader(num6)));
						}
						else
						{
							// The String wire type means the packed form: one length-delimited
							// block holding many varints. StartSubItem limits reading to that
							// block, and HasSubValue returns true while Variant values remain in
							// it. EndSubItem then closes the block and returns to the outer
							// message. For example, one block holding three varints adds three
							// entries in a single step.
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
							while ((global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)))
							{
								list3.Add(source.ReadInt32());
							}
							global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						}
						int[] array7 = value3;
						int num7;
						if ((value3 == null))
						{
							num7 = 0;
						}
						else
						{
							num7 = array7.Length;
						}
						int num9;
						// num8 and num9 both hold the old array length. num9 decides whether the
						// old items are copied, and num8 gives the offset where the new ones
						// start.
						int num8 = (num9 = num7);
						int[] array8 = new int[(num7 + list3.Count)];
						if ((num9 != 0))
						{
							value3.CopyTo((global::System.Array)array8, 0);
						}
						list3.CopyTo(array8, num8);
						int[] array9 = array8;
						if ((array8 != null))
						{
							container6.orderNumber = array9;
						}
						continue;
					}
				}
				// Field numbers with no case fall through the switch to here. The instance is
				// still created, so a message made only of unknown fields yields an empty
				// Container rather than null. SkipField then discards that field's payload,
				// whatever its wire type.
				if ((instance == null))
				{
					global::Container container7 = new global::Container();
					global::ProtoBuf.ProtoReader.NoteObject((object)container7, source);
					instance = container7;
				}
				source.SkipField();
			}
			// This branch is reached when the message held no fields at all. A fresh Container is
			// returned, so callers never receive null.
			if ((instance == null))
			{
				global::Container container8 = new global::Container();
				global::ProtoBuf.ProtoReader.NoteObject((object)container8, source);
				instance = container8;
			}
			return instance;
		}

		/// <summary>
		/// Writes a CreateAlliance as up to six fields, numbered 1 to 6, which the CreateAlliance
		/// Read below maps back to the same members. Members left at their default (null for
		/// strings, zero for numbers) are not written at all. A reader therefore finds those fields
		/// absent and keeps whatever value its target instance already holds.
		/// </summary>
		private static void Write(global::CreateAlliance instance, global::ProtoBuf.ProtoWriter dest)
		{
			// Only the exact CreateAlliance type is accepted. An instance of any derived type
			// reaches ThrowUnexpectedSubtype, because this writer emits only the members listed
			// here.
			if (((object)instance.GetType() != typeof(global::CreateAlliance)))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::CreateAlliance), instance.GetType());
			}
			string text = instance.allianceName;
			// A null name writes nothing. An empty string is not null, so it is still written as a
			// field of zero length.
			if ((text == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(text, dest);
			}
			byte lockType = instance.lockType;
			// lockType is a byte written as a varint on field 2. A zero value is skipped and costs
			// no bytes on the wire.
			if ((lockType != 0))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteByte(lockType, dest);
			}
			int miniumBattleRank = instance.miniumBattleRank;
			// miniumBattleRank goes out as an Int32 varint on field 3, again only when it is
			// non-zero.
			if ((miniumBattleRank != 0))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(miniumBattleRank, dest);
			}
			short flagFrame = instance.flagFrame;
			// flagFrame and flagBanner are shorts, written as varints on fields 4 and 5. For
			// example, a flagFrame of 0 with a flagBanner of 3 emits only the header and value of
			// field 5.
			if ((flagFrame != 0))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt16(flagFrame, dest);
			}
			short flagBanner = instance.flagBanner;
			if ((flagBanner != 0))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt16(flagBanner, dest);
			}
			string description = instance.description;
			// description is written last, on field 6. The fields go out in ascending number
			// order, matching the order of the member reads above.
			if ((description == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(description, dest);
			}
		}

		/// <summary>
		/// Reads fields 1 to 6 into the CreateAlliance members that the writer above took them
		/// from. Each case assigns rather than appends, so if a field number appears twice, the
		/// later value wins. Lazy creation, skipping of unknown numbers and the non-null result
		/// follow the same pattern as the Container reader.
		/// </summary>
		private static global::CreateAlliance Read(global::CreateAlliance instance, global::ProtoBuf.ProtoReader source)
		{
			int num;

			while (((num = source.ReadFieldHeader()) > 0))
			{
				switch (num)
				{
					case 1:
					{
						if ((instance == null))
						{
							global::CreateAlliance createAlliance = new global::CreateAlliance();
							global::ProtoBuf.ProtoReader.NoteObject((object)createAlliance, source);
							instance = createAlliance;
						}
						global::CreateAlliance createAlliance2 = instance;
						string text = source.ReadString();
						// A null result from ReadString leaves allianceName as it was, so an
						// earlier value is not cleared.
						if ((text != null))
						{
							createAlliance2.allianceName = text;
						}
						continue;
					}
					case 2:
					{
						if ((instance == null))
						{
							global::CreateAlliance createAlliance3 = new global::CreateAlliance();
							global::ProtoBuf.ProtoReader.NoteObject((object)createAlliance3, source);
							instance = createAlliance3;
						}
						// Numeric fields are stored directly, with no null check. ReadByte reads
						// back the varint that WriteByte emits for field 2.
						instance.lockType = source.ReadByte();
						continue;
					}
					case 3:
					{
						if ((instance == null))
						{
							global::CreateAlliance createAlliance4 = new global::CreateAlliance();
							global::ProtoBuf.ProtoReader.NoteObject((object)createAlliance4, source);
							instance = createAlliance4;
						}
						// ReadInt32 pairs with the WriteInt32 call on field 3 in the writer.
						instance.miniumBattleRank = source.ReadInt32();
						continue;
					}
					case 4:
					{
						if ((instance == null))
						{
							global::CreateAlliance createAlliance5 = new global::CreateAlliance();
							global::ProtoBuf.ProtoReader.NoteObject((object)createAlliance5, source);
							instance = createAlliance5;
						}
						// ReadInt16 pairs with WriteInt16 on field 4, and case 5 below does the
						// same for flagBanner.
						instance.flagFrame = source.ReadInt16();
						continue;
					}
					case 5:
					{
						if ((instance == null))
						{
							global::CreateAlliance createAlliance6 = new global::CreateAlliance();
							global::ProtoBuf.ProtoReader.NoteObject((object)createAlliance6, source);
							instance = createAlliance6;
						}
						instance.flagBanner = source.ReadInt16();
						continue;
					}
					case 6:
					{
						if ((instance == null))
						{
							global::CreateAlliance createAlliance7 = new global::CreateAlliance();
							global::ProtoBuf.ProtoReader.NoteObject((object)createAlliance7, source);
							instance = createAlliance7;
						}
						global::CreateAlliance createAlliance8 = instance;
						string text2 = source.ReadString();
						// As with field 1, a null description read leaves the existing value
						// untouched.
						if ((text2 != null))
						{
							createAlliance8.description = text2;
						}
						continue;
					}
				}
				// Numbers other than 1 to 6 land here. The instance is still created, and the
				// field's payload is skipped.
				if ((instance == null))
				{
					global::CreateAlliance createAlliance9 = new global::CreateAlliance();
					global::ProtoBuf.ProtoReader.NoteObject((object)createAlliance9, source);
					instance = createAlliance9;
				}
				source.SkipField();
			}
			// A message with no fields returns a new CreateAlliance whose members keep the values
			// its constructor sets.
			if ((instance == null))
			{
				global::CreateAlliance createAlliance10 = new global::CreateAlliance();
				global::ProtoBuf.ProtoReader.NoteObject((object)createAlliance10, source);
				instance = createAlliance10;
			}
			return instance;
		}

		/// <summary>
		/// Writes a CSVDataUpdate as seventeen string fields, numbered 1 to 17 in member order, all
		/// with the String wire type. Any member that is null is left out. The numbering must stay
		/// in step with CSVDataUpdate Read, which maps the same numbers back to the same members.
		/// Changing a number on one side only would send that text to a different member, or have
		/// it skipped.
		/// </summary>
		private static void Write(global::CSVDataUpdate instance, global::ProtoBuf.ProtoWriter dest)
		{
			// The exact-type check works the same as in the CreateAlliance writer, so a derived
			// instance is rejected.
			if (((object)instance.GetType() != typeof(global::CSVDataUpdate)))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::CSVDataUpdate), instance.GetType());
			}
			// csvDataMD5 goes on field 1. Each block below repeats the same rule: read the member,
			// skip it when null, and otherwise write a field header and then the text.
			string text = instance.csvDataMD5;
			if ((text == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(text, dest);
			}
			// unitsData is field 2. An empty string is still written, and only null removes the
			// field.
			string unitsData = instance.unitsData;
			if ((unitsData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(unitsData, dest);
			}
			string buildingsData = instance.buildingsData;
			if ((buildingsData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(buildingsData, dest);
			}
			string buildingsAmountData = instance.buildingsAmountData;
			if ((buildingsAmountData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(buildingsAmountData, dest);
			}
			string generalData = instance.generalData;
			if ((generalData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(generalData, dest);
			}
			string battleCardsData = instance.battleCardsData;
			if ((battleCardsData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(battleCardsData, dest);
			}
			string campaignsData = instance.campaignsData;
			if ((campaignsData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(campaignsData, dest);
			}
			string unitUpdatesData = instance.unitUpdatesData;
			if ((unitUpdatesData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(unitUpdatesData, dest);
			}
			string unitPricesData = instance.unitPricesData;
			if ((unitPricesData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(unitPricesData, dest);
			}
			// achievementsData takes field 10. The numbers keep rising by one, so any gap or
			// reordering here must be matched in the reader's cases.
			string achievementsData = instance.achievementsData;
			if ((achievementsData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(achievementsData, dest);
			}
			string destroyablesData = instance.destroyablesData;
			if ((destroyablesData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(destroyablesData, dest);
			}
			string unitUpgradeHqData = instance.unitUpgradeHqData;
			if ((unitUpgradeHqData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(unitUpgradeHqData, dest);
			}
			string battleCardsUpgradeHqData = instance.battleCardsUpgradeHqData;
			if ((battleCardsUpgradeHqData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(battleCardsUpgradeHqData, dest);
			}
			string decorationsData = instance.decorationsData;
			if ((decorationsData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(decorationsData, dest);
			}
			string leagueValuesData = instance.leagueValuesData;
			if ((leagueValuesData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(leagueValuesData, dest);
			}
			// profanityData is field 16, written as one string like every other member.
			string profanityData = instance.profanityData;
			if ((profanityData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(profanityData, dest);
			}
			// reinforcementData on field 17 is the last field of this type. Nothing else is
			// written after it.
			string reinforcementData = instance.reinforcementData;
			if ((reinforcementData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(reinforcementData, dest);
			}
		}

		/// <summary>
		/// Reads a CSVDataUpdate with one case per field, 1 to 17, each storing the string read
		/// into the matching member. A repeated number replaces the earlier text. Any other number
		/// is skipped. A null instance is created lazily and registered, so the result is never
		/// null.
		/// </summary>
		private static global::CSVDataUpdate Read(global::CSVDataUpdate instance, global::ProtoBuf.ProtoReader source)
		{
			int num;

			while (((num = source.ReadFieldHeader()) > 0))
			{
				switch (num)
				{
					case 1:
					{
						if ((instance == null))
						{
							global::CSVDataUpdate cSVDataUpdate = new global::CSVDataUpdate();
							global::ProtoBuf.ProtoReader.NoteObject((object)cSVDataUpdate, source);
							instance = cSVDataUpdate;
						}
						global::CSVDataUpdate cSVDataUpdate2 = instance;
						string text = source.ReadString();
						// A null string leaves the member unchanged, so reading into an existing
						// instance keeps the text already there.
						if ((text != null))
						{
							cSVDataUpdate2.csvDataMD5 = text;
						}
						continue;
					}
					case 2:
					{
						if ((instance == null))
						{
							global::CSVDataUpdate cSVDataUpdate3 = new global::CSVDataUpdate();
							global::ProtoBuf.ProtoReader.NoteObject((object)cSVDataUpdate3, source);
							instance = cSVDataUpdate3;
						}
						global::CSVDataUpdate cSVDataUpdate4 = instance;
						// Cases 2 to 17 follow the same pattern, differing only in the member that
						// receives the text.
						string text2 = source.ReadString();
						if ((text2 != null))
						{
							cSVDataUpdate4.unitsData = text2;
						}
						continue;
					}
					case 3:
					{
						if ((instance == null))
						{
							global::CSVDataUpdate cSVDataUpdate5 = new global::CSVDataUpdate();
							global::ProtoBuf.ProtoReader.NoteObject((object)cSVDataUpdate5, source);
							instance = cSVDataUpdate5;
						}
						global::CSVDataUpdate cSVDataUpdate6 = instance;
						string text3 = source.ReadString();
						if ((text3 != null))
						{
							cSVDataUpdate6.buildingsData = text3;
						}
						continue;
					}
					case 4:
					{
						if ((instance == null))
						{
							global::CSVDataUpdate cSVDataUpdate7 = new global::CSVDataUpdate();
							global::ProtoBuf.ProtoReader.NoteObject((object)cSVDataUpdate7, source);
							instance = cSVDataUpdate7;
						}
						global::CSVDataUpdate cSVDataUpdate8 = instance;
						string text4 = source.ReadString();
						if ((text4 != null))
						{
							cSVDataUpdate8.buildingsAmountData = text4;
						}
						continue;
					}
					case 5:
					{
						if ((instance == null))
						{
							global::CSVDataUpdate cSVDataUpdate9 = new global::CSVDataUpdate();
							global::ProtoBuf.ProtoReader.NoteObject((object)cSVDataUpdate9, source);
							instance = cSVDataUpdate9;
						}
						global::CSVDataUpdate cSVDataUpdate10 = instance;
						string text5 = source.ReadString();
						if ((text5 != null))
						{
							cSVDataUpdate10.generalData = text5;
						}
						continue;
					}
					case 6:
					{
						if ((instance == null))
						{
							global::CSVDataUpdate cSVDataUpdate11 = new global::CSVDataUpdate();
							global::ProtoBuf.ProtoReader.NoteObject((object)cSVDataUpdate11, source);
							instance = cSVDataUpdate11;
						}
						global::CSVDataUpdate cSVDataUpdate12 = instance;
						string text6 = source.ReadString();
						if ((text6 != null))
						{
							cSVDataUpdate12.battleCardsData = text6;
						}
						continue;
					}
					case 7:
					{
						if ((instance == null))
						{
							global::CSVDataUpdate cSVDataUpdate13 = new global::CSVDataUpdate();
							global::ProtoBuf.ProtoReader.NoteObject((object)cSVDataUpdate13, source);
							instance = cSVDataUpdate13;
						}
						global::CSVDataUpdate cSVDataUpdate14 = instance;
						string text7 = source.ReadString();
						if ((text7 != null))
						{
							cSVDataUpdate14.campaignsData = text7;
						}
						continue;
					}
					case 8:
					{
						if ((instance == null))
						{
							global::CSVDataUpdate cSVDataUpdate15 = new global::CSVDataUpdate();
							global::ProtoBuf.ProtoReader.NoteObject((object)cSVDataUpdate15, source);
							instance = cSVDataUpdate15;
						}
						global::CSVDataUpdate cSVDataUpdate16 = instance;
						string text8 = source.ReadString();
						if ((text8 != null))
						{
							cSVDataUpdate16.unitUpdatesData = text8;
						}
						continue;
					}
					case 9:
					{
						if ((instance == null))
						{
							global::CSVDataUpdate cSVDataUpdate17 = new global::CSVDataUpdate();
							global::ProtoBuf.ProtoReader.NoteObject((object)cSVDataUpdate17, source);
							instance = cSVDataUpdate17;
						}
						global::CSVDataUpdate cSVDataUpdate18 = instance;
						string text9 = source.ReadString();
						if ((text9 != null))
						{
							cSVDataUpdate18.unitPricesData = text9;
						}
						continue;
					}
					case 10:
					{
						if ((instance == null))
						{
							global::CSVDataUpdate cSVDataUpdate19 = new global::CSVDataUpdate();
							global::ProtoBuf.ProtoReader.NoteObject((object)cSVDataUpdate19, source);
							instance = cSVDataUpdate19;
						}
						global::CSVDataUpdate cSVDataUpdate20 = instance;
						// Field 10 fills achievementsData, in line with the writer's field 10.
						string text10 = source.ReadString();
						if ((text10 != null))
						{
							cSVDataUpdate20.achievementsData = text10;
						}
						continue;
					}
					case 11:
					{
						if ((instance == null))
						{
							global::CSVDataUpdate cSVDataUpdate21 = new global::CSVDataUpdate();
							global::ProtoBuf.ProtoReader.NoteObject((object)cSVDataUpdate21, source);
							instance = cSVDataUpdate21;
						}
						global::CSVDataUpdate cSVDataUpdate22 = instance;
						string text11 = source.ReadString();
						if ((text11 != null))
						{
							cSVDataUpdate22.destroyablesData = text11;
						}
						continue;
					}
					case 12:
					{
						if ((instance == null))
						{
							global::CSVDataUpdate cSVDataUpdate23 = new global::CSVDataUpdate();
							global::ProtoBuf.ProtoReader.NoteObject((object)cSVDataUpdate23, source);
							instance = cSVDataUpdate23;
						}
						global::CSVDataUpdate cSVDataUpdate24 = instance;
						string text12 = source.ReadString();
						if ((text12 != null))
						{
							cSVDataUpdate24.unitUpgradeHqData = text12;
						}
						continue;
					}
					case 13:
					{
						if ((instance == null))
						{
							global::CSVDataUpdate cSVDataUpdate25 = new global::CSVDataUpdate();
							global::ProtoBuf.ProtoReader.NoteObject((object)cSVDataUpdate25, source);
							instance = cSVDataUpdate25;
						}
						global::CSVDataUpdate cSVDataUpdate26 = instance;
						string text13 = source.ReadString();
						if ((text13 != null))
						{
							cSVDataUpdate26.battleCardsUpgradeHqData = text13;
						}
						continue;
					}
					case 14:
					{
						if ((instance == null))
						{
							global::CSVDataUpdate cSVDataUpdate27 = new global::CSVDataUpdate();
							global::ProtoBuf.ProtoReader.NoteObject((object)cSVDataUpdate27, source);
							instance = cSVDataUpdate27;
						}
						global::CSVDataUpdate cSVDataUpdate28 = instance;
						string text14 = source.ReadString();
						if ((text14 != null))
						{
							cSVDataUpdate28.decorationsData = text14;
						}
						continue;
					}
					case 15:
					{
						if ((instance == null))
						{
							global::CSVDataUpdate cSVDataUpdate29 = new global::CSVDataUpdate();
							global::ProtoBuf.ProtoReader.NoteObject((object)cSVDataUpdate29, source);
							instance = cSVDataUpdate29;
						}
						global::CSVDataUpdate cSVDataUpdate30 = instance;
						string text15 = source.ReadString();
						if ((text15 != null))
						{
							cSVDataUpdate30.leagueValuesData = text15;
						}
						continue;
					}
					case 16:
					{
						if ((instance == null))
						{
							global::CSVDataUpdate cSVDataUpdate31 = new global::CSVDataUpdate();
							global::ProtoBuf.ProtoReader.NoteObject((object)cSVDataUpdate31, source);
							instance = cSVDataUpdate31;
						}
						global::CSVDataUpdate cSVDataUpdate32 = instance;
						string text16 = source.ReadString();
						if ((text16 != null))
						{
							cSVDataUpdate32.profanityData = text16;
						}
						continue;
					}
					// Case 17 is the highest field number handled. Anything above it falls through
					// to the skip code.
					case 17:
					{
						if ((instance == null))
						{
							global::CSVDataUpdate cSVDataUpdate33 = new global::CSVDataUpdate();
							global::ProtoBuf.ProtoReader.NoteObject((object)cSVDataUpdate33, source);
							instance = cSVDataUpdate33;
						}
						global::CSVDataUpdate cSVDataUpdate34 = instance;
						string text17 = source.ReadString();
						if ((text17 != null))
						{
							cSVDataUpdate34.reinforcementData = text17;
						}
						continue;
					}
				}
				// For example, output from the CSVDataUpdateV2 writer read here has fields 1 to 17
				// filled in. SkipField discards its fields 18 and 19.
				if ((instance == null))
				{
					global::CSVDataUpdate cSVDataUpdate35 = new global::CSVDataUpdate();
					global::ProtoBuf.ProtoReader.NoteObject((object)cSVDataUpdate35, source);
					instance = cSVDataUpdate35;
				}
				source.SkipField();
			}
			// An empty message yields a new instance whose string members hold whatever its
			// constructor sets.
			if ((instance == null))
			{
				global::CSVDataUpdate cSVDataUpdate36 = new global::CSVDataUpdate();
				global::ProtoBuf.ProtoReader.NoteObject((object)cSVDataUpdate36, source);
				instance = cSVDataUpdate36;
			}
			return instance;
		}

		/// <summary>
		/// Writes a CSVDataUpdateV2 using the same seventeen field numbers, members and wire type
		/// as the CSVDataUpdate writer. It then adds dailyMissionsData as field 18 and
		/// blueprintsBonusData as field 19. Null members are omitted, as before. Because fields 1
		/// to 17 line up, the CSVDataUpdate reader accepts this output and skips the two extra
		/// fields.
		/// </summary>
		private static void Write(global::CSVDataUpdateV2 instance, global::ProtoBuf.ProtoWriter dest)
		{
			// Only the exact CSVDataUpdateV2 type passes. A derived instance reaches
			// ThrowUnexpectedSubtype before anything is written.
			if (((object)instance.GetType() != typeof(global::CSVDataUpdateV2)))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::CSVDataUpdateV2), instance.GetType());
			}
			// Fields 1 to 17 must keep their numbers and their string wire type. Otherwise the
			// CSVDataUpdate reader would place the text in the wrong member.
			string text = instance.csvDataMD5;
			if ((text == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(text, dest);
			}
			string unitsData = instance.unitsData;
			if ((unitsData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(unitsData, dest);
			}
			string buildingsData = instance.buildingsData;
			if ((buildingsData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(buildingsData, dest);
			}
			string buildingsAmountData = instance.buildingsAmountData;
			if ((buildingsAmountData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(buildingsAmountData, dest);
			}
			string generalData = instance.generalData;
			if ((generalData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(generalData, dest);
			}
			string battleCardsData = instance.battleCardsData;
			if ((battleCardsData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(battleCardsData, dest);
			}
			string campaignsData = instance.campaignsData;
			if ((campaignsData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(campaignsData, dest);
			}
			string unitUpdatesData = instance.unitUpdatesData;
			if ((unitUpdatesData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(unitUpdatesData, dest);
			}
			string unitPricesData = instance.unitPricesData;
			if ((unitPricesData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(unitPricesData, dest);
			}
			string achievementsData = instance.achievementsData;
			if ((achievementsData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(achievementsData, dest);
			}
			string destroyablesData = instance.destroyablesData;
			if ((destroyablesData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(destroyablesData, dest);
			}
			string unitUpgradeHqData = instance.unitUpgradeHqData;
			if ((unitUpgradeHqData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(unitUpgradeHqData, dest);
			}
			string battleCardsUpgradeHqData = instance.battleCardsUpgradeHqData;
			if ((battleCardsUpgradeHqData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(battleCardsUpgradeHqData, dest);
			}
			string decorationsData = instance.decorationsData;
			if ((decorationsData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(decorationsData, dest);
			}
			string leagueValuesData = instance.leagueValuesData;
			if ((leagueValuesData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(leagueValuesData, dest);
			}
			string profanityData = instance.profanityData;
			if ((profanityData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(profanityData, dest);
			}
			// reinforcementData on field 17 is the last field shared with CSVDataUpdate.
			string reinforcementData = instance.reinforcementData;
			if ((reinforcementData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(reinforcementData, dest);
			}
			// Field 18 has no case in the CSVDataUpdate reader, so that reader skips
			// dailyMissionsData.
			string dailyMissionsData = instance.dailyMissionsData;
			if ((dailyMissionsData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(dailyMissionsData, dest);
			}
			// Field 19 is the last field this writer emits. Any further member needs a number of
			// 20 or higher, so it cannot collide with fields 1 to 19.
			string blueprintsBonusData = instance.blueprintsBonusData;
			if ((blueprintsBonusData == null))
			{
			}
			else
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(blueprintsBonusData, dest);
			}
		}
	}
