/*
 * Runs scene effects on the Host's simulated clock and checks what they leave behind: movement per
 * frame, objects destroyed or deactivated after set delays, mesh vertices that change, and a
 * label's text. Each test starts with a reset Host, an empty GVar and its own temporary data
 * folder, all set up in the constructor, and Dispose undoes the same steps in reverse. The Engine
 * collection keeps these tests from running in parallel with other classes that share the static
 * Host and GVar state.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The small behaviours joined to the scenes (J44): the vulture over the base, the decal a mortar bomb leaves, the
// trees swaying, the particles played once, the FPS text.
[Collection("Engine")]
public class EffectsTests : IDisposable {
	/// <summary>
	/// The "N" format gives 32 hex digits with no dashes. xUnit makes a new instance for each test,
	/// so every test gets a folder of its own.
	/// </summary>
	readonly string folder = Path.Combine(Path.GetTempPath(), "effects-tests-" + Guid.NewGuid().ToString("N"));

	public EffectsTests() {
		Host.Reset();
		Host.SetDataPath(folder);
		GVar.Clean();
		Scenes.RegisterAll();
	}

	public void Dispose() {
		GVar.Clean();
		Host.Reset();
		// An IOException here is swallowed, so a folder that is still held open cannot fail a test
		// that has already passed.
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}

	[Fact]
	public void TheVultureCirclesOverTheBaseAtItsSpeed() {
		Host.LoadScene(StringHelper.GetIphoneBaseSceneName());
		Transform vulture = GameObject.Find("Vulture_01").transform;

		Host.RunSeconds(61f);
		Vector3 before = vulture.position;
		Host.RunFrames(1);

		// One frame's distance must be 4 × FrameTime within 0.01, which is 4 units per second. The
		// vulture also stays at height 0 and within 145 units (96 × 1.5 + 1) of the origin.
		float step = Vector3.Distance(before, vulture.position);
		Assert.InRange(step, 4f * Host.FrameTime - 0.01f, 4f * Host.FrameTime + 0.01f);
		Assert.Equal(0f, vulture.position.y);
		Assert.True(vulture.position.magnitude < 96f * 1.5f + 1f);
	}

	[Fact]
	public void AMortarBombsCraterStaysFiveSecondsThenFadesAway() {
		Host.LoadScene(StringHelper.GetIphoneBaseSceneName());
		GameObject bomb = UnityEngine.Object.Instantiate(UnityEngine.Object.FindObjectOfType<BuildingController>().projectileMortarBomb) as GameObject;
		// where the bomb explodes (MortarBomb.WaitToCauseDamage): its decal is left on the ground and shown
		GameObject decal = bomb.transform.Find("Decal").gameObject;
		// Unparenting keeps the decal alive on its own, because Unity destroys children along with
		// their parent.
		decal.transform.parent = null;
		decal.SetActive(true);

		Host.RunSeconds(4.9f);
		// Unity's overloaded equality makes a destroyed object compare equal to null. These two
		// checks therefore place the decal's removal between 4.9 and 15.9 seconds.
		Assert.True(decal != null);

		Host.RunSeconds(11f);
		Assert.True(decal == null);
	}

	[Fact]
	public void TheTreesOfTheBaseSwayExceptInTheSnow() {
		Host.LoadScene(StringHelper.GetIphoneBaseSceneName());
		// One frame lets the scene start before InitNewGame builds the base. The two frames after
		// it let the tree's mesh settle before its vertices are copied as the resting shape.
		Host.RunFrames(1);
		GVar.Instance.InitNewGame();
		Host.RunFrames(2);
		TreeAnimation tree = UnityEngine.Object.FindObjectOfType<TreeAnimation>();
		Vector3[] still = (Vector3[])tree.GetComponent<MeshFilter>().mesh.vertices.Clone();

		GVar.Instance.playerBase.ChangeTerrain(Base.TerrainType.Snow, false);
		Host.RunSeconds(5f);
		// On snow, every vertex must still equal the snapshot after five seconds.
		Assert.Equal(still, tree.GetComponent<MeshFilter>().mesh.vertices);

		GVar.Instance.playerBase.ChangeTerrain(Base.TerrainType.Grass, false);
		bool swayed = false;
		// The loop allows up to 150 frames and stops at the first frame where vertex 0's x has
		// moved, so a sway that starts late still passes.
		for (int i = 0; i < 150 && !swayed; i++) {
			Host.RunFrames(1);
			swayed = tree.GetComponent<MeshFilter>().mesh.vertices[0].x != still[0].x;
		}
		Assert.True(swayed);
	}

	[Fact]
	public void AParticlePlayedOnceRemovesItselfWhenDone() {
		GameObject particle = UnityEngine.Object.Instantiate(Resources.Load(ParticleManager.claimParticle)) as GameObject;

		Host.RunSeconds(10.5f);
		// The particle must still exist at 10.5 s and be gone by 11.5 s.
		Assert.True(particle != null);

		Host.RunSeconds(1f);
		Assert.True(particle == null);
	}

	[Fact]
	public void AnExplosionPlaysWhereItHappensAndGoesBackToItsPoolForTheNext() {
		Host.LoadScene(StringHelper.GetIphoneBattleSceneName());
		Host.RunFrames(2);
		ParticleSetInactive explosion = ControllerHelper.particleManager.GetMissileExplosionParticle();
		// A pooled explosion stays inactive until it is played.
		Assert.False(explosion.gameObject.activeSelf);

		explosion.PlayNormalParticle(new Vector3(10f, 0f, 20f));
		Assert.Equal(new Vector3(10f, 0f, 20f), explosion.transform.position);
		Assert.True(explosion.GetComponent<ParticleSystem>().isPlaying);
		// It must still be active at 2.9 s. By 3.1 s it must be deactivated, parked at the
		// inactive position, and handed out again as the same instance.
		Host.RunSeconds(2.9f);
		Assert.True(explosion.gameObject.activeSelf);

		Host.RunSeconds(0.2f);
		Assert.False(explosion.gameObject.activeSelf);
		Assert.Equal(ParticleManager.particleInactivePosition, explosion.transform.position);
		Assert.Same(explosion, ControllerHelper.particleManager.GetMissileExplosionParticle());
	}

	[Fact]
	public void TheFpsTextShowsTheFrameRateEachHalfSecond() {
		Host.LoadScene(StringHelper.GetIphoneBattleSceneName());

		Host.RunSeconds(1f);

		// With a fixed frame time, the measured rate is exactly 1 / FrameTime, printed with two
		// decimals. For example, a frame time of 0.02 shows "50.00".
		Assert.Equal((1f / Host.FrameTime).ToString("f2"), GameObject.Find("FPS").GetComponent<GUIText>().text);
	}
}
