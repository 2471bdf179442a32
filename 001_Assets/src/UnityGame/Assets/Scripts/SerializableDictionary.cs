using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

/// <summary>
/// Written as a "dictionary" element with one "item" per entry, each holding a "key" and a "value"
/// element.
/// </summary>
[XmlRoot("dictionary")]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable {
	#region IXmlSerializable Members
	public XmlSchema GetSchema() {
		return null;
	}
	/// <summary>
	/// The value serializer recognises only these types when a value's runtime type differs from
	/// TValue. A value of an unlisted subtype fails to serialize, so new stored subclasses must be
	/// added here.
	/// </summary>
	private Type[] GetExtraTypes() {
		return new[] {
				typeof(int),
				typeof(int[]),
				typeof(float[]),
				typeof(bool[]),
				typeof(User),
				typeof(BuildingBase),
				typeof(BuildingBase[]),
				typeof(OilWell),
				typeof(OilWell[]),
				typeof(AABattery),
				typeof(AllianceBuilding),
				typeof(APMine),
				typeof(ATGun),
				typeof(ATMine),
				typeof(Barracks),
				typeof(Bunker),
				typeof(ConstructionYard),
				typeof(Reserve),
				typeof(SniperTower),
				typeof(Hangar),
				typeof(HQ),
				typeof(Mortar),
				typeof(Turret),
				typeof(SupplyDepot),
				typeof(SupplyFactory),
				typeof(Vault),
				typeof(VehicleFactory),
				typeof(TechnologyCenter),
				typeof(Base),
				typeof(Rock01),
				typeof(Rock02),
				typeof(Ruins01),
				typeof(Tree01),
				typeof(Tree02),
				typeof(Tree03),
				typeof(Tree04),
				typeof(TreeStump01),
				typeof(Rifleman),
				typeof(Grenadier),
				typeof(Raider),
				typeof(MissileTrooper),
				typeof(BombRobot),
				typeof(Paratrooper),
				typeof(LightArmouredCar),
				typeof(ArmouredFightingVehicle),
				typeof(MainBattleTank),
				typeof(MissileTank),
				typeof(Drone),
				typeof(AttackHelicopter),
				typeof(Gunship),
				typeof(ArtilleryStrikeCard),
				typeof(AssaultCard),
				typeof(MedicCard),
				typeof(EMPCard),
				typeof(ArmourCard),
				typeof(SpeedCard),
				typeof(NukeCard),
				typeof(Base.UnitLevelsEntry[]),
				typeof(GameEventSystem),
				typeof(GameEvent),
				typeof(SinglePlayerCampaign),
				typeof(SinglePlayerMission),	
				typeof(Int64),
				typeof(GameResource),
				typeof(AAMine),
				typeof(SinglePlayerBuildingSmallW),
				typeof(SinglePlayerBuildingSmallS),
				typeof(SinglePlayerBuildingLargeW),
				typeof(SinglePlayerBuildingLargeS),
				typeof(DecorationRock01),
				typeof(DecorationRock02),
				typeof(DecorationRuins01),
				typeof(DecorationTree01),
				typeof(DecorationTree02),
				typeof(DecorationTree03),
				typeof(DecorationTree04),
				typeof(DecorationTreeStump01),
				typeof(DecorationFlagAustralia),
				typeof(DecorationFlagBrazil),
				typeof(DecorationFlagCanada),
				typeof(DecorationFlagFinland),
				typeof(DecorationFlagFrance),
				typeof(DecorationFlagGermany),
				typeof(DecorationFlagHongkong),
				typeof(DecorationFlagItaly),
				typeof(DecorationFlagJapan),
				typeof(DecorationFlagKorea),
				typeof(DecorationFlagNetherlands),
				typeof(DecorationFlagRussia),
				typeof(DecorationFlagSingapore),
				typeof(DecorationFlagSpain),
				typeof(DecorationFlagSweden),
				typeof(DecorationFlagSwitzerland),
				typeof(DecorationFlagTaiwan),
				typeof(DecorationFlagThailand),
				typeof(DecorationFlagUK),
				typeof(DecorationFlagUSA),
				typeof(DecorationFountain),
				typeof(DecorationLightpost),
				typeof(DecorationObelisk),
				typeof(DecorationSign01),
				typeof(DecorationSkeleton),
				typeof(DecorationSkull),
				typeof(DecorationSoldierStatue),
				typeof(DecorationToilet),
				typeof(DecorationFlagChina),	
				typeof(DecorationBasketball),
				typeof(DecorationTorch),
				typeof(DecorationWindbag),
				typeof(DecorationBlackFlag),
				typeof(ReplayObject),
				typeof(Base.RequestUnitSlot),
				typeof(ReplayDebugger),
				typeof(DecorationChickenFlag),
				typeof(NewBuildingsAvailableEntry),
				typeof(EMPMine),
				typeof(Jetpack),
				typeof(Hovercraft),
				typeof(EliteBarracks),
				typeof(Tesla),
				typeof(DailyMissionTask),
				typeof(ResearchCenter),
				typeof(GiftBox01),
				typeof(BagItem)
			};
	}
	public void ReadXml(XmlReader reader) {
		Type[] extraTypes = GetExtraTypes();
		// The key serializer gets no extra types, so keys must be exactly of type TKey.
		var keySerializer = new XmlSerializer(typeof(TKey));
		var valueSerializer = new XmlSerializer(typeof(TValue), extraTypes);
		// IsEmptyElement must be read before Read() moves past the start tag. An empty
		// "dictionary" element has no end tag, so the early return keeps the final ReadEndElement
		// from failing.
		bool wasEmpty = reader.IsEmptyElement;
		reader.Read();
		if (wasEmpty)
			return;

		while (reader.NodeType != System.Xml.XmlNodeType.EndElement) {
			reader.ReadStartElement("item");
			reader.ReadStartElement("key");
			TKey key = (TKey)keySerializer.Deserialize(reader);
			reader.ReadEndElement();
			reader.ReadStartElement("value");
			TValue value = (TValue)valueSerializer.Deserialize(reader);
			reader.ReadEndElement();
			// Add throws on a repeated key, so a document with a duplicate key aborts the whole
			// read.
			this.Add(key, value);
			reader.ReadEndElement();
			// Skips whitespace so that the loop test sees either the next "item" or the closing
			// tag.
			reader.MoveToContent();
		}
		// Consumes the closing "dictionary" tag so the caller's reader continues after it.
		reader.ReadEndElement();
	}

	/// <summary>
	/// Writes only the items. The enclosing element is written by the caller.
	/// </summary>
	public void WriteXml(XmlWriter writer) {
		Type[] extraTypes = GetExtraTypes();
		var keySerializer = new XmlSerializer(typeof(TKey));
		var valueSerializer = new XmlSerializer(typeof(TValue), extraTypes);

		foreach (TKey key in this.Keys) {
			writer.WriteStartElement("item");
			writer.WriteStartElement("key");
			keySerializer.Serialize(writer, key);
			writer.WriteEndElement();
			writer.WriteStartElement("value");
			TValue value = this[key];
			valueSerializer.Serialize(writer, value);
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
	}
	#endregion
}
