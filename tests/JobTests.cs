/*
 * Each test builds a fresh level through Host.Load, plays typed frames through Host.Frame and
 * checks velocities, positions, animation states, active flags or the loaded level. Run returns
 * whichever Player-tagged object is active, so after a world switch it gives the twin. Tests that
 * end in a reload or a return to the menu step empty frames until no coroutine waits.
 */
using UnityEngine;
using Xunit;

// The stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of the scripts, driven through the example's scenes a typed frame at a time.
public class JobTests {

	static GameObject Run(params string[] frames)
	{
		foreach(string line in frames) Host.Frame(line);
		return GameObject.FindWithTag("Player");
	}
	
	static GameObject Level(params string[] frames)
	{
		Host.Load(1);
		return Run(frames);
	}
	
	static void WaitForCoroutines()
	{
		// At most 100 frames, 10 seconds at the host's step, stopping as soon as no coroutine
		// waits.
		for(int i = 0; i < 100 && MonoBehaviour.waiting.Count > 0; i++) Host.Frame("");
	}
	
	static string Animation(GameObject player)
	{
		return ((Animator)player.GetComponent("Animator")).state;
	}
	
	static Vector3 Position(string name)
	{
		return GameObject.Find(name).transform.position;
	}
	
	[Fact]
	public void WalkFacesTheWayItWalksAndStopsWithNoKey()
	{
		GameObject player = Level("D player+ground");
		Assert.Equal(3, player.rigidbody2D.velocity.x);
		Assert.Equal("walk", Animation(player));
		Run("A player+ground");
		Assert.Equal(-3, player.rigidbody2D.velocity.x);
		Assert.True(player.transform.localScale.x < 0);
		Run("player+ground");
		Assert.Equal(0, player.rigidbody2D.velocity.x);
		Assert.Equal("stay", Animation(player));
	}
	
	[Fact]
	public void JumpThenSteerInTheAirKeepingVerticalSpeed()
	{
		GameObject player = Level("Space player+ground");
		Assert.Equal("jump", Animation(player));
		Run("D");
		// The ground touch has ended, so D gives the air speed 2 while the jump's 5 stays, as the
		// host applies no gravity.
		Assert.Equal(new Vector2(2, 5), player.rigidbody2D.velocity);
	}
	
	[Fact]
	public void EachWorldStandsOnlyOnContactsOnItsGroundSide()
	{
		Assert.Equal(0, Level("D player+door").rigidbody2D.velocity.x);
		GameObject twin = Level("Q player+ground", "player+ground", "D player1+ground1");
		Assert.Equal(3, twin.rigidbody2D.velocity.x);
		Assert.True(twin.transform.localScale.x < 0);
		// Send puts the contact at ground1's position, so at y -9 it lies on the twin's other
		// side, and the test expects A to leave its speed at 3.
		GameObject.Find("ground1").transform.position = new Vector3(0, -9, 0);
		Run("A player1+ground1");
		Assert.Equal(3, twin.rigidbody2D.velocity.x);
	}
	
	[Fact]
	public void TouchingSpikeOrPressKillsTakesControlAndReloadsTheLevel()
	{
		foreach(string killer in new[] { "Spike", "Press" })
		{
			GameObject player = Level("player+" + killer, "D player+ground");
			Assert.Equal("death", Animation(player));
			Assert.Equal(0, player.rigidbody2D.velocity.x);
			WaitForCoroutines();
			Assert.Equal(1, Application.loadedLevel);
			Assert.NotSame(player, GameObject.FindWithTag("Player"));
		}
	}
	
	[Fact]
	public void FinishMovesEndTakesControlAndReturnsToTheMenu()
	{
		GameObject player = Level("player+Finish", "D player+ground");
		Assert.Equal(new Vector3(27, 0, -1), Position("END"));
		Assert.Equal(0, player.rigidbody2D.velocity.x);
		WaitForCoroutines();
		Assert.Equal(0, Application.loadedLevel);
	}
	
	[Fact]
	public void ReleasingQSwitchesToTheOppositePlayerShiftedByY()
	{
		GameObject player = Level("Q player+ground");
		// Q is pressed on one frame and released on the next; the twin's expected y -6 is the
		// player's y 1 plus its ChangeWorld y of -7.
		Assert.Equal(new Vector3(0, -6, 0), Run("player+ground").transform.position);
		Assert.False(player.activeSelf);
		Run("Q player1+ground1", "", "player1+ground1");
		Assert.True(player.activeSelf);
	}
	
	[Fact]
	public void FinishTriggerBlocksSwitchingAndFlippingUntilLeft()
	{
		// While the player stays in the trigger zone, Q and E change nothing: the player stays
		// active and the box keeps y 1.
		GameObject player = Level("player+zone", "Q E player+zone player+box", "player+zone player+box");
		Assert.True(player.activeSelf);
		Assert.Equal(1, Position("box").y);
		// The zone touch exits on the first of these frames, after which Q switches again.
		Run("Q player+ground", "player+ground");
		Assert.False(player.activeSelf);
	}
	
	[Fact]
	public void HoldingEFlipsTheBoxToTheOtherWorld()
	{
		Level();
		Rigidbody2D box = GameObject.Find("box").rigidbody2D;
		box.velocity = new Vector2(1, 1);
		Run("E player+box");
		// The box goes from y 1 by -7 to -6, with its gravity turned over and its velocity zeroed,
		// so the frame's movement step leaves it there.
		Assert.Equal(new Vector3(3, -6, 0), box.transform.position);
		Assert.Equal(-1, box.gravityScale);
		Assert.Equal(Vector2.zero, box.velocity);
		Run("Q player+ground", "player+ground", "E player1+box");
		Assert.Equal(1, box.transform.position.y);
		Assert.Equal(1, box.gravityScale);
	}
	
	[Fact]
	public void ShiftTiesTheBoxWithASpringUntilReleased()
	{
		GameObject player = Level("LeftShift player+box");
		Assert.Same(GameObject.Find("box").rigidbody2D, ((SpringJoint2D)player.GetComponent("SpringJoint2D")).connectedBody);
		Run("player+box");
		Assert.Null(player.GetComponent("SpringJoint2D"));
	}
	
	[Fact]
	public void OnlyTheBoxOrThePlayerOnTheButtonOpenTheDoor()
	{
		Level("Spike+button");
		Rigidbody2D door = GameObject.Find("door").rigidbody2D;
		Assert.Equal(0, door.velocity.y);
		Run("box+button");
		// In the one frame after the box presses, the door at velocity 5 moves 0.5 over step 0.1,
		// from 1.5 to 2; the Spike on the button moved nothing.
		Assert.Equal(2, door.transform.position.y);
		Level("player+button");
		Assert.Equal(5, GameObject.Find("door").rigidbody2D.velocity.y);
	}
	
	[Fact]
	public void PressPushesFromRestUntilTouchedThenRisesBackToItsStart()
	{
		Level("", "");
		Rigidbody2D press = GameObject.Find("Press").rigidbody2D;
		// 4 - 0.5 - 0.5 = 3: the velocity stayed -5 over both frames, as from one push of -50 at
		// step 0.1.
		Assert.Equal(3, press.transform.position.y, 3);
		Run("Press+ground");
		float top = 0;
		// Loops while the press rises at 2, at most 20 frames, keeping its last height before it
		// turns.
		for(int i = 0; i < 20 && press.velocity.y == 2; i++)
		{
			top = press.transform.position.y;
			Run("");
		}
		Assert.InRange(top, 4, 4.5f);
		Assert.Equal(-5, press.velocity.y);
	}
	
	[Fact]
	public void CameraFollowsThePlayersXOnlyWithinItsBounds()
	{
		GameObject player = Level("D player+ground", "D player+ground", "player+ground");
		// Two D frames at speed 3 put the player, and the camera, at x 0.6 before the third frame
		// stops it.
		Assert.Equal(new Vector3(player.transform.position.x, 0, 0), Position("camera"));
		foreach(float x in new[] { 25f, -1 })
		{
			player.transform.position = new Vector3(x, 1, 0);
			Run("");
			// Outside the bounds 0 to 20 the camera is expected to keep its x of 0.6.
			Assert.Equal(0.6f, Position("camera").x, 3);
		}
	}
	
	[Fact]
	public void HoldingKGivesUpAndReloadsTheLevel()
	{
		GameObject player = Level("K");
		Assert.Equal("death", Animation(player));
		WaitForCoroutines();
		Assert.NotSame(player, GameObject.FindWithTag("Player"));
	}
	
	[Fact]
	public void MenuStartLoadsLevel1()
	{
		Host.Load(0);
		Assert.NotNull(Run("@start"));
	}
	
	[Fact]
	public void MenuExitQuits()
	{
		Host.Load(0);
		Run("@exit");
		Assert.True(Application.quitting);
	}
	
	[Fact]
	public void SpriteSheetSetsItsOffsetOnTheMaterial()
	{
		Level("");
		Material material = ((Renderer)GameObject.Find("background").GetComponent("Renderer")).material;
		Assert.Equal(new Vector2(0.5f, 0), material.GetTextureOffset("Tex"));
	}
}
