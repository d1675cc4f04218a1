/*
 * Checks the effect, mountain and road scripts inside the game scene that Scenes.Game builds. Each
 * test starts from a cleared engine and advances it with Engine.Step or with Program's Wait and
 * Frame. The asserted positions and states are the scripts' expected results after that much time.
 */
using UnityEngine;
using Xunit;
using static System.Math;
using static Program;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The effect and background scripts, in the example's game scene run through the engine's frames.
public class EffectTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so every test gets a fresh scene. Engine.Clear
	/// also resets the clock and the trigger pairs.
	/// </summary>
	public EffectTests()
	{
		Engine.Clear();
		Scenes.Game();
	}

	static T Get<T>(string name) => Find(name).GetComponent<T>();
	static ParticleSystem Sparks => Get<ParticleSystem>("Sparks");

	[Fact]
	public void AutoStopLoopedEffectStopsAfterEachEnable()
	{
		CFX3_Demo_Translate mover = Get<CFX3_Demo_Translate>("Sparks");
		// With only-deactivate set, the sparks object survives its stop, so the loop can enable it
		// again for a second run.
		Get<CFX_AutoDestructShuriken>("Sparks").OnlyDeactivate = true;
		for (int run = 0; run < 2; run++)
		{
			Wait(2.4f);
			// The test expects the mover enabled during the first run only; after the first stop
			// it stays off.
			Assert.True(Sparks.IsAlive(true) && mover.enabled == (run == 0));
			Wait(0.2f);
			Assert.False(Sparks.IsAlive(true) || mover.enabled);
			Wait(0.5f);
			Sparks.Play(true);
			// Playing and then reactivating sends OnEnable again, which restarts the auto-stop
			// timing.
			Find("Sparks").SetActive(true);
		}
	}

	[Fact]
	public void DemoTranslateRollsOnlyOnTheMaskedAxisAndMovesAlongItsOwn()
	{
		Get<CFX3_Demo_Translate>("Sparks").axis = Vector3.right;
		Wait(1);
		Vector3 moved = Find("Sparks").transform.localPosition;
		// After 1 s the sparks are expected to stay at z 0 and to lie 30 from the start in the x-y
		// plane.
		Assert.Equal((0, 30), (Round(moved.z, 3), Round(Sqrt(moved.x * moved.x + moved.y * moved.y), 2)));
	}

	[Fact]
	public void AutoDestructShurikenOnlyDeactivatesOrDestroysOnceStopped()
	{
		foreach (bool onlyDeactivate in new[] { true, false })
		{
			Get<CFX_AutoDestructShuriken>("Sparks").OnlyDeactivate = onlyDeactivate;
			Sparks.Play(true);
			Find("Sparks").SetActive(true);
			Wait(2.4f);
			Assert.True(Find("Sparks").activeSelf);
			Wait(0.5f);
			// Only-deactivate leaves an inactive object, giving false. Otherwise the object is
			// destroyed and the lookup gives null.
			Assert.Equal(onlyDeactivate ? false : null, Find("Sparks")?.activeSelf);
		}
	}

	[Fact]
	public void AutodestructWhenNoChildrenGoesAfterItsLastChild()
	{
		GameObject.Destroy(Find("Sparks"));
		// Destroy only takes effect at the end of a step. The parent sees it has no child on the
		// next step and its own destroy lands at the end of that step.
		Engine.Step(Frame);
		Assert.NotNull(Find("Effect"));
		Engine.Step(Frame);
		Assert.Null(Find("Effect"));
	}

	[Fact]
	public void RotateCameraOrbitsTheCentreUntilTheSwitchStopsIt()
	{
		Wait(3);
		// This switch is static, so it is turned back on before the test ends; otherwise later
		// tests would start with it off.
		CFX_Demo_RotateCamera.rotating = false;
		Wait(1);
		CFX_Demo_RotateCamera.rotating = true;
		Vector3 camera = Find("EffectCamera").transform.position;
		// The camera starts at offset (0, 0, -10) from the effect at (0, 2, 0). The expected (-10,
		// 2, 0) is a quarter turn at the same distance of 10.
		Assert.Equal((-10, 2, 0), (Round(camera.x, 2), Round(camera.y, 2), Round(camera.z, 2)));
	}

	[Fact]
	public void ShurikenThreadFixHoldsEmissionBackForAFrame()
	{
		Sparks.Stop(true);
		Engine.Step(Frame);
		Assert.False(Sparks.enableEmission || Sparks.isPlaying);
		Engine.Step(Frame);
		Assert.True(Sparks.enableEmission && Sparks.isPlaying);
	}

	[Fact]
	public void MountainWrapsWithinItsTile()
	{
		MountainScript mountain = Get<MountainScript>("Mountain");
		mountain.scrollSpeed = 2;
		mountain.tileSizeX = 10;
		Wait(6);
		// At speed 2 for 6 s the mountain scrolls 12. Wrapped in a 10 tile that is 2, moved left
		// to -2.
		Assert.Equal(-2, mountain.transform.position.x, 1);
	}

	[Fact]
	public void RoadsMoveLeftAndJumpBackPastTheEdge()
	{
		string[] roads = { "Road", "Road2" };
		foreach (string road in roads) Find(road).transform.position = new Vector3(-7, 0, 1);
		Wait(0.6f);
		// Both roads, set past the left edge at x -7, are expected back at x 7.7, y -2.4 and z 0.
		Assert.All(roads, road => Assert.Equal((7.7, -2.4, 0), (Round(Find(road).transform.position.x, 1), Round(Find(road).transform.position.y, 1), Find(road).transform.position.z)));
	}
}
