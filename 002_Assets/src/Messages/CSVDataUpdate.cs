/*
 * A protobuf-net message that pairs an MD5 string of the game data with up to sixteen CSV text
 * blocks, one for each data table.
 */
using ProtoBuf;

[ProtoContract]
public class CSVDataUpdate {
	[ProtoMember(1)]
	public string csvDataMD5;
	[ProtoMember(2)]
	public string unitsData;
	[ProtoMember(3)]
	public string buildingsData;
	[ProtoMember(4)]
	public string buildingsAmountData;
	[ProtoMember(5)]
	public string generalData;
	[ProtoMember(6)]
	public string battleCardsData;
	[ProtoMember(7)]
	public string campaignsData;
	[ProtoMember(8)]
	public string unitUpdatesData;
	[ProtoMember(9)]
	public string unitPricesData;
	[ProtoMember(10)]
	public string achievementsData;
	[ProtoMember(11)]
	public string destroyablesData;
	[ProtoMember(12)]
	public string unitUpgradeHqData;
	[ProtoMember(13)]
	public string battleCardsUpgradeHqData;
	[ProtoMember(14)]
	public string decorationsData;
	[ProtoMember(15)]
	public string leagueValuesData;
	[ProtoMember(16)]
	public string profanityData;
	[ProtoMember(17)]
	public string reinforcementData;

	public CSVDataUpdate() {
	}

	/// <summary>
	/// Only the hash is set here; every data string stays null, and protobuf-net writes nothing for
	/// a null string.
	/// </summary>
	public CSVDataUpdate(string csvDataMD5) {
		this.csvDataMD5 = csvDataMD5;
	}
}
