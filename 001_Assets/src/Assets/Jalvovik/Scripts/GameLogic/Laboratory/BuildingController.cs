/*
 * Rebuilds a building's three level-dependent sprite prefix strings and uses them to fill the
 * animation tables of its Sprite3dAnimated slots. GVar supplies each prefix part from the building
 * type and level. The switch on building type then decides which slots are written and which
 * layout each gets: a two-entry table facing W, or a 33-entry directional table of 16 idle, 16
 * shoot and one inactive animation. In every layout the four arrays (names, prefix kinds, levels,
 * directions) are index-aligned, so entry k of each describes the same animation. A slot is
 * rewritten only when it is non-null and its shouldOtherScriptSetNewPrefixToArray flag is set.
 */
using UnityEngine;

public partial class BuildingController : MonoBehaviour 
{
	public partial class BuildingObject
	{
		private void UpdateSpritePrefixLevelPart()
		{
			// A new three-element array is allocated on every call. Three entries are enough
			// because the switch reads prefix parts only at indexes 0, 1 and 2.
			spritePrefixLevelParts = new string[3];
			// Each part is looked up from both the building type and the current level, so this
			// method must run again after either changes.
			spritePrefixLevelParts[0] = GVar.Instance.GetBuildingSpritePrefixStringPart01(buildingBase.buildingType, buildingBase.level);
			spritePrefixLevelParts[1] = GVar.Instance.GetBuildingSpritePrefixStringPart02(buildingBase.buildingType, buildingBase.level);
			spritePrefixLevelParts[2] = GVar.Instance.GetBuildingSpritePrefixStringPart03(buildingBase.buildingType, buildingBase.level);
			// When spriteScripts is null, the prefix parts are still refreshed but no animation
			// table is touched.
			if( spriteScripts!=null )
			{
				// Building types not named in any case fall through to default and leave every
				// slot unchanged.
				switch(buildingBase.buildingType)
				{
				// GiftBox01 is listed explicitly but does nothing, the same result as default.
				case Base.BuildingType.GiftBox01:
					break;
				case Base.BuildingType.AAMine:
				case Base.BuildingType.APMine:
				case Base.BuildingType.ATMine:
				// The mine types use only slot 0. Their second animation is Broken rather than the
				// Inactive used by the other buildings.
				case Base.BuildingType.EMPMine:
				{
					// Only a null element is guarded against; indexing slot 0 still requires
					// spriteScripts to have at least one element.
					if( spriteScripts[0]!=null )
					{
						// The flag lets each slot opt in. A slot with the flag cleared keeps
						// whatever animation tables it already holds.
						if( spriteScripts[0].shouldOtherScriptSetNewPrefixToArray )
						{
							//更新矿的动画
							spriteScripts[0].animationList = new string[]{GVar.Instance.animationIdleString+spritePrefixLevelParts[0]+"W_", GVar.Instance.animationBrokenString+spritePrefixLevelParts[0]+"W_"};
							// The prefix kinds must stay in the same order as the names above:
							// index 0 is the Idle name and index 1 the Broken name.
							spriteScripts[0].animationPrefixPartList = new Sprite3dAnimated.AnimationPrefixPart[]{Sprite3dAnimated.AnimationPrefixPart.Idle
								,Sprite3dAnimated.AnimationPrefixPart.Broken};
							// The level enum is zero-based while buildingBase.level is not. For
							// example, level 3 is cast to AnimationLevelPart value 2, and both
							// entries get the same value.
							spriteScripts[0].animationLevelPartList = new Sprite3dAnimated.AnimationLevelPart[]{(Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1)
								,(Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1)};
							spriteScripts[0].animationDirectionList = new PeopleController.Direction[]{PeopleController.Direction.W
								,PeopleController.Direction.W};
						}
					}
					break;
				}
				case Base.BuildingType.OilWell:
				case Base.BuildingType.Vault:
				case Base.BuildingType.SupplyFactory:
				case Base.BuildingType.SupplyDepot:
				case Base.BuildingType.Barracks:
				case Base.BuildingType.ConstructionYard:
				case Base.BuildingType.HQ:
				case Base.BuildingType.AllianceBuilding:
				case Base.BuildingType.Bunker:
				case Base.BuildingType.Reserve:
				case Base.BuildingType.Hangar:
				case Base.BuildingType.VehicleFactory:
				case Base.BuildingType.TechnologyCenter:
				case Base.BuildingType.EliteBarracks:
				case Base.BuildingType.ResearchCenter:
				// These building types use three slots. Each slot reads the prefix part with its
				// own index, so slot 1 uses part 1 and slot 2 uses part 2, and all three get the
				// Idle/Inactive pair facing W.
				case Base.BuildingType.ConstructionYard_VIP:
				{
					if( spriteScripts[0] != null )
					{
						if( spriteScripts[0].shouldOtherScriptSetNewPrefixToArray )
						{
							//更新主建筑的动画
							spriteScripts[0].animationList = new string[]{GVar.Instance.animationIdleString+spritePrefixLevelParts[0]+"W_", GVar.Instance.animationInactiveString+spritePrefixLevelParts[0]+"W_"};
							spriteScripts[0].animationPrefixPartList = new Sprite3dAnimated.AnimationPrefixPart[]{Sprite3dAnimated.AnimationPrefixPart.Idle
								,Sprite3dAnimated.AnimationPrefixPart.Inactive};
							spriteScripts[0].animationLevelPartList = new Sprite3dAnimated.AnimationLevelPart[]{(Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1)
								,(Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1)};
							spriteScripts[0].animationDirectionList = new PeopleController.Direction[]{PeopleController.Direction.W
								,PeopleController.Direction.W};
						}
					}
					// Slot 1 needs spriteScripts to have at least two elements, and slot 2 below
					// needs three.
					if( spriteScripts[1]!=null )
					{
						if( spriteScripts[1].shouldOtherScriptSetNewPrefixToArray )
						{
							//更新柱子的动画
							spriteScripts[1].animationList = new string[]{GVar.Instance.animationIdleString+spritePrefixLevelParts[1]+"W_", GVar.Instance.animationInactiveString+spritePrefixLevelParts[1]+"W_"};
							spriteScripts[1].animationPrefixPartList = new Sprite3dAnimated.AnimationPrefixPart[]{Sprite3dAnimated.AnimationPrefixPart.Idle
								,Sprite3dAnimated.AnimationPrefixPart.Inactive};
							spriteScripts[1].animationLevelPartList = new Sprite3dAnimated.AnimationLevelPart[]{(Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1)
								,(Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1)};
							spriteScripts[1].animationDirectionList = new PeopleController.Direction[]{PeopleController.Direction.W
								,PeopleController.Direction.W};
						}
					}
					// Same two-entry layout as slots 0 and 1, built from the third prefix part.
					if( spriteScripts[2]!=null )
					{
						if( spriteScripts[2].shouldOtherScriptSetNewPrefixToArray )
						{
							//更新门的动画
							spriteScripts[2].animationList = new string[]{GVar.Instance.animationIdleString+spritePrefixLevelParts[2]+"W_", GVar.Instance.animationInactiveString+spritePrefixLevelParts[2]+"W_"};
							spriteScripts[2].animationPrefixPartList = new Sprite3dAnimated.AnimationPrefixPart[]{Sprite3dAnimated.AnimationPrefixPart.Idle
								,Sprite3dAnimated.AnimationPrefixPart.Inactive};
							spriteScripts[2].animationLevelPartList = new Sprite3dAnimated.AnimationLevelPart[]{(Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1)
								,(Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1)};
							spriteScripts[2].animationDirectionList = new PeopleController.Direction[]{PeopleController.Direction.W
								,PeopleController.Direction.W};
						}
					}
					break;
				}
				case Base.BuildingType.AABattery:
				case Base.BuildingType.ATGun:
				// These types write two slots: slot 0 gets the two-entry Idle/Inactive table and
				// slot 1 gets the 33-entry directional table. A third slot, if present, is not
				// touched.
				case Base.BuildingType.Mortar:
				{
					if( spriteScripts[0] != null )
					{
						if( spriteScripts[0].shouldOtherScriptSetNewPrefixToArray )
						{
							//更新底座的动画
							spriteScripts[0].animationList = new string[]{GVar.Instance.animationIdleString+spritePrefixLevelParts[0]+"W_", GVar.Instance.animationInactiveString+spritePrefixLevelParts[0]+"W_"};
							spriteScripts[0].animationPrefixPartList = new Sprite3dAnimated.AnimationPrefixPart[]{Sprite3dAnimated.AnimationPrefixPart.Idle
								,Sprite3dAnimated.AnimationPrefixPart.Inactive};
							spriteScripts[0].animationLevelPartList = new Sprite3dAnimated.AnimationLevelPart[]{(Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1)
								,(Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1)};
							spriteScripts[0].animationDirectionList = new PeopleController.Direction[]{PeopleController.Direction.W
								,PeopleController.Direction.W};
						}
					}
					if( spriteScripts[1]!=null )
					{
						if( spriteScripts[1].shouldOtherScriptSetNewPrefixToArray )
						{
							//更新炮塔的动画
							spriteScripts[1].animationList = new string[33];
							// Entries 0 to 15 are idle animations, one for each Direction value 0
							// to 15, each suffixed with DirectionEnumToString and "_". Direction
							// value 3, for example, becomes the idle name at index 3.
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationList[i] = GVar.Instance.animationIdleString+spritePrefixLevelParts[1]+PeopleController.DirectionEnumToString((PeopleController.Direction)i)+"_";
							}
							// Entries 16 to 31 repeat the same direction order for Shoot.
							// Direction value 3 therefore lands at index 19, exactly 16 after its
							// idle entry.
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationList[i+16] = GVar.Instance.animationShootString+spritePrefixLevelParts[1]+PeopleController.DirectionEnumToString((PeopleController.Direction)i)+"_";
							}
							// The last entry, index 32, is a single inactive animation with the
							// fixed W suffix, giving 16 + 16 + 1 = 33 entries.
							spriteScripts[1].animationList[32] = GVar.Instance.animationInactiveString+spritePrefixLevelParts[1]+"W_";
							// The prefix kinds follow the same three bands as the names: Idle for
							// 0 to 15, Shoot for 16 to 31, Inactive at 32.
							spriteScripts[1].animationPrefixPartList = new Sprite3dAnimated.AnimationPrefixPart[33];
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationPrefixPartList[i] = Sprite3dAnimated.AnimationPrefixPart.Idle;
							}
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationPrefixPartList[i+16] = Sprite3dAnimated.AnimationPrefixPart.Shoot;
							}
							spriteScripts[1].animationPrefixPartList[32] = Sprite3dAnimated.AnimationPrefixPart.Inactive;
							// All 33 entries carry the same level, level - 1, because only the
							// direction and kind vary inside one table.
							spriteScripts[1].animationLevelPartList = new Sprite3dAnimated.AnimationLevelPart[33];
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationLevelPartList[i] = (Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1);
							}
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationLevelPartList[i+16] = (Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1);
							}
							spriteScripts[1].animationLevelPartList[32] = (Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1);
							// Directions repeat 0 to 15 twice, so indexes i and i + 16 share
							// direction i. Index 32 is W, matching the W suffix of the inactive
							// name.
							spriteScripts[1].animationDirectionList = new PeopleController.Direction[33];
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationDirectionList[i] =  (PeopleController.Direction)i;
							}
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationDirectionList[i+16] =  (PeopleController.Direction)i;
							}
							spriteScripts[1].animationDirectionList[32] = PeopleController.Direction.W;
						}
					}
					break;
				}
				// SniperTower uses the same two-slot arrangement as the AABattery group: a
				// two-entry table on slot 0 and a 33-entry directional table on slot 1.
				case Base.BuildingType.SniperTower:
				{
					if( spriteScripts[0]!=null )
					{
						if( spriteScripts[0].shouldOtherScriptSetNewPrefixToArray )
						{
							// Same Idle/Inactive pair facing W as the other base slots, built from
							// prefix part 0.
							spriteScripts[0].animationList = new string[]{GVar.Instance.animationIdleString+spritePrefixLevelParts[0]+"W_", GVar.Instance.animationInactiveString+spritePrefixLevelParts[0]+"W_"};
							spriteScripts[0].animationPrefixPartList = new Sprite3dAnimated.AnimationPrefixPart[]{Sprite3dAnimated.AnimationPrefixPart.Idle
								,Sprite3dAnimated.AnimationPrefixPart.Inactive};
							spriteScripts[0].animationLevelPartList = new Sprite3dAnimated.AnimationLevelPart[]{(Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1)
								,(Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1)};
							spriteScripts[0].animationDirectionList = new PeopleController.Direction[]{PeopleController.Direction.W
								,PeopleController.Direction.W};
						}
					}
					
					if( spriteScripts[1]!=null )
					{
						if( spriteScripts[1].shouldOtherScriptSetNewPrefixToArray )
						{
							// Same 33-entry layout as the AABattery group: idle 0 to 15, shoot 16
							// to 31, inactive at 32, all built from prefix part 1.
							spriteScripts[1].animationList = new string[33];
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationList[i] = GVar.Instance.animationIdleString+spritePrefixLevelParts[1]+PeopleController.DirectionEnumToString((PeopleController.Direction)i)+"_";
							}
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationList[i+16] = GVar.Instance.animationShootString+spritePrefixLevelParts[1]+PeopleController.DirectionEnumToString((PeopleController.Direction)i)+"_";
							}
							spriteScripts[1].animationList[32] = GVar.Instance.animationInactiveString+spritePrefixLevelParts[1]+"W_";
							spriteScripts[1].animationPrefixPartList = new Sprite3dAnimated.AnimationPrefixPart[33];
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationPrefixPartList[i] = Sprite3dAnimated.AnimationPrefixPart.Idle;
							}
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationPrefixPartList[i+16] = Sprite3dAnimated.AnimationPrefixPart.Shoot;
							}
							spriteScripts[1].animationPrefixPartList[32] = Sprite3dAnimated.AnimationPrefixPart.Inactive;
							spriteScripts[1].animationLevelPartList = new Sprite3dAnimated.AnimationLevelPart[33];
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationLevelPartList[i] = (Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1);
							}
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationLevelPartList[i+16] = (Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1);
							}
							spriteScripts[1].animationLevelPartList[32] = (Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1);
							spriteScripts[1].animationDirectionList = new PeopleController.Direction[33];
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationDirectionList[i] =  (PeopleController.Direction)i;
							}
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationDirectionList[i+16] =  (PeopleController.Direction)i;
							}
							spriteScripts[1].animationDirectionList[32] = PeopleController.Direction.W;
						}
					}
					break;
				}
				// Turret spreads over three slots. Slots 0 and 1 get two-entry W tables, and the
				// directional 33-entry table moves to slot 2, built from prefix part 2.
				case Base.BuildingType.Turret:
				{
					//炮塔的Prefix格式，在这里是写死的
					if( spriteScripts[0]!=null )
					{
						if( spriteScripts[0].shouldOtherScriptSetNewPrefixToArray )
						{
							//更新底座的动画
							spriteScripts[0].animationList = new string[]{GVar.Instance.animationIdleString+spritePrefixLevelParts[0]+"W_", GVar.Instance.animationInactiveString+spritePrefixLevelParts[0]+"W_"};
							spriteScripts[0].animationPrefixPartList = new Sprite3dAnimated.AnimationPrefixPart[]{Sprite3dAnimated.AnimationPrefixPart.Idle
								,Sprite3dAnimated.AnimationPrefixPart.Inactive};
							spriteScripts[0].animationLevelPartList = new Sprite3dAnimated.AnimationLevelPart[]{(Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1)
								,(Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1)};
							spriteScripts[0].animationDirectionList = new PeopleController.Direction[]{PeopleController.Direction.W
								,PeopleController.Direction.W};
						}
					}
					if( spriteScripts[1]!=null )
					{
						if( spriteScripts[1].shouldOtherScriptSetNewPrefixToArray )
						{
							// The middle slot uses the two-entry W layout rather than the
							// directional one, unlike slot 1 of the AABattery, SniperTower and
							// Tesla cases.
							spriteScripts[1].animationList = new string[]{GVar.Instance.animationIdleString+spritePrefixLevelParts[1]+"W_", GVar.Instance.animationInactiveString+spritePrefixLevelParts[1]+"W_"};
							spriteScripts[1].animationPrefixPartList = new Sprite3dAnimated.AnimationPrefixPart[]{Sprite3dAnimated.AnimationPrefixPart.Idle
								,Sprite3dAnimated.AnimationPrefixPart.Inactive};
							spriteScripts[1].animationLevelPartList = new Sprite3dAnimated.AnimationLevelPart[]{(Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1)
								,(Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1)};
							spriteScripts[1].animationDirectionList = new PeopleController.Direction[]{PeopleController.Direction.W
								,PeopleController.Direction.W};
						}
					}
					if( spriteScripts[2]!=null )
					{
						if( spriteScripts[2].shouldOtherScriptSetNewPrefixToArray )
						{
							//更新炮塔的动画
							spriteScripts[2].animationList = new string[33];
							// Same band layout as the other directional tables, but indexed into
							// slot 2. Direction value 5, for example, gives idle at index 5 and
							// shoot at index 21.
							for(int i=0;i<16;i++)
							{
								spriteScripts[2].animationList[i] = GVar.Instance.animationIdleString+spritePrefixLevelParts[2]+PeopleController.DirectionEnumToString((PeopleController.Direction)i)+"_";
							}
							for(int i=0;i<16;i++)
							{
								spriteScripts[2].animationList[i+16] = GVar.Instance.animationShootString+spritePrefixLevelParts[2]+PeopleController.DirectionEnumToString((PeopleController.Direction)i)+"_";
							}
							spriteScripts[2].animationList[32] = GVar.Instance.animationInactiveString+spritePrefixLevelParts[2]+"W_";
							// The prefix kinds, levels and directions below must keep the same
							// 33-entry banding as the names so that the arrays stay aligned.
							spriteScripts[2].animationPrefixPartList = new Sprite3dAnimated.AnimationPrefixPart[33];
							for(int i=0;i<16;i++)
							{
								spriteScripts[2].animationPrefixPartList[i] = Sprite3dAnimated.AnimationPrefixPart.Idle;
							}
							for(int i=0;i<16;i++)
							{
								spriteScripts[2].animationPrefixPartList[i+16] = Sprite3dAnimated.AnimationPrefixPart.Shoot;
							}
							spriteScripts[2].animationPrefixPartList[32] = Sprite3dAnimated.AnimationPrefixPart.Inactive;
							spriteScripts[2].animationLevelPartList = new Sprite3dAnimated.AnimationLevelPart[33];
							for(int i=0;i<16;i++)
							{
								spriteScripts[2].animationLevelPartList[i] = (Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1);
							}
							for(int i=0;i<16;i++)
							{
								spriteScripts[2].animationLevelPartList[i+16] = (Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1);
							}
							spriteScripts[2].animationLevelPartList[32] = (Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1);
							spriteScripts[2].animationDirectionList = new PeopleController.Direction[33];
							for(int i=0;i<16;i++)
							{
								spriteScripts[2].animationDirectionList[i] =  (PeopleController.Direction)i;
							}
							for(int i=0;i<16;i++)
							{
								spriteScripts[2].animationDirectionList[i+16] =  (PeopleController.Direction)i;
							}
							spriteScripts[2].animationDirectionList[32] = PeopleController.Direction.W;
						}
					}
					break;
				}
				// Tesla repeats the SniperTower arrangement: slot 0 gets the two-entry table and
				// slot 1 the 33-entry directional table.
				case Base.BuildingType.Tesla:
				{
					if( spriteScripts[0]!=null )
					{
						if( spriteScripts[0].shouldOtherScriptSetNewPrefixToArray )
						{
							spriteScripts[0].animationList = new string[]{GVar.Instance.animationIdleString+spritePrefixLevelParts[0]+"W_", GVar.Instance.animationInactiveString+spritePrefixLevelParts[0]+"W_"};
							spriteScripts[0].animationPrefixPartList = new Sprite3dAnimated.AnimationPrefixPart[]{Sprite3dAnimated.AnimationPrefixPart.Idle
								,Sprite3dAnimated.AnimationPrefixPart.Inactive};
							spriteScripts[0].animationLevelPartList = new Sprite3dAnimated.AnimationLevelPart[]{(Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1)
								,(Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1)};
							spriteScripts[0].animationDirectionList = new PeopleController.Direction[]{PeopleController.Direction.W
								,PeopleController.Direction.W};
						}
					}
					if( spriteScripts[1]!=null )
					{
						if( spriteScripts[1].shouldOtherScriptSetNewPrefixToArray )
						{
							// Same 16 idle + 16 shoot + 1 inactive layout, using prefix part 1 and
							// the animationShootString prefix for the middle band.
							spriteScripts[1].animationList = new string[33];
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationList[i] = GVar.Instance.animationIdleString+spritePrefixLevelParts[1]+PeopleController.DirectionEnumToString((PeopleController.Direction)i)+"_";
							}
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationList[i+16] = GVar.Instance.animationShootString+spritePrefixLevelParts[1]+PeopleController.DirectionEnumToString((PeopleController.Direction)i)+"_";
							}
							spriteScripts[1].animationList[32] = GVar.Instance.animationInactiveString+spritePrefixLevelParts[1]+"W_";
							spriteScripts[1].animationPrefixPartList = new Sprite3dAnimated.AnimationPrefixPart[33];
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationPrefixPartList[i] = Sprite3dAnimated.AnimationPrefixPart.Idle;
							}
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationPrefixPartList[i+16] = Sprite3dAnimated.AnimationPrefixPart.Shoot;
							}
							spriteScripts[1].animationPrefixPartList[32] = Sprite3dAnimated.AnimationPrefixPart.Inactive;
							// As in the other directional tables, every entry shares level - 1. A
							// level 1 building therefore writes enum value 0 into all 33 entries.
							spriteScripts[1].animationLevelPartList = new Sprite3dAnimated.AnimationLevelPart[33];
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationLevelPartList[i] = (Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1);
							}
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationLevelPartList[i+16] = (Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1);
							}
							spriteScripts[1].animationLevelPartList[32] = (Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1);
							spriteScripts[1].animationDirectionList = new PeopleController.Direction[33];
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationDirectionList[i] =  (PeopleController.Direction)i;
							}
							for(int i=0;i<16;i++)
							{
								spriteScripts[1].animationDirectionList[i+16] =  (PeopleController.Direction)i;
							}
							spriteScripts[1].animationDirectionList[32] = PeopleController.Direction.W;
						}
					}
					break;
				}
				// Any other building type keeps its existing animation tables. Only
				// spritePrefixLevelParts has been refreshed for it.
				default:
					break;
				}
			}
		}
	}
}
