/*
 * Gives gameplay and UI code shared Unity helpers. They cover laying out a spawned object's child
 * parts at set depths, camera shake, UV-to-world mapping and signed angles, area-damage hit tests
 * and falloff, fire-rate and medal conversions, and loading building or decoration prefabs into UI
 * views. Most methods read shared settings from the GVar.Instance singleton and look children up
 * by name, usually skipping a step when the child is absent. The only state kept between calls is
 * the strength of the last camera shake. InstantiateBuildingToUI runs a set order: load and
 * instantiate a Resources prefab, swap its part textures, then set every sprite's level animation.
 */
using UnityEngine;

/// <summary>
/// Static class, so every helper is called as Functions.X and no instance holds data; only the
/// shake field below persists between calls.
/// </summary>
public static class Functions {
	
	/// <summary>
	/// Strength of the most recent shake that ShakeCamera started, shared by all cameras. It
	/// changes only when a shake actually starts and is never reset, so it only matters while the
	/// camera rig still carries an iTween component.
	/// </summary>
	private static float lastCameraShakeForceFactor = 0;
	
	/// <summary>
	/// Lays out a spawned building or troop for drawing. On weak devices it first drops the shadow
	/// children. Then, under MovingPlane, it pushes Wrapper and each named part back along its own
	/// forward axis, hides the default muzzle flashes, and slides MovingPlane to 10 units behind
	/// the target along its forward axis. size feeds only the Wrapper offset. A missing child just
	/// skips its step, except in the muzzle group noted below.
	/// </summary>
	public static void SetupBuildingAndTroopsMovingPlane(GameObject target, int size) {
		
		// Object.Destroy takes effect at the end of the frame, so the shadow objects still exist
		// for the rest of this call; nothing below looks them up.
		if (IsLowiPhoneGeneration()) {
			// Poista varjot
			Transform shadowTransform = target.transform.FindChild("Shadow");
			if (shadowTransform != null) {
				UnityEngine.Object.Destroy(shadowTransform.gameObject);
			}
			Transform shadowBuildingSiteTransform = target.transform.FindChild("ShadowBuildingSite");
			if (shadowBuildingSiteTransform != null) {
				UnityEngine.Object.Destroy(shadowBuildingSiteTransform.gameObject);
			}
		}
		
		// All remaining work needs MovingPlane; without it the object is left as it was, apart
		// from the shadow removal above.
		Transform movingPlaneTransform = target.transform.FindChild("MovingPlane");
		if (movingPlaneTransform != null) {
			// Wrapper pois origosta
			Transform wrapperTransform = movingPlaneTransform.FindChild("Wrapper");
			if (wrapperTransform != null) {
				// Each part below follows the same two steps. First its local z is cleared, so its
				// starting depth no longer depends on the prefab. Then Translate along -forward in
				// Space.World moves it that many world units, whatever the scale of its parents.
				Vector3 vector = wrapperTransform.localPosition;
				vector.z = 0;
				wrapperTransform.localPosition = vector;
				
				float adjustmentFactor = 8f; // Use this value if nothing is found in other four if clauses
				// Wrapper's base offset drops by 0.4444444 per unit of size and then gets a bonus
				// from the first matching name test. Example: size 3 gives 8 - 1.333 = 6.667, and
				// a name containing "_Aircraft" adds 20 for 26.667. Because the tests are else-if,
				// a name holding both "Vulture_" and "_Aircraft" gets only the 25.
				adjustmentFactor -= (float)size * 0.4444444f;
				if (target.name.Contains("Vulture_")) {
					adjustmentFactor += 25;
				} else if (target.name.Contains("_Aircraft")) {
					adjustmentFactor += 20;
				} else if (target.name.Contains("_Vehicle")) {
					adjustmentFactor += 1.2f;
				} else if (target.name.Contains("Butterfly_")) {
					adjustmentFactor += 1.2f;
				}
				// Moves Wrapper back along its own forward axis by adjustmentFactor world units.
				// With the z reset above, the result is the same whatever z the prefab had.
				wrapperTransform.Translate(-wrapperTransform.forward * adjustmentFactor, Space.World);
				
				// GUI Target Point
				Transform guiTargetPointTransform = movingPlaneTransform.FindChild("GUITargetPoint");
				// GUITargetPoint is a sibling of Wrapper under MovingPlane, not its child, so it
				// gets the same reset and the same adjustmentFactor shift to stay level with
				// Wrapper.
				if (guiTargetPointTransform != null) {
					vector = guiTargetPointTransform.localPosition;
					vector.z = 0;
					guiTargetPointTransform.localPosition = vector;
					
					guiTargetPointTransform.Translate(-guiTargetPointTransform.forward * adjustmentFactor, Space.World);
				}
				
				// Aseta kaikki lapsitransformit takaisinpäin suhteessa pääwrapperiin
				Transform transformPart = wrapperTransform.FindChild("Part_02");
				if (transformPart != null) {
					vector = transformPart.localPosition;
					vector.z = 0;
					transformPart.localPosition = vector;
					transformPart.Translate(-transformPart.forward * 0.2f, Space.World);
				}
				Transform transformParachute = wrapperTransform.FindChild("Part_Parachute");
				if (transformParachute != null) {
					vector = transformParachute.localPosition;
					vector.z = 0;
					transformParachute.localPosition = vector;
					transformParachute.Translate(-transformParachute.forward * 0.2f, Space.World);
				}
				Transform transformBomb = wrapperTransform.FindChild("Part_Bomb");
				if (transformBomb != null) {
					vector = transformBomb.localPosition;
					vector.z = 0;
					transformBomb.localPosition = vector;
					transformBomb.Translate(-transformBomb.forward * 0.2f, Space.World);
				}
				Transform transformEngineer = wrapperTransform.FindChild("Part_Engineer");
				if (transformEngineer != null) {
					vector = transformEngineer.localPosition;
					vector.z = 0;
					transformEngineer.localPosition = vector;
					transformEngineer.Translate(-transformEngineer.forward * 0.2f, Space.World);
				}
				Transform transformTroop = wrapperTransform.FindChild("Part_Troop");
				if (transformTroop != null) {
					vector = transformTroop.localPosition;
					vector.z = 0;
					transformTroop.localPosition = vector;
					transformTroop.Translate(-transformTroop.forward * 0.2f, Space.World);
				}
				Transform transformPart03 = wrapperTransform.FindChild("Part_03");
				if (transformPart03 != null) {
					vector = transformPart03.localPosition;
					vector.z = 0;
					transformPart03.localPosition = vector;
					// 0.2f * 2 is 0.4 world units, twice the offset of the plain parts above.
					transformPart03.Translate(-transformPart03.forward * 0.2f * 2, Space.World);
				}
				Transform transformSignUpgrade = wrapperTransform.FindChild("Part_Sign_Upgrade");
				if (transformSignUpgrade != null) {
					vector = transformSignUpgrade.localPosition;
					vector.z = 0;
					transformSignUpgrade.localPosition = vector;
					// Pushed back 0.44 units. Its local scale is then set to the GVar target
					// divided by the scales of Wrapper and MovingPlane, so the product of the
					// three equals armorAndUpgradeSingsLocalScale. Example: target 1 with Wrapper
					// at 2 and MovingPlane at 0.5 on an axis gives 1 / 2 / 0.5 = 1. The lookup
					// above guarantees the parent is Wrapper and the grandparent is MovingPlane.
					transformSignUpgrade.Translate(-transformSignUpgrade.forward * 0.2f * 2.2f, Space.World);
					
					// Fix lukittu tasoituv skaalaus kolme osaa sisäkkäisiä nodeja lokaaleelle globaalille koordinaatistolle
					transformSignUpgrade.localScale = new Vector3(GVar.Instance.armorAndUpgradeSingsLocalScale.x / transformSignUpgrade.parent.localScale.x / transformSignUpgrade.parent.parent.localScale.x, 
																  GVar.Instance.armorAndUpgradeSingsLocalScale.y / transformSignUpgrade.parent.localScale.y / transformSignUpgrade.parent.parent.localScale.y, 
																  GVar.Instance.armorAndUpgradeSingsLocalScale.z / transformSignUpgrade.parent.localScale.z / transformSignUpgrade.parent.parent.localScale.z);
				}
				Transform transformSignArmor = wrapperTransform.FindChild("Part_Sign_Armor");
				if (transformSignArmor != null) {
					vector = transformSignArmor.localPosition;
					vector.z = 0;
					transformSignArmor.localPosition = vector;
					// Same steps as the upgrade sign, but 0.46 back instead of 0.44, with the same
					// scale division against Wrapper and MovingPlane.
					transformSignArmor.Translate(-transformSignArmor.forward * 0.2f * 2.3f, Space.World);
					
					// Fix lukittu tasoituv skaalaus sisäkkäisillä nodeilla lokaaleelle globaalille koordinaatistolle
					transformSignArmor.localScale = new Vector3(GVar.Instance.armorAndUpgradeSingsLocalScale.x / transformSignArmor.parent.localScale.x / transformSignArmor.parent.parent.localScale.x, 
																   GVar.Instance.armorAndUpgradeSingsLocalScale.y / transformSignArmor.parent.localScale.y / transformSignArmor.parent.parent.localScale.y, 
																   GVar.Instance.armorAndUpgradeSingsLocalScale.z / transformSignArmor.parent.localScale.z / transformSignArmor.parent.parent.localScale.z);
				}
				// Part_Enemy is moved only in single-player battles; otherwise it keeps its prefab
				// position.
				if (GVar.Instance.singlePlayerBattle) {
					Transform transformEnemy = wrapperTransform.FindChild("Part_Enemy");
					if (transformEnemy != null) {
						vector = transformEnemy.localPosition;
						vector.z = 0;
						transformEnemy.localPosition = vector;
						transformEnemy.Translate(-transformEnemy.forward * 0.2f * 2.175f, Space.World);
					}
				}
				Transform transformAmountVisualization = wrapperTransform.FindChild("AmountVisualization");
				if (transformAmountVisualization != null) {
					vector = transformAmountVisualization.localPosition;
					vector.z = 0;
					transformAmountVisualization.localPosition = vector;
					transformAmountVisualization.Translate(-transformAmountVisualization.forward * 0.2f * 2.25f, Space.World);
				}
				// Every child of SnowWrapper, whatever its name and however many there are, gets
				// the same 0.46 push; an empty SnowWrapper changes nothing.
				Transform snowWrapperTransform = wrapperTransform.Find("SnowWrapper");
				if (snowWrapperTransform != null) {
					for (int i = 0; i < snowWrapperTransform.childCount; i++) {
						vector = snowWrapperTransform.GetChild(i).localPosition;
						vector.z = 0;
						snowWrapperTransform.GetChild(i).localPosition = vector;
						snowWrapperTransform.GetChild(i).Translate(-snowWrapperTransform.GetChild(i).forward * 0.2f * 2.3f, Space.World);
					}
				}
				// 0.475 units back, between the armor sign's 0.46 and Part_Construction's 0.5.
				Transform transformPart01 = wrapperTransform.FindChild("Part_Dynamic01");
				if (transformPart01 != null) {
					vector = transformPart01.localPosition;
					vector.z = 0;
					transformPart01.localPosition = vector;
					transformPart01.Translate(-transformPart01.forward * 0.2f * 2.375f, Space.World);
				}
				Transform transformPartConstruction = wrapperTransform.FindChild("Part_Construction");
				if (transformPartConstruction != null) {
					vector = transformPartConstruction.localPosition;
					vector.z = 0;
					transformPartConstruction.localPosition = vector;
					transformPartConstruction.Translate(-transformPartConstruction.forward * 0.2f * 2.5f, Space.World);
				}
				Transform transformPartBuildingSite = wrapperTransform.FindChild("Part_BuildingSite");
				if (transformPartBuildingSite != null) {
					vector = transformPartBuildingSite.localPosition;
					vector.z = 0;
					transformPartBuildingSite.localPosition = vector;
					transformPartBuildingSite.Translate(-transformPartBuildingSite.forward * 0.2f, Space.World);
				}
				Transform transformPartHideArea = wrapperTransform.FindChild("Part_HideArea");
				if (transformPartHideArea != null) {
					vector = transformPartHideArea.localPosition;
					vector.z = 0;
					transformPartHideArea.localPosition = vector;
					// 0.2 * 300 puts Part_HideArea 60 units back, far behind the other named
					// parts, whose offsets stay at or below 0.5.
					transformPartHideArea.Translate(-transformPartHideArea.forward * 0.2f * 300, Space.World);
				}
				
				// Disable oletusmuzzle
				Transform transformSingleBarrel = wrapperTransform.FindChild("Part_01/MuzzleSingleBarrel/Muzzle/Muzzle");
				// Only the Renderer is switched off; the muzzle objects stay active. Each path
				// that is found must carry a Renderer component.
				if (transformSingleBarrel != null) {
					transformSingleBarrel.GetComponent<Renderer>().enabled = false;
				}
				Transform transformDoubleBarrel_01 = wrapperTransform.FindChild("Part_01/MuzzleDoubleBarrel_01/Muzzle/Muzzle");
				if (transformDoubleBarrel_01 != null) {
					transformDoubleBarrel_01.GetComponent<Renderer>().enabled = false;
				}
				Transform transformDoubleBarrel_02 = wrapperTransform.FindChild("Part_01/MuzzleDoubleBarrel_02/Muzzle/Muzzle");
				if (transformDoubleBarrel_02 != null) {
					transformDoubleBarrel_02.GetComponent<Renderer>().enabled = false;
				}
				// Once MuzzlePosition_NE is found, the other five positions are looked up and
				// their renderers read with no null checks. A prefab with NE must therefore also
				// contain E, SE, SW, W and NW, each with a Muzzle child holding a Renderer.
				Transform transformMuzzleRandomize = wrapperTransform.FindChild("Part_01/MuzzleRandomize/MuzzlePosition_NE/Muzzle");
				if (transformMuzzleRandomize != null) {
					transformMuzzleRandomize.GetComponent<Renderer>().enabled = false;
					wrapperTransform.FindChild("Part_01/MuzzleRandomize/MuzzlePosition_E/Muzzle").GetComponent<Renderer>().enabled = false;
					wrapperTransform.FindChild("Part_01/MuzzleRandomize/MuzzlePosition_SE/Muzzle").GetComponent<Renderer>().enabled = false;
					wrapperTransform.FindChild("Part_01/MuzzleRandomize/MuzzlePosition_SW/Muzzle").GetComponent<Renderer>().enabled = false;
					wrapperTransform.FindChild("Part_01/MuzzleRandomize/MuzzlePosition_W/Muzzle").GetComponent<Renderer>().enabled = false;
					wrapperTransform.FindChild("Part_01/MuzzleRandomize/MuzzlePosition_NW/Muzzle").GetComponent<Renderer>().enabled = false;
				}
			}
			
			// Arrows
			Transform arrowsTransform = movingPlaneTransform.FindChild("Arrows");
			// Arrows sits under MovingPlane rather than Wrapper, so it gets its own 0.5 push and
			// none of adjustmentFactor.
			if (arrowsTransform != null) {
				Vector3 vector = arrowsTransform.localPosition;
				vector.z = 0;
				arrowsTransform.localPosition = vector;
				arrowsTransform.Translate(-arrowsTransform.forward * 0.5f, Space.World);
			}
			
			// Keskipiste origon luomispisteeseen (piirtoruutu)
			float angle = Vector3.Angle(movingPlaneTransform.forward, (target.transform.position - movingPlaneTransform.position));
			float distance = Vector3.Distance(target.transform.position, movingPlaneTransform.position) * Mathf.Cos(angle * Mathf.Deg2Rad);
			// Moving by that signed amount brings MovingPlane level with the target along its
			// forward axis; any sideways offset is untouched. Children moved earlier travel with
			// it, so their relative offsets are kept.
			movingPlaneTransform.Translate(movingPlaneTransform.forward * distance, Space.World);
			// The expression reduces to -forward * 10, so MovingPlane ends 10 world units behind
			// the target's level along its forward axis.
			movingPlaneTransform.Translate((movingPlaneTransform.position + -movingPlaneTransform.forward * 10) - movingPlaneTransform.position, Space.World);
		}
	}
	
	/// <summary>
	/// Adds an AreaFade to the building's child named "Area", and only while the player map is in
	/// OurHq mode. In any other mode, or without an Area child, nothing happens.
	/// </summary>
	public static void AddAreaFadeScript(GameObject building, bool showAtStart) {
		if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq) {
			Transform area = building.transform.FindChild("Area");
			if (area != null) {
				// A new AreaFade is added on every call. GetComponent below returns the first one
				// on the object, which is this new one only when Area had none before.
				area.gameObject.AddComponent<AreaFade>();
				
				if (showAtStart) {
					Color areaColor = area.GetComponent<AreaFade>().GetColor();
					// With showAtStart the fade starts at AreaFade.alphaValueShow, keeping the
					// component's own RGB and changing only alpha; the two true flags are passed
					// straight to SetColor.
					areaColor.a = AreaFade.alphaValueShow;
					area.GetComponent<AreaFade>().SetColor(areaColor, true, true);
				}
			}
		}
	}
	
	/// <summary>
	/// Raises a paratrooper's Wrapper and scales its Shadow before the drop, reporting the results
	/// through the out parameters. Both outs start at Vector3.zero and keep that value when
	/// MovingPlane, Wrapper or Shadow is absent, so a caller cannot tell an absent part from a real
	/// zero.
	/// </summary>
	public static void SetParatrooperBeforeDrop(GameObject paratrooper, float shadowSizeFactor, out Vector3 wrapperNewLocalPosition, out Vector3 shadowNewLocalScale) {
		wrapperNewLocalPosition = Vector3.zero;
		shadowNewLocalScale = Vector3.zero;
		
		Transform movingPlaneTransform = paratrooper.transform.FindChild("MovingPlane");
		if (movingPlaneTransform != null) {
			// Wrapper ylös ennen paratroopperin droppia
			Transform wrapperTransform = movingPlaneTransform.FindChild("Wrapper");
			if (wrapperTransform != null) {
				// The lift is 6 world units per unit of shadowSizeFactor, straight up in world
				// space rather than along the wrapper's axes. Example: factor 0.5 lifts 3 units
				// and halves the shadow below. The out value is read afterwards in Wrapper's local
				// space.
				wrapperTransform.Translate(Vector3.up * shadowSizeFactor * 6, Space.World);
				wrapperNewLocalPosition = wrapperTransform.localPosition;
			}
		}
		
		// Varjo
		Transform shadowTransform = paratrooper.transform.FindChild("Shadow");
		if (shadowTransform != null) {
			// Multiplies the existing scale, so calling this twice on the same paratrooper applies
			// the factor twice.
			shadowTransform.localScale *= shadowSizeFactor;
			shadowNewLocalScale = shadowTransform.localScale;
		}
	}
	
	// ScreShaken voimakkuus (shakeForceFactor = 1f, shakeTimeFactor = 1f)
	public static void ShakeCamera(GameObject cameraGameObject, float shakeForceFactor = 1f, float shakeTimeFactor = 1f) {
		// Shakes the camera's grandparent transform rather than the camera itself, and does
		// nothing unless the camera has both a parent and a grandparent.
		if (cameraGameObject != null && cameraGameObject.transform.parent != null && cameraGameObject.transform.parent.parent != null) {
			bool okToShake = true;
			// A new shake starts when the rig has no iTween, or when it is stronger than the last
			// one started. An equal or weaker request while an iTween is present is dropped.
			// GetComponent<iTween> finds any iTween on the rig, not only a shake.
			if (cameraGameObject.transform.parent.parent.GetComponent<iTween>() == null) {
				okToShake = true;
			} else if (lastCameraShakeForceFactor < shakeForceFactor) {
				okToShake = true;
				// Before a stronger shake replaces one in progress, the old tween is destroyed and
				// the rig is put back at world origin, because the shake had moved it off its rest
				// spot. This assumes the rest spot is the origin.
				Object.Destroy(cameraGameObject.transform.parent.parent.GetComponent<iTween>());
				cameraGameObject.transform.parent.parent.position = new Vector3(0, 0, 0);
			} else {
				okToShake = false;
			}
			
			if (okToShake) {
				// The amount is 0.5 per axis times shakeForceFactor, and the time is 0.6 s times
				// shakeTimeFactor. Example: force 2 and time 1 give a (1, 1, 1) shake over 0.6 s.
				iTween.ShakePosition(cameraGameObject.transform.parent.parent.gameObject, iTween.Hash("amount", new Vector3(0.5f  * shakeForceFactor, 0.5f  * shakeForceFactor, 0.5f  * shakeForceFactor), "time", 0.6f * shakeTimeFactor));
				lastCameraShakeForceFactor = shakeForceFactor;
			}
		}
	}
	
	// Otettu http://forum.unity3d.com/threads/146628-Getting-World-Coordinates-from-UV-Coordinates
	public static Vector3 UvTo3D(Vector2 uv, Transform targetTransform, Mesh mesh) {
		// Maps a UV coordinate to a world point. For each triangle, barycentric weights of uv come
		// from signed UV areas. The first triangle where all three weights are non-negative gives
		// the point, interpolated from its vertices. The mesh needs one UV per vertex. Returns
		// Vector3.zero when no triangle contains uv, which looks the same as a hit at world
		// origin.
		int[] triangles = mesh.triangles;
		Vector2[] uvs = mesh.uv;
		Vector3[] vertices = mesh.vertices;
		// Triangles are index triples, so i steps by 3. The first containing triangle wins, and
		// where UV regions overlap, later triangles are never tried.
		for (int i = 0; i < triangles.Length; i += 3) {
			Vector2 u1 = uvs[triangles[i]];
			Vector2 u2 = uvs[triangles[i + 1]];
			Vector2 u3 = uvs[triangles[i + 2]];
			
			float det = Area(u1, u2, u3);
			// Zero signed area means the triangle's UVs are collinear, and dividing by it below
			// would fail.
			if (det == 0.0f) {
				continue;
			}
			
			// Each weight is a sub-triangle area over the whole signed area, so the signs cancel
			// and winding order does not matter; the three weights sum to 1. Example: UVs (0,0),
			// (1,0), (0,1) with uv (0.25, 0.25) give w1 0.5, w2 0.25, w3 0.25. Each weight is
			// tested as soon as it is computed, so a triangle is abandoned at the first negative
			// one.
			float w1 = Area(u2, u3, uv) / det;
			if (w1 < 0) {
				continue;
			}
			
			float w2 = Area(u3, u1, uv) / det;
			if (w2 < 0) {
				continue;
			}
			
			float w3 = Area(u1, u2, uv) / det;
			if (w3 < 0) {
				continue;
			}
			
			// Weights apply to mesh-local vertex positions; TransformPoint then adds
			// targetTransform's position, rotation and scale. targetTransform has to be the
			// transform that renders this mesh for the point to land on its surface.
			Vector3 local = w1 * vertices[triangles[i]] + w2 * vertices[triangles[i + 1]] + w3 * vertices[triangles[i + 2]];
			
			// Muuta vertex -> world
			return targetTransform.TransformPoint(local);
		}
		return Vector3.zero;
	}
	
	// Härski funktio joka ratkaisee University of Utah FAQ onGeometry.html
	public static float Area(Vector2 p1, Vector2 p2, Vector2 p3) {
		// Returns half the 2D cross product of p1 - p3 and p2 - p3, which is the signed area of
		// the triangle, positive when p1, p2, p3 run counterclockwise. Example: (0,0), (1,0),
		// (0,1) gives 0.5, and swapping the last two gives -0.5.
		Vector2 vC = p1 - p3;
		Vector2 vB = p2 - p3;
		return (vC.x * vB.y - vC.y * vB.x) * 0.5f;
	}
	
	// Laske angle positiivisen ja negatiivisen välillä
	// http://forum.unity3d.com/threads/121783-Find-the-absolute-angle-between-two-vectors-on-a-plane-%28-180-degrees-%29?p=809909&viewfull=1#post809909
	public static float AngleAroundAxis(Vector3 dirA, Vector3 dirB, Vector3 axis) {
		// Both directions are flattened onto the plane perpendicular to axis by removing their
		// projection onto it, so only rotation about axis counts.
		dirA = dirA - Vector3.Project(dirA, axis);
		dirB = dirB - Vector3.Project(dirB, axis);
		// Vector3.Angle gives 0 to 180 degrees, and the sign comes from whether cross(dirA, dirB)
		// points along axis. Example: axis up, dirA forward and dirB right give cross = up, so
		// +90; swapping the inputs gives -90.
		float angle = Vector3.Angle(dirA, dirB);
		return angle * (Vector3.Dot(axis, Vector3.Cross(dirA, dirB)) < 0 ? -1 : 1);
	}
	
	/// <summary>
	/// Takes the same inputs as GetShootingRPM; with the example given there, 142.857 per minute
	/// becomes about 2.381 per second.
	/// </summary>
	public static float GetShootingRPS(float shootingCooldownBetweenShots, int repeatingFireShotsCount, float shootingCooldownBetweenRepeatingFire) {
		return GetShootingRPM(shootingCooldownBetweenShots, repeatingFireShotsCount, shootingCooldownBetweenRepeatingFire) / 60f;
		/*
		RPS=RPM/60
		*/
	}
	/// <summary>
	/// One burst takes (shots - 1) gaps of shootingCooldownBetweenShots plus one
	/// shootingCooldownBetweenRepeatingFire, each padded by 0.02 s. Shots per burst over that time,
	/// times 60, gives the per-minute rate. Example: 0.1 s, 3 shots and 1 s give 2 * 0.12 + 1.02 =
	/// 1.26 s, and 60 / 1.26 * 3 = 142.857. With one shot per burst, only the second cooldown
	/// counts.
	/// </summary>
	public static float GetShootingRPM(float shootingCooldownBetweenShots, int repeatingFireShotsCount, float shootingCooldownBetweenRepeatingFire) {
		return 60f / ((repeatingFireShotsCount - 1) * (shootingCooldownBetweenShots + 0.02f) + shootingCooldownBetweenRepeatingFire + 0.02f) * repeatingFireShotsCount;
		/*
		x - missileiden määrä boltissa
		RPM = 60 / ((x -1) * (shootingCooldownBetweenShots + 0.02) + shootingCooldownBetweenRepeatingFire + 0.02) * x
		http://math.tutorvista.com/cgi-bin/math.cgi?equation=1/%28%28x-1%29*%286.7%2B0.02%29%2B0.96%2B0.02%29*x
		*/
	}
	
	/// <summary>
	/// Damage grows with the cube of timeCounter on top of startDamage. Example: t = 2, factor 0.5
	/// and start 10 give 8 * 0.5 + 10 = 14. At t = 0 the result is exactly startDamage.
	/// </summary>
	public static float GetTeslaDamageFromShootingTimeCounter(float timeCounter, float startDamage, float damageFactor) {
		return timeCounter * timeCounter * timeCounter * damageFactor + startDamage;
	}
	
	// Detectoi hitillä olevat buildingit, attackkaa silmukalla
	public static bool IsBuildingInAreaHit(Vector3 centerPoint, GameObject buildingGameObject, BuildingBase buildingBase, float radius) {
		// halfWidth is the integer half of the building's size, and position plus halfWidth + 0.5
		// on x and z is taken as its centre, the same point GetBuildingCenterPoint returns.
		// Example: size 3 gives halfWidth 1 and offset 1.5; size 4 gives 2 and 2.5. The hit radius
		// grows by halfWidth times buildingAreaRadiusFromHalfSize. The test is inclusive at the
		// edge and uses full 3D distance with no y offset.
		int halfWidth = GVar.Instance.GetBuildingSize(buildingBase.buildingType) / 2; 
		if (Vector3.Distance(centerPoint, buildingGameObject.transform.position + new Vector3(halfWidth + 0.5f, 0f, halfWidth + 0.5f)) <= radius + (halfWidth * GVar.Instance.buildingAreaRadiusFromHalfSize)) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Gives the same centre point that IsBuildingInAreaHit and
	/// GetDamageReductionFromBuildingDistance measure to. buildingPosition is a struct copy, so the
	/// caller's vector is unchanged.
	/// </summary>
	public static Vector3 GetBuildingCenterPoint(Vector3 buildingPosition, Base.BuildingType buildingType) {
		int halfWidth = GVar.Instance.GetBuildingSize(buildingType) / 2; 
		buildingPosition.x += halfWidth + 0.5f;
		buildingPosition.z += halfWidth + 0.5f;
		return buildingPosition;
	}
	
	// Laske vahinko 0..1 välissä
	public static float GetDamageReductionFromBuildingDistance(Vector3 centerPoint, GameObject buildingGameObject, BuildingBase buildingBase, float radius) {
		// The damage multiplier falls linearly from 1 to 0 over the outer part of the hit range.
		// frameCenterDistance is the same enlarged radius that IsBuildingInAreaHit uses. Up to
		// frameCenterDistance * (1 - buildingAreaRadiusFromHalfSize) the result stays 1; it
		// reaches 0 at frameCenterDistance and is clamped beyond.
		int halfWidth = GVar.Instance.GetBuildingSize(buildingBase.buildingType) / 2;  
		float distance = Vector3.Distance(centerPoint, buildingGameObject.transform.position + new Vector3(halfWidth + 0.5f, 0f, halfWidth + 0.5f));
		float frameCenterDistance = radius + (halfWidth * GVar.Instance.buildingAreaRadiusFromHalfSize);
		float reductPointMin = frameCenterDistance * (1 - GVar.Instance.buildingAreaRadiusFromHalfSize);
		float reduction = 1f;
		// Example with radius 2, halfWidth 1 and buildingAreaRadiusFromHalfSize 0.5: the frame is
		// 2.5 and the full-damage limit 1.25. A distance of 2 gives 1 - 0.75 / 1.25 = 0.4, and a
		// distance of 3 clamps to 0.
		if (distance > reductPointMin) {
			reduction = 1f - (Mathf.Clamp((distance - reductPointMin) / (frameCenterDistance - reductPointMin), 0f, 1f));
		}
		return reduction;
	}
	
	// Laske vahinko 0..1 välissä
	public static float GetDamageReductionFromUnitDistance(Vector3 centerPoint, GameObject unitGameObject, Base.AreaDamageHitPositionLevel areaDamageHitPositionLevel, float radius) {
		// Same falloff as the building version, with halfWidth held at 0.5. Only GroundLevel hits
		// measure from the unit position offset by (0.5, 0, 0.5); any other level uses the raw
		// position.
		float distance = Vector3.Distance(centerPoint, unitGameObject.transform.position + (areaDamageHitPositionLevel == Base.AreaDamageHitPositionLevel.GroundLevel ? new Vector3(0.5f, 0f, 0.5f) : Vector3.zero));
		// Example with radius 2 and buildingAreaRadiusFromHalfSize 0.5: the frame is 2.25 and full
		// damage holds up to 1.125. A distance of 1.5 gives 1 - 0.375 / 1.125, about 0.667.
		float frameCenterDistance = radius + (0.5f * GVar.Instance.buildingAreaRadiusFromHalfSize);
		float reductPointMin = frameCenterDistance * (1 - GVar.Instance.buildingAreaRadiusFromHalfSize);
		float reduction = 1f;
		if (distance > reductPointMin) {
			reduction = 1f - (Mathf.Clamp((distance - reductPointMin) / (frameCenterDistance - reductPointMin), 0f, 1f));
		}
		return reduction;
	}
	
	// Detectoi hitillä olevat unitit, attackkaa silmukalla
	public static bool IsUnitInAreaHit(Vector3 centerPoint, GameObject unitGameObject, UnitBase unitBase, float radius) {
		// Units are centred 0.5 from their position on x and z, and aircraft 4, matching
		// GetUnitCenterPoint. The radius is widened by a constant 0.5 for every unit class, so
		// aircraft size does not enlarge it, and there is no ground-level switch here.
		Vector3 unitBuildingAdjusterVector = new Vector3(0.5f, 0f, 0.5f);
		if (GVar.Instance.GetUnitClassType(unitBase.unitType) == Base.ObjectClassType.Aircraft) {
			unitBuildingAdjusterVector += new Vector3(3.5f, 0f, 3.5f);
		}
		if (Vector3.Distance(centerPoint, unitGameObject.transform.position + unitBuildingAdjusterVector) <= radius + 0.5f) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Struct copy again: aircraft get (4, 0, 4) added, every other class (0.5, 0, 0.5).
	/// </summary>
	public static Vector3 GetUnitCenterPoint(Vector3 unitPosition, UnitBase.UnitType unitType) {
		if (GVar.Instance.GetUnitClassType(unitType) == Base.ObjectClassType.Aircraft) {
			unitPosition.x += 4f;
			unitPosition.z += 4f;
			return unitPosition;
		} else {
			unitPosition.x += 0.5f;
			unitPosition.z += 0.5f;
			return unitPosition;
		}
	}
	
	/// <summary>
	/// Constant value; GetMuzzleHighTimeUpperBound below returns a larger one, and nothing here
	/// picks a value between them.
	/// </summary>
	public static float GetMuzzleHighTimeLowerBound() {
		return 0.024750002f;
	}
	public static float GetMuzzleHighTimeUpperBound() {
		return 0.049500003f;
	}
	
	/// <summary>
	/// Turns one step at a time toward wantedDirection on a 16-step ring. It counts steps from
	/// lastDirection upward (wrapping 15 to 0) and downward (wrapping 0 to 15), then returns the
	/// neighbour of lastDirection on the shorter side. Both loops end only when wantedDirection's
	/// value lies in 0 to 15.
	/// </summary>
	public static PeopleController.Direction GetNewRotatedDirection(PeopleController.Direction wantedDirection, PeopleController.Direction lastDirection) {
		PeopleController.Direction newDirection = wantedDirection;
		int clockwiseCount = 0, clockwiseLastDirection = (int)lastDirection, clockwiseWantedDirection = (int)wantedDirection;
		while (clockwiseWantedDirection != clockwiseLastDirection) {
			clockwiseCount++;
			clockwiseLastDirection++;
			if (clockwiseLastDirection > 15) {
				clockwiseLastDirection = 0;
			}
		}
		int counterClockwiseCount = 0, counterClockwiseLastDirection = (int)lastDirection, counterClockwiseWantedDirection = (int)wantedDirection;
		while (counterClockwiseWantedDirection != counterClockwiseLastDirection) {
			counterClockwiseCount++;
			counterClockwiseLastDirection--;
			if (counterClockwiseLastDirection < 0) {
				counterClockwiseLastDirection = 15;
			}
		}
		// Example: last 14, wanted 1: upward 14, 15, 0, 1 is 3 steps and downward is 13, so the
		// result is 15. A tie, such as exactly opposite directions 8 steps apart each way, takes
		// the downward step.
		if (clockwiseCount < counterClockwiseCount) {
			// The upward step wraps from NNW to N and the downward one from 0 to NNW, which
			// matches the loops only if N is 0 and NNW is 15 in the enum.
			newDirection = lastDirection == PeopleController.Direction.NNW ? PeopleController.Direction.N : lastDirection + 1;
		} else {
			newDirection = (int)lastDirection == 0 ? PeopleController.Direction.NNW : lastDirection - 1;
		}
		return newDirection;
	}
	
	/// <summary>
	/// Creates a UI copy of a building or decoration. It picks a Resources path by type and
	/// instantiates it at instantiatePosition with the prefab's own rotation. It then swaps its
	/// part textures for buildingLevel and sets the level animation on every sprite.
	/// getGrayscalePrefab only affects the fountain and torch cases.
	/// </summary>
	public static GameObject InstantiateBuildingToUI(Vector3 instantiatePosition, Base.BuildingType buildingType, int buildingLevel, bool getGrayscalePrefab = false) {
		switch (buildingType) {
		case Base.BuildingType.AABattery:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingAABattery_UI");
			if (prefab != null) {
				// In every case the texture swap runs before the animation change, so
				// ChangeDictionaryIndex is the last call to touch each sprite.
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			// A null prefab falls to break and then to the final return null, so a failed load
			// looks the same to callers as a type with no case.
			break;
		case Base.BuildingType.AAMine:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingAAMine_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.AllianceBuilding:
			{
			// The alliance building goes through the usual steps and then also sets its icon frame
			// and banner icon.
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingAllianceBuilding_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				
				// Aseta oikea icon
				Transform iconFrameTransform = prefab.transform.Find("Part_AllianceIconParent/Part_AllianceIconFrame");
				if (iconFrameTransform != null) {
					Sprite3dAnimated sprite3dAnimated = iconFrameTransform.GetComponent<Sprite3dAnimated>();
					if (sprite3dAnimated != null) {
						// The frame is chosen by level: 3 and below use "frames1", 4 to 6 use
						// "frames2", and 7 and up use "frames3".
						if (buildingLevel < 4) {
							sprite3dAnimated.ChangeDictionaryIndex("frames1", 1);
						} else if (buildingLevel > 3 && buildingLevel < 7) {
							sprite3dAnimated.ChangeDictionaryIndex("frames2", 1);
						} else {
							sprite3dAnimated.ChangeDictionaryIndex("frames3", 1);
						}
					}
				}
				Transform iconTransform = prefab.transform.Find("Part_AllianceIconParent/Part_AllianceIcon");
				if (iconTransform != null) {
					Sprite3dAnimated sprite3dAnimated = iconTransform.GetComponent<Sprite3dAnimated>();
					if (sprite3dAnimated != null) {
						// The key is "icon" plus "Empty" for banner 0, or else the banner number
						// padded to two digits: 7 gives "icon07" and 12 gives "icon12". The banner
						// comes from GVar.Instance.user rather than from a parameter.
						sprite3dAnimated.ChangeDictionaryIndex("icon" + ((GVar.Instance.user.allianceBannerNumber == 0) ? "Empty" : GVar.Instance.user.allianceBannerNumber.ToString("D2")), 1);
					}
				}
				
				return prefab;
			}
		}
			break;
		case Base.BuildingType.APMine:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingAPMine_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.ATGun:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingATGun_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.ATMine:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingATMine_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.Barracks:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingBarracks_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.Bunker:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingBunker_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.ConstructionYard:
		// ConstructionYard_VIP shares the ordinary yard's prefab, but the texture lookup still
		// receives the real buildingType.
		case Base.BuildingType.ConstructionYard_VIP:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingConstructionYard_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.Hangar:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingHangar_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.HQ:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingHQ_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.Mortar:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingMortar_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.OilWell:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingOilWell_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.Reserve:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingReserve_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.SniperTower:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingSniperTower_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.SupplyDepot:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingSupplyDepot_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.SupplyFactory:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingSupplyFactory_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.TechnologyCenter:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingTechnologyCenter_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.Turret:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingTurret_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.Vault:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingVault_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}				
			break;
		case Base.BuildingType.VehicleFactory:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingVehicleFactory_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.SinglePlayerBuildingLargeS:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/SinglePlayerBuildingLargeS_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.SinglePlayerBuildingLargeW:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/SinglePlayerBuildingLargeW_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.SinglePlayerBuildingSmallS:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/SinglePlayerBuildingSmallS_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.SinglePlayerBuildingSmallW:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/SinglePlayerBuildingSmallW_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationRock01:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationRock01_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationRock02:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationRock02_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationRuins01:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationRuins01_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationTree01:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationTree01_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationTree02:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationTree02_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationTree03:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationTree03_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationTree04:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationTree04_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationTreeStump01:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationTreeStump01_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationBlackFlag:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationBlackFlag_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationFlagAustralia:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationFlagAustralia_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationFlagBrazil:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationFlagBrazil_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationFlagCanada:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationFlagCanada_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationFlagChina:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationFlagChina_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationFlagFinland:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationFlagFinland_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationFlagFrance:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationFlagFrance_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationFlagGermany:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationFlagGermany_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationFlagHongkong:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationFlagHongkong_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationFlagItaly:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationFlagItaly_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationFlagJapan:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationFlagJapan_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationFlagKorea:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationFlagKorea_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationFlagNetherlands:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationFlagNetherlands_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationFlagRussia:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationFlagRussia_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationFlagSingapore:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationFlagSingapore_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationFlagSpain:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationFlagSpain_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationFlagSweden:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationFlagSweden_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationFlagSwitzerland:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationFlagSwitzerland_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationFlagTaiwan:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationFlagTaiwan_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationFlagThailand:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationFlagThailand_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationFlagUK:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationFlagUK_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationFlagUSA:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationFlagUSA_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationBasketball:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationBasketball_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationFountain:
		{
			GameObject prefab = null;
			// The fountain chooses among four prefabs: the iphone-height one or not, each with a
			// grayscale _bw_ variant when getGrayscalePrefab is set.
			if (AspectRatioHelper.IsUIRootIphoneHeight()) {
				prefab = InstantiateBuildingToUIHelper(instantiatePosition, getGrayscalePrefab ? "Prefabs/UI/Decorations/DecorationFountain_iphone_bw_UI" : "Prefabs/UI/Decorations/DecorationFountain_iphone_UI");
			} else {
				prefab = InstantiateBuildingToUIHelper(instantiatePosition, getGrayscalePrefab ? "Prefabs/UI/Decorations/DecorationFountain_bw_UI" : "Prefabs/UI/Decorations/DecorationFountain_UI");
			}
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationLightpost:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationLightpost_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationObelisk:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationObelisk_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationSign01:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationSign01_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationSkeleton:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationSkeleton_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationSkull:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationSkull_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationSoldierStatue:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationSoldierStatue_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationToilet:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationToilet_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationTorch:
			{
			GameObject prefab = null;
			// Same four-way choice as the fountain.
			if (AspectRatioHelper.IsUIRootIphoneHeight()) {
				prefab = InstantiateBuildingToUIHelper(instantiatePosition, getGrayscalePrefab ? "Prefabs/UI/Decorations/DecorationTorch_iphone_bw_UI" : "Prefabs/UI/Decorations/DecorationTorch_iphone_UI");
			} else {
				prefab = InstantiateBuildingToUIHelper(instantiatePosition, getGrayscalePrefab ? "Prefabs/UI/Decorations/DecorationTorch_bw_UI" : "Prefabs/UI/Decorations/DecorationTorch_UI");
			}
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationWindbag:
		{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationWindbag_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.DecorationChickenFlag:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Decorations/DecorationChickenFlag_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.EMPMine:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingEMPMine_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.EliteBarracks:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingEliteBarracks_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.Tesla:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingTesla_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		case Base.BuildingType.ResearchCenter:
			{
			GameObject prefab = InstantiateBuildingToUIHelper(instantiatePosition, "Prefabs/UI/Buildings/BuildingResearchCenter_UI");
			if (prefab != null) {
				ChangeBuildingToUITexture(prefab, buildingType, buildingLevel);
				SetAnimationToBuildinToUI(prefab, buildingLevel);
				return prefab;
			}
		}
			break;
		}
		// Reached for any building type with no case above, and after any failed load.
		return null;
	}
	/// <summary>
	/// Loads a prefab from a Resources path and instantiates it with the prefab's own rotation.
	/// Returns null when nothing loads at that path or the asset is not a GameObject.
	/// </summary>
	private static GameObject InstantiateBuildingToUIHelper(Vector3 instantiatePosition, string instantiateName) {
		GameObject prefab = Resources.Load(instantiateName) as GameObject;
		if (prefab != null) {
			return Object.Instantiate(prefab, instantiatePosition, prefab.transform.rotation) as GameObject;
		}
		return null;
	}

	/// <summary>
	/// For Part_01, Part_02 and Part_03 in turn, it asks GVar for a texture name for this type and
	/// level and loads it from Textures/Buildings. It then hands the texture to the part's
	/// Sprite3dAnimated and calls ResetJson(buildingLevel). An empty name, an absent part or
	/// component, or a texture that fails to load skips only that part.
	/// </summary>
	private static void ChangeBuildingToUITexture(GameObject buildingGameObject, Base.BuildingType buildingType, int buildingLevel) {
		if (buildingGameObject != null) {
			string texturePart01String = GVar.Instance.GetBuildingTextureStringPart01(buildingType, buildingLevel);
			if (texturePart01String.Length > 0) {
				Transform building_01Transform = buildingGameObject.transform.FindChild("Part_01");
				if (building_01Transform != null) {
					Texture2D newImage = Resources.Load("Textures/Buildings/" + texturePart01String) as Texture2D;
					Sprite3dAnimated sprite3dAnimatedComponent = building_01Transform.GetComponent<Sprite3dAnimated>();
					if (sprite3dAnimatedComponent != null && newImage != null) {
						// Part_01 goes through SetUITexture, while Parts 02 and 03 use SetTexture.
						sprite3dAnimatedComponent.SetUITexture(newImage);
						sprite3dAnimatedComponent.ResetJson(buildingLevel);
					}
				}
			}
			string texturePart02String = GVar.Instance.GetBuildingTextureStringPart02(buildingType, buildingLevel);
			if (texturePart02String.Length > 0) {
				Transform building_02Transform = buildingGameObject.transform.FindChild("Part_02");
				if (building_02Transform != null) {
					// The HQ's Part_02 is activated whenever a Part_02 name is given, before the
					// texture is checked, so it shows even if the texture load fails.
					if (buildingType == Base.BuildingType.HQ) {
						building_02Transform.gameObject.SetActive(true);
					}
					Texture2D newImage = Resources.Load("Textures/Buildings/" + texturePart02String) as Texture2D;
					Sprite3dAnimated sprite3dAnimatedComponent = building_02Transform.GetComponent<Sprite3dAnimated>();
					if (sprite3dAnimatedComponent != null && newImage != null) {
						sprite3dAnimatedComponent.SetTexture(newImage);
						sprite3dAnimatedComponent.ResetJson(buildingLevel);
					}
				}
			}
			string texturePart03String = GVar.Instance.GetBuildingTextureStringPart03(buildingType, buildingLevel);
			if (texturePart03String.Length > 0) {
				Transform building_03Transform = buildingGameObject.transform.FindChild("Part_03");
				if (building_03Transform != null) {
					Texture2D newImage = Resources.Load("Textures/Buildings/" + texturePart03String) as Texture2D;
					Sprite3dAnimated sprite3dAnimatedComponent = building_03Transform.GetComponent<Sprite3dAnimated>();
					if (sprite3dAnimatedComponent != null && newImage != null) {
						sprite3dAnimatedComponent.SetTexture(newImage);
						sprite3dAnimatedComponent.ResetJson(buildingLevel);
					}
				}
			}
		}
	}
	
	private static void SetAnimationToBuildinToUI(GameObject building, int buildingLevel) {
		if (building != null) {
			// GetComponentsInChildren includes the root and by default skips inactive children. A
			// part activated by the texture step, such as the HQ's Part_02, is covered because
			// that step runs first. Each sprite gets the key level + "_", for example "3_" for
			// level 3, played at its own playbackFPS.
			Sprite3dAnimated[] sprite3dAnimatedComponentArray = building.GetComponentsInChildren<Sprite3dAnimated>();
			for (int i = 0; i < sprite3dAnimatedComponentArray.Length; i++) {
				sprite3dAnimatedComponentArray[i].ChangeDictionaryIndex(buildingLevel + "_", sprite3dAnimatedComponentArray[i].playbackFPS);
			}
		}
	}
	
	/// <summary>
	/// Points a four-vertex quad at a square sprite in a 2048-pixel atlas. spriteX and spriteY are
	/// the sprite's top-left pixel counted from the top, and each edge is pulled in by 2 pixels. V
	/// is flipped with 1 - y, so the uv order is top-left, top-right, bottom-left, bottom-right.
	/// The mesh must have exactly four vertices in that layout.
	/// </summary>
	public static void SetBuildingGround(Mesh groundMesh, int spriteSize, int spriteX, int spriteY) {
		float spriteSizeOfWhole = 2048f;
		Vector2[] meshUV = new Vector2[4];
		float margin = 2f / spriteSizeOfWhole;
		// Example: spriteX 256, spriteY 0 and spriteSize 128 give u from 0.12598 to 0.18652 and v
		// from 0.99902 down to 0.93848.
		meshUV[0] = new Vector2((spriteX / spriteSizeOfWhole) + margin, 1f - ((spriteY / spriteSizeOfWhole) + margin));
		meshUV[1] = new Vector2((spriteX / spriteSizeOfWhole) + (spriteSize / spriteSizeOfWhole) - margin, 1f - ((spriteY / spriteSizeOfWhole) + margin));
		meshUV[2] = new Vector2((spriteX / spriteSizeOfWhole) + margin, 1f - ((spriteY / spriteSizeOfWhole) + (spriteSize / spriteSizeOfWhole) - margin));
		meshUV[3] = new Vector2((spriteX / spriteSizeOfWhole) + (spriteSize / spriteSizeOfWhole) - margin, 1f - ((spriteY / spriteSizeOfWhole) + (spriteSize / spriteSizeOfWhole) - margin));
		groundMesh.uv = meshUV;
	}
	
	/// <summary>
	/// Converts a resource amount to medals by linear interpolation between the paired tables,
	/// rounding to the nearest integer with halves going to even. Zero or a negative amount gives
	/// 0, and 1 to 100 gives 1.
	/// </summary>
	public static int CalculateResourcesToMedals(int amount) {
		int[] tableOfValues = new int[6];
		tableOfValues[0] = 100;
		tableOfValues[1] = 1000;
		tableOfValues[2] = 10000;
		tableOfValues[3] = 100000;
		tableOfValues[4] = 1000000;
		tableOfValues[5] = 10000000;
		int[] tableOfMedals = new int[6];
		tableOfMedals[0] = 1;
		tableOfMedals[1] = 5;
		tableOfMedals[2] = 25;
		tableOfMedals[3] = 125;
		tableOfMedals[4] = 600;
		tableOfMedals[5] = 3000;
		int inverseKey = 8001000;
		int result;
		
		if (amount < 0) {
			result = 0;
		} else if (amount == 0) {
			result = 0;
		} else if (amount <= tableOfValues[0]) {
			result = tableOfMedals[0];
		} else {
			// The loop covers the segments up to 1,000,000 (i = 1 to 4); the last table entry is
			// handled below. Example: 500 falls in 100 to 1000, so 400 / (900 / 4) + 1 = 2.78,
			// rounded to 3.
			for (int i = 1; i < tableOfValues.Length - 1; i++) {
				if (amount <= tableOfValues[i]) {
					result = (int)System.Math.Round(((decimal)(amount - tableOfValues[i - 1])) 
					                                / (((decimal)(tableOfValues[i] - tableOfValues[i - 1]))
					   / ((decimal)(tableOfMedals[i] - tableOfMedals[i - 1])))
					+ tableOfMedals[i - 1]);
					return result;
				}
			}
			// Above 1,000,000 the final segment's slope of 3750 per medal is extended up to
			// inverseKey, which yields 2467 at inverseKey itself.
			if (amount <= inverseKey) {
				result = (int)System.Math.Round(((decimal)(amount - tableOfValues[tableOfValues.Length - 2])) 
				                                / (((decimal)(tableOfValues[tableOfValues.Length-1] - tableOfValues[tableOfValues.Length-2])) 
				   / ((decimal)(tableOfMedals[tableOfMedals.Length-1] - tableOfMedals[tableOfMedals.Length-2])))
				+ tableOfMedals[tableOfMedals.Length-2]);
			} else {
				// Larger amounts split into whole inverseKey blocks worth 2467 each, plus a
				// recursive call on the remainder. Example: 10,000,000 is one block plus
				// 1,999,000, which gives 866, for a total of 3333. A remainder of 0 adds nothing.
				result = (int)((decimal)CalculateResourcesToMedals(amount % inverseKey)
				               + System.Math.Floor(((decimal)amount / inverseKey)) * CalculateResourcesToMedals(inverseKey));
			}
		}
		return result;
	}
	
	/// <summary>
	/// Converts a duration in seconds to medals with the same interpolation, but rounding down and
	/// with no block splitting. Zero or a negative duration gives 0, and 1 to 60 seconds gives 1.
	/// </summary>
	public static int CalculateTimeToMedals(int seconds) {
		int[] tableOfValues = new int [4];
		tableOfValues[0] = 60; 			// 1 min
		tableOfValues[1] = 3600;		// 1h
		tableOfValues[2] = 86400;		// 24 h
		tableOfValues[3] = 604800;		// 7 days
		int[] tableOfMedals = new int [4];
		tableOfMedals[0] = 1;
		tableOfMedals[1] = 20;
		tableOfMedals[2] = 260;
		tableOfMedals[3] = 1000;

		int result;
		if (seconds < 0) {
			result = 0;
		} else if (seconds == 0) {
			result = 0;
		} else if (seconds <= tableOfValues[0]) {
			result = 1;
		} else if (seconds <= tableOfValues[1]) {
			// Example: 1800 s gives 1740 / (3540 / 19) + 1, about 10.34, floored to 10.
			result = (int)System.Math.Floor((((decimal)(seconds - tableOfValues[0])) 
				/ (((decimal)(tableOfValues[1] - tableOfValues[0])) / ((decimal)(tableOfMedals[1] - tableOfMedals[0]))) + tableOfMedals[0]));
		} else if (seconds <= tableOfValues[2]) {
			result = (int)System.Math.Floor((((decimal)(seconds - tableOfValues[1])) 
				/ (((decimal)(tableOfValues[2] - tableOfValues[1])) / ((decimal)(tableOfMedals[2] - tableOfMedals[1]))) + tableOfMedals[1]));
		} else {
			// Everything past one day uses the day-to-week slope with no cap, about 700.5 s per
			// medal. 604,800 s gives exactly 1000, and two weeks gives about 1863.
			result = (int)System.Math.Floor((((decimal)(seconds - tableOfValues[2])) 
				/ (((decimal)(tableOfValues[3] - tableOfValues[2])) / ((decimal)(tableOfMedals[3] - tableOfMedals[2]))) + tableOfMedals[2]));
		}
		return result;
	}

	/// <summary>
	/// Same scheme as CalculateResourcesToMedals with smaller tables: 1 gives 1, and the loop
	/// covers the segments up to 1000.
	/// </summary>
	public static int CalculateAllianceMoneyToMedals(int amount) {
		int[] tableOfValues = new int[5];
		tableOfValues[0] = 1;
		tableOfValues[1] = 10;
		tableOfValues[2] = 100;
		tableOfValues[3] = 1000;
		tableOfValues[4] = 10000;
		int[] tableOfMedals = new int[5];
		tableOfMedals[0] = 1;
		tableOfMedals[1] = 5;
		tableOfMedals[2] = 40;
		tableOfMedals[3] = 350;
		tableOfMedals[4] = 2500;
		int inverseKey = 20000;
		int result;
		
		if (amount < 0) {
			result = 0;
		} else if (amount == 0) {
			result = 0;
		} else if (amount <= tableOfValues[0]) {
			result = tableOfMedals[0];
		} else {
			for (int i = 1; i < tableOfValues.Length - 1; i++) {
				if (amount <= tableOfValues[i]) {
					// Example: 50 lies in 10 to 100, so 40 / (90 / 35) + 5 is about 20.56, rounded
					// to 21.
					result = (int)System.Math.Round(((decimal)(amount - tableOfValues[i - 1])) 
					                                / (((decimal)(tableOfValues[i] - tableOfValues[i - 1]))
					   / ((decimal)(tableOfMedals[i] - tableOfMedals[i - 1])))
					+ tableOfMedals[i - 1]);
					return result;
				}
			}
			// From 1000 up to inverseKey the 1000 to 10000 slope is extended, giving 4889 at
			// 20,000.
			if (amount <= inverseKey) {
				result = (int)System.Math.Round(((decimal)(amount - tableOfValues[tableOfValues.Length - 2])) 
				                                / (((decimal)(tableOfValues[tableOfValues.Length-1] - tableOfValues[tableOfValues.Length-2])) 
				   / ((decimal)(tableOfMedals[tableOfMedals.Length-1] - tableOfMedals[tableOfMedals.Length-2])))
				+ tableOfMedals[tableOfMedals.Length-2]);
			} else {
				// Example: 45,000 is two blocks of 20,000 (2 × 4889) plus f(5000) = 1306, for a
				// total of 11,084.
				result = (int)((decimal)CalculateAllianceMoneyToMedals(amount % inverseKey)
				               + System.Math.Floor(((decimal)amount / inverseKey)) * CalculateAllianceMoneyToMedals(inverseKey));
			}
		}
		return result;
	}
	
	/// <summary>
	/// Sort key for the editor list: a base value per building type plus the building's level, so
	/// one type's levels sort together and in order. Gaps between bases are mostly 100 but shrink
	/// to 50 or 25 around Tesla, EliteBarracks, ResearchCenter and EMPMine, where a level at or
	/// above the gap crosses into the next type. Both construction yards share 1700, and unlisted
	/// types share 10000. Example: a level 3 Bunker gives 603.
	/// </summary>
	public static int GetBuildingOrderNumberToEditorScrollList(BuildingBase buildingBase) {
		int result = 0;
		switch (buildingBase.buildingType) {
		case Base.BuildingType.HQ: result = 0; break;
		case Base.BuildingType.OilWell: result = 100; break;
		case Base.BuildingType.SupplyFactory: result = 200; break;
		case Base.BuildingType.Vault: result = 300; break;
		case Base.BuildingType.SupplyDepot: result = 400; break;
		case Base.BuildingType.SniperTower: result = 500; break;
		case Base.BuildingType.Bunker: result = 600; break;
		case Base.BuildingType.ATGun: result = 700; break;
		case Base.BuildingType.Reserve: result = 800; break;
		case Base.BuildingType.Mortar: result = 900; break;
		case Base.BuildingType.AABattery: result = 1000; break;
		case Base.BuildingType.Turret: result = 1100; break;
		case Base.BuildingType.Tesla: result = 1150; break;
		case Base.BuildingType.AllianceBuilding: result = 1200; break;
		case Base.BuildingType.Barracks: result = 1300; break;
		case Base.BuildingType.VehicleFactory: result = 1400; break;
		case Base.BuildingType.Hangar: result = 1500; break;
		case Base.BuildingType.TechnologyCenter: result = 1600; break;
		case Base.BuildingType.EliteBarracks: result = 1650; break;
		case Base.BuildingType.ResearchCenter: result = 1675; break;
		case Base.BuildingType.ConstructionYard: result = 1700; break;
		case Base.BuildingType.ConstructionYard_VIP: result = 1700; break;
		case Base.BuildingType.APMine: result = 1800; break;
		case Base.BuildingType.ATMine: result = 1900; break;
		case Base.BuildingType.AAMine: result = 2000; break;
		case Base.BuildingType.EMPMine: result = 2050; break;
		case Base.BuildingType.DecorationChickenFlag: result = 2100; break;
		case Base.BuildingType.DecorationFlagAustralia: result = 2200; break;
		case Base.BuildingType.DecorationFlagBrazil: result = 2300; break;
		case Base.BuildingType.DecorationFlagCanada: result = 2400; break;
		case Base.BuildingType.DecorationFlagChina: result = 2500; break;
		case Base.BuildingType.DecorationFlagFinland: result = 2600; break;
		case Base.BuildingType.DecorationFlagFrance: result = 2700; break;
		case Base.BuildingType.DecorationFlagGermany: result = 2800; break;
		case Base.BuildingType.DecorationFlagHongkong: result = 2900; break;
		case Base.BuildingType.DecorationFlagItaly: result = 3000; break;
		case Base.BuildingType.DecorationFlagJapan: result = 3100; break;
		case Base.BuildingType.DecorationFlagKorea: result = 3200; break;
		case Base.BuildingType.DecorationFlagNetherlands: result = 3300; break;
		case Base.BuildingType.DecorationFlagRussia: result = 3400; break;
		case Base.BuildingType.DecorationFlagSingapore: result = 3500; break;
		case Base.BuildingType.DecorationFlagSpain: result = 3600; break;
		case Base.BuildingType.DecorationFlagSweden: result = 3700; break;
		case Base.BuildingType.DecorationFlagSwitzerland: result = 3800; break;
		case Base.BuildingType.DecorationFlagTaiwan: result = 3900; break;
		case Base.BuildingType.DecorationFlagThailand: result = 4000; break;
		case Base.BuildingType.DecorationFlagUK: result = 4100; break;
		case Base.BuildingType.DecorationFlagUSA: result = 4200; break;
		case Base.BuildingType.DecorationWindbag: result = 4300; break;
		case Base.BuildingType.DecorationSign01: result = 4400; break;
		case Base.BuildingType.DecorationSkeleton: result = 4500; break;
		case Base.BuildingType.DecorationBasketball: result = 4600; break;
		case Base.BuildingType.DecorationTorch: result = 4700; break;
		case Base.BuildingType.DecorationSkull: result = 4800; break;
		case Base.BuildingType.DecorationFountain: result = 4900; break;
		case Base.BuildingType.DecorationObelisk: result = 5000; break;
		case Base.BuildingType.DecorationSoldierStatue: result = 5100; break;
		default: result = 10000; break;
		}
		result += buildingBase.level;
		return result;
	}

	// http://stackoverflow.com/questions/2133923/search-next-greater-number-divisible-by-given-number
	public static int RoundToNearest(float inputFloat, int nearest) {
		// Divides, rounds to a whole multiple and scales back: 37 to the nearest 10 gives 40.
		// Mathf.RoundToInt sends exact halves to the even integer, so 25 gives 20 and 35 gives 40.
		return Mathf.RoundToInt(inputFloat / nearest) * nearest;
	}
	public static int RoundToNearest(int inputInt, int nearest) {
		// The int overload converts to float first, so values above 2^24 can lose precision before
		// rounding.
		return Functions.RoundToNearest((float)inputInt, nearest);
	}
	
	/// <summary>
	/// systemMemorySize is in megabytes; less than 640 of it, or a single processor core, counts as
	/// low. SetupBuildingAndTroopsMovingPlane uses this result to drop shadow children.
	/// </summary>
	public static bool IsLowiPhoneGeneration() {
		if (SystemInfo.systemMemorySize < 640 || SystemInfo.processorCount == 1) { // 640or512, iphone 3gs = 256+lisämuisti purkaessa suurta unipakettia
			return true;
		}
		return false;
	}
}
