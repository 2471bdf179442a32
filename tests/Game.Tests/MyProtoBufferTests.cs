/*
 * Checks MyProtoBuffer's wire behaviour without any engine state: messages round-trip inside a
 * Container, repeated fields merge into existing arrays, both packed and unpacked numbers read
 * back, DateTime fields are always written, null array strings are dropped and unknown fields are
 * skipped. Serialize and Deserialize wrap one shared serializer instance around MemoryStreams.
 * Deserialize fills the instance passed in, so the result depends on what that instance already
 * holds.
 */
using System;
using System.IO;
using Xunit;

public class MyProtoBufferTests {
	static readonly MyProtoBuffer protoBuffer = new MyProtoBuffer();

	// as NetClient.SerializeContainer
	static byte[] Serialize(object message) {
		using (var ms = new MemoryStream()) {
			protoBuffer.Serialize(ms, message);
			// Position is the count of bytes written, while GetBuffer can return a longer
			// underlying array. Only the written bytes are copied.
			byte[] bytes = new byte[ms.Position];
			Array.Copy(ms.GetBuffer(), bytes, bytes.Length);
			return bytes;
		}
	}

	static T Deserialize<T>(byte[] bytes, T into) {
		using (var ms = new MemoryStream(bytes)) {
			// The serializer reads into the given instance and returns it cast to T.
			return (T)protoBuffer.Deserialize(ms, into, typeof(T));
		}
	}

	[Fact]
	public void ContainerOfDifferentMessagesReadsBackEqual() {
		DateTime time = new DateTime(2026, 12, 1, 10, 30, 0, DateTimeKind.Utc);
		object[] messages = {
			new ProtoSaveFile("user", "saveFileUser", new byte[] { 1, 2, 3 }, "2.3.0.0", time),
			new SyncConnection(0, 100, 200, 5, 12, new[] { 3, 4 }, time, time.AddMinutes(-1)),
			new CSVDataUpdateV2 { csvDataMD5 = "md5", unitsData = "units", blueprintsBonusData = "bonus" },
			new DonateTroopsAction(2, 7, 1, 2, 3, 11L, 22L),
			new FriendsData { gameCenterIds = new[] { "gc" }, facebookNames = new[] { "fb" }, facebookUserIds = new[] { 5L }, gcAllianceFrames = new[] { 4 } },
			new AllianceUsersUpdate7 { names = new[] { "a", "b" }, ids = new[] { 1L, 2L }, warMasters = new[] { true, false }, lastActivityTimes = new[] { time, time } },
			new BuildingDamageAction(1, 2, 0.5f, 3, 0.25f, 99.5f, time),
			new DailyMissionsMessage { taskTypes = new[] { 1, 2 }, hqLevel = 4, taskCounters = new[] { 5, 6 }, allCompletedRewardBlueprintType = 3 },
		};
		string[] names = new string[messages.Length];
		byte[][] datas = new byte[messages.Length][];
		int[] orderNumbers = new int[messages.Length];
		for (int i = 0; i < messages.Length; i++) {
			names[i] = messages[i].GetType().Name;
			datas[i] = Serialize(messages[i]);
			// Each inner message is serialized on its own. It is paired with its type name and an
			// order number from 1 to n, matching the Container's three parallel arrays.
			orderNumbers[i] = i + 1;
		}

		Container container = Deserialize(Serialize(new Container(names, datas, orderNumbers)), new Container());

		Assert.Equal(names, container.name);
		Assert.Equal(orderNumbers, container.orderNumber);
		for (int i = 0; i < messages.Length; i++) {
			using (var ms = new MemoryStream(container.data[i])) {
				// Each payload is read into a fresh instance of its own type made by Activator,
				// which needs a parameterless constructor.
				object read = protoBuffer.Deserialize(ms, Activator.CreateInstance(messages[i].GetType()), messages[i].GetType());
				// The strict equivalence check compares members recursively, so every field must
				// survive the round trip.
				Assert.Equivalent(messages[i], read, true);
			}
		}
	}

	[Fact]
	public void RepeatedFieldsAreAppendedToTheExistingArrays() {
		byte[] bytes = Serialize(new TopListAction { names = new[] { "c" }, ids = new[] { 3L } });
		TopListAction existing = new TopListAction { names = new[] { "a", "b" }, ids = new[] { 1L, 2L } };

		TopListAction read = Deserialize(bytes, existing);

		// Reading merges into the passed object: it is returned as the same instance, with the new
		// items added after the old ones.
		Assert.Same(existing, read);
		Assert.Equal(new[] { "a", "b", "c" }, read.names);
		Assert.Equal(new[] { 1L, 2L, 3L }, read.ids);
	}

	[Fact]
	public void RepeatedNumbersAreWrittenUnpackedAndReadPackedOrUnpacked() {
		byte[] unpacked = { 0x08, 0x01, 0x08, 0x96, 0x01 };
		byte[] packed = { 0x0A, 0x03, 0x01, 0x96, 0x01 };

		// Writing produces the unpacked form. Reading accepts both forms, for this message and for
		// another message type.
		Assert.Equal(unpacked, Serialize(new BaseLayoutRandomSeedsMessage { randomSeeds = new[] { 1, 150 } }));
		Assert.Equal(new[] { 1, 150 }, Deserialize(unpacked, new BaseLayoutRandomSeedsMessage()).randomSeeds);
		Assert.Equal(new[] { 1, 150 }, Deserialize(packed, new BaseLayoutRandomSeedsMessage()).randomSeeds);
		Assert.Equal(new[] { 1, 150 }, Deserialize(packed, new DonateTroopsIdsMessage()).ids);
	}

	[Fact]
	public void DateTimeFieldsAreAlwaysWrittenAndReadBack() {
		DateTime time = new DateTime(2026, 12, 24, 18, 0, 5, DateTimeKind.Utc);

		// A default timestamp is still written and read, so it replaces the one already set on the
		// target with DateTime.MinValue.
		Assert.Equal(DateTime.MinValue, Deserialize(Serialize(new BattleEndAction()), new BattleEndAction(time)).timestamp);
		Assert.Equal(time, Deserialize(Serialize(new FinishUnitTrainingAction(4, time)), new FinishUnitTrainingAction()).timestamp);
		Assert.Equal(new[] { time, time.AddDays(1) },
			Deserialize(Serialize(new WarBattleArray { timestamp = new[] { time, time.AddDays(1) } }), new WarBattleArray()).timestamp);
	}

	[Fact]
	public void NullStringsInArraysAreSkipped() {
		AllianceListMessage read = Deserialize(Serialize(new AllianceListMessage { names = new[] { "a", null, "b" } }), new AllianceListMessage());

		// Of three entries, the null is dropped and the other two keep their order.
		Assert.Equal(new[] { "a", "b" }, read.names);
	}

	[Fact]
	public void UnknownFieldsAreSkipped() {
		// field 15 varint 5, field 14 string "xy", then field 1 (warId / slot) = 42
		byte[] bytes = { 0x78, 0x05, 0x72, 0x02, 0x78, 0x79, 0x08, 0x2A };

		Assert.Equal(42, Deserialize(bytes, new WarInfo()).warId);
		// The same bytes give 42 to the field-1 member of two different message types.
		Assert.Equal(42, Deserialize(bytes, new DeployUnitAction()).slot);
	}
}
