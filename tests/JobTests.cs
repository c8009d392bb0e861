/*
 * Drives the game's scripts through the stub host and checks what they leave behind. A test builds
 * a small scene, holds named input for a number of Host.Step frames of 0.02 seconds each, then
 * asserts positions, parents, textures or flags. Host, Input and the GL lists are static and
 * outlive a test, so the constructor empties them first. A name held over consecutive frames
 * counts as a fresh press only in the first of them, so some tests step one empty frame before
 * pressing again.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each job of the scripts, played through the stand-in's frame step
public class JobTests
{
	public JobTests()
	{
		// xUnit builds a new instance for each test, so this runs before every one. Without it,
		// objects, pending destroys and Host.quit from the previous test would carry over.
		Host.Reset();
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are world coordinates.
	/// </summary>
	static GameObject Make(float x, float y, float z, Transform parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject { tag = tag };
		g.transform.parent = parent;
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// The same input is held every frame, so Input.GetButtonDown is true only in the first of
	/// these frames: from the second on, the name was also held the frame before.
	/// </summary>
	static void Steps(int frames, params string[] input)
	{
		for(int i = 0; i < frames; i++)
			Host.Step(input);
	}

	static GameObject Player()
	{
		GameObject player = Make(0, 0, 0, null, "Player");
		player.transform.localScale = new Vector3(1, 4, 1);
		player.AddComponent<CharacterController>();
		return player;
	}

	[Fact]
	public void LegsWalkTurnJumpAndLand()
	{
		GameObject player = Player();
		PlayerLegs legs = player.AddComponent<PlayerLegs>();
		// With control off, 20 frames of held axes are expected to leave both position and heading
		// at zero.
		legs.SetPlayerControl(false);
		Steps(20, "Vertical=1", "Horizontal=1");
		Assert.Equal(0, player.transform.position.z, 3);
		Assert.Equal(0, player.transform.eulerAngles.y, 3);

		legs.SetPlayerControl(true);
		// 50 frames are one second of game time; the heading is expected to end between 20 and 30
		// degrees.
		Steps(50, "Horizontal=1");
		Assert.InRange(player.transform.eulerAngles.y, 20, 30);
		Vector3 start = player.transform.position;
		Steps(50, "Vertical=1");
		// One second of forward input is expected to cover 1.5 to 2.5 units.
		Assert.InRange(Vector3.Distance(start, player.transform.position), 1.5f, 2.5f);

		// Jump is held for one frame only. CharacterController.Move clamps y to exactly 0 on
		// landing, so the exact comparison with 0 below holds.
		Host.Step("Jump");
		Steps(10);
		Assert.True(player.transform.position.y > 1);
		Steps(40);
		Assert.Equal(0, player.transform.position.y);
	}

	[Fact]
	public void PhysicsLegsTurnAndWalkARigidbody()
	{
		GameObject rover = Make(0, 0, 0);
		rover.AddComponent<Rigidbody>();
		rover.AddComponent<PhysicsLegs>();
		Steps(15, "Horizontal=1");
		// 15 frames, 0.3 seconds, are expected to turn the rover to 90 degrees.
		Assert.Equal(90, rover.transform.eulerAngles.y, 2);
		Steps(50, "Vertical=1");
		// At a heading of 90 degrees, forward is +x, so walking changes x and leaves z at 0.
		Assert.InRange(rover.transform.position.x, 1.5f, 2.5f);
		Assert.Equal(0, rover.transform.position.z, 2);
	}

	[Fact]
	public void ZoomTogglesDesktopAndVrFieldOfView()
	{
		PlayerHead desktop = Make(0, 0, 0).AddComponent<PlayerHead>();
		desktop.cam = desktop.gameObject.AddComponent<Camera>();
		GameObject rig = Make(0, 0, 0);
		// The eye is a child of the rig, so the controller on the rig reaches it through
		// GetComponentsInChildren.
		Camera eye = Make(0, 0, 0, rig.transform).AddComponent<Camera>();
		PlayerHead vr = rig.AddComponent<PlayerHead>();
		vr.vrCameraController = rig.AddComponent<OVRCameraController>();

		Steps(5);
		// Before any zoom, the desktop camera is expected at 60 degrees and the VR eye at 110.
		Assert.Equal(60, desktop.cam.fieldOfView, 1);
		Assert.Equal(110, eye.fieldOfView, 1);
		// Four seconds of held Zoom are expected to settle the two views at 30 and 65.
		Steps(200, "Zoom");
		Assert.Equal(30, desktop.cam.fieldOfView, 1);
		Assert.Equal(65, eye.fieldOfView, 1);
		// An empty frame lets go of Zoom, so holding it again is a new press; the desktop view is
		// expected back at 60.
		Host.Step();
		Steps(200, "Zoom");
		Assert.Equal(60, desktop.cam.fieldOfView, 1);
	}

	static RobotArm Arm(RobotArm.GrabHand hand, float x)
	{
		RobotArm arm = Make(x, 1, 0).AddComponent<RobotArm>();
		arm.hand = hand;
		// The grab point is one unit ahead of the arm and parented to it. Its Rigidbody is the
		// body the crate's hinge is expected to connect to.
		arm.grabPoint = Make(x, 1, 1, arm.transform).transform;
		arm.grabPoint.gameObject.AddComponent<Rigidbody>();
		return arm;
	}

	static GameObject Crate(float x, string tag = "Grabable")
	{
		// At z 1.3 the crate's unit box spans z 0.8 to 1.8, so it contains a grab point at z 1
		// with the same x.
		GameObject crate = Make(x, 1, 1.3f, null, tag);
		crate.AddComponent<Rigidbody>();
		crate.AddComponent<Collider>();
		return crate;
	}

	[Fact]
	public void ArmGrabsTheGrabableInReachAndDropsIt()
	{
		RobotArm left = Arm(RobotArm.GrabHand.Left, 0), right = Arm(RobotArm.GrabHand.Right, 5);
		// The untagged box at x -0.2 spans x -0.7 to 0.3. Like the crate, it contains the left
		// grab point, so only its tag keeps it from being taken. The third crate is within reach
		// of the right arm only.
		GameObject box = Crate(-0.2f, "Untagged"), crate = Crate(0), other = Crate(5);

		// One frame is enough: the crate is expected to take the grab point as parent and get a
		// hinge connected to its rigidbody.
		Host.Step("GrabLeft");
		Assert.Equal(left.grabPoint, crate.transform.parent);
		Assert.Null(box.transform.parent);
		Assert.Null(other.transform.parent);
		Assert.Equal(left.grabPoint.rigidbody, crate.hingeJoint.connectedBody);
		left.grabPoint.position = new Vector3(0, 2, 2);
		// GrabLeft is still held, not pressed again, so the crate is kept and is expected to sit
		// exactly at the grab point's new place.
		Host.Step("GrabLeft");
		Assert.Equal(0, Vector3.Distance(new Vector3(0, 2, 2), crate.transform.position), 3);

		// Two frames with nothing held are expected to release the crate and remove its hinge.
		Steps(2);
		Assert.Null(crate.transform.parent);
		Assert.True(crate.hingeJoint == null);
		Host.Step("GrabRight");
		// The right hand then takes the one crate near x 5.
		Assert.Equal(right.grabPoint, other.transform.parent);
	}

	static void Wall(float x, float y, float z, Vector3 size)
	{
		GameObject wall = Make(x, y, z);
		wall.transform.localScale = size;
		wall.AddComponent<Collider>();
	}

	/// <summary>
	/// The shot is a 0.2-unit trigger, so the host raises OnTriggerEnter once its box first touches
	/// the player's.
	/// </summary>
	static Projectile Shot(float z)
	{
		GameObject shot = Make(0, 0, z);
		shot.transform.localScale = Vector3.one * 0.2f;
		shot.AddComponent<Collider>().isTrigger = true;
		return shot.AddComponent<Projectile>();
	}

	[Fact]
	public void ProjectilesWoundAndTheTenthKills()
	{
		GameObject player = Player();
		player.AddComponent<PlayerHealth>();
		player.AddComponent<PlayerLegs>();
		RobotArm arm = Arm(RobotArm.GrabHand.Left, 5);
		GameObject crate = Crate(5);
		GameObject manager = Make(0, 0, 0);
		manager.AddComponent<PlayerManager>();
		manager.AddComponent<EndGameManager>();
		// Ten shots stand one unit apart, from z -3.1 to -12.1, behind a player whose box reaches
		// z -0.5. The stray starts at z 3, on the other side.
		Projectile[] shots = Enumerable.Range(0, 10).Select(i => Shot(-3.1f - i)).ToArray();
		Projectile stray = Shot(3);

		// After 13 frames the first shot is expected gone and the second still there, with the
		// game running and the crate held.
		Steps(13, "GrabLeft");
		Assert.False(shots[0]);
		Assert.True(shots[1]);
		Assert.False(Host.quit);
		Assert.Equal(arm.grabPoint, crate.transform.parent);

		// By frame 63 the game is expected to have ended and Host.quit to be set. Host.Step still
		// runs frames, so the test can go on to check that the crate was dropped, the arm disabled
		// and walking no longer moves the player.
		Steps(50, "GrabLeft");
		Assert.True(Host.quit);
		Assert.Null(crate.transform.parent);
		Assert.False(arm.enabled);
		Steps(20, "Vertical=1");
		Assert.Equal(0, player.transform.position.z);

		Assert.True(stray);
		Steps(140);
		// The stray still exists at frame 83 (1.66 seconds) and is expected gone by frame 223
		// (4.46 seconds).
		Assert.False(stray);
	}

	static CCTVCam Cam(Transform manager, float x, float z)
	{
		// The CCTV object is a child of the manager, with its Camera on a child at the same spot.
		GameObject cam = Make(x, 3, z, manager);
		Make(x, 3, z, cam.transform).AddComponent<Camera>();
		CCTVCam cctv = cam.AddComponent<CCTVCam>();
		cctv.layerMask.value = ~0;
		return cctv;
	}

	static CCTVScreen Screen(Transform parent)
	{
		GameObject screen = Make(0, 0, 0, parent);
		screen.AddComponent<Renderer>();
		return screen.AddComponent<CCTVScreen>();
	}

	[Fact]
	public void MonitorShowsTheNearestCameraThatSeesThePlayer()
	{
		Player();
		GameObject manager = Make(0, 0, 0);
		// From the player at the origin, near at (0, 3, 6) is about 6.7 away and far at (10, 3, 0)
		// about 10.4.
		CCTVCam near = Cam(manager.transform, 0, 6), far = Cam(manager.transform, 10, 0);
		manager.AddComponent<CCTVManager>();
		GameObject monitor = Make(0, 0, 0);
		CCTVScreen[] screens = { Screen(monitor.transform), Screen(monitor.transform) };
		monitor.AddComponent<CCTVMonitor>();

		// One frame is expected to give each camera its own 300 by 200 texture, turn the far one
		// off and show the near one on both screens.
		Host.Step();
		Assert.Equal(300, near.GetRenderTexture().width);
		Assert.Equal(200, near.GetRenderTexture().height);
		Assert.NotSame(near.GetRenderTexture(), far.GetRenderTexture());
		Assert.True(near.GetComponentInChildren<Camera>().targetTexture == near.GetRenderTexture());
		Assert.False(far.gameObject.activeInHierarchy);
		foreach(CCTVScreen s in screens)
			Assert.Same(near.GetRenderTexture(), s.renderer.material.mainTexture);

		// This wall spans x -5 to 5, y -2 to 8 and z 2.5 to 3.5. It stands between near and the
		// player, but not on far's way, which stays at z 0.
		Wall(0, 3, 3, new Vector3(10, 10, 1));
		Host.Step();
		Assert.False(near.gameObject.activeInHierarchy);
		foreach(CCTVScreen s in screens)
			Assert.Same(far.GetRenderTexture(), s.renderer.material.mainTexture);

		// This wall spans x 4.5 to 5.5 and z -5 to 5, across far's way. With both cameras hidden,
		// near is expected back on and shown on the second screen.
		Wall(5, 3, 0, new Vector3(1, 10, 10));
		Host.Step();
		Assert.True(near.gameObject.activeInHierarchy);
		Assert.Same(near.GetRenderTexture(), screens[1].renderer.material.mainTexture);
	}

	[Fact]
	public void ScreenManagerHandsTexturesInOrder()
	{
		GameObject wall = Make(0, 0, 0);
		CCTVScreen[] screens = { Screen(wall.transform), Screen(wall.transform) };
		RenderTexture[] textures = { new RenderTexture(300, 200, 16), new RenderTexture(300, 200, 16) };
		// No frame is stepped, so the textures are expected on the screens as soon as the call
		// returns, each in the order given.
		wall.AddComponent<CCTVScreenManager>().SetScreenRenderTextures(textures);
		Assert.Same(textures[0], screens[0].renderer.material.mainTexture);
		Assert.Same(textures[1], screens[1].renderer.material.mainTexture);
	}

	[Fact]
	public void KillbotChasesWhileItSeesThePlayer()
	{
		Player();
		GameObject bot = Make(0, 0, 10);
		bot.transform.localScale = new Vector3(1, 2, 1);
		bot.AddComponent<Collider>();
		bot.AddComponent<NavMeshAgent>();
		bot.AddComponent<NavMeshFollow>();
		KillBotAI ai = bot.AddComponent<KillBotAI>();
		ai.eyePos = Make(0, 0.5f, 10, bot.transform).transform;
		ai.layerMask.value = ~0;

		// NavMeshAgent's default 3.5 units a second over one second would take the bot from z 10
		// to 6.5 on a straight path to the player; the test allows 6 to 7.
		Steps(50);
		Assert.True(ai.canSeeTarget);
		Assert.InRange(bot.transform.position.z, 6, 7);
		// This wall spans z 2.5 to 3.5, between the bot and the player.
		Wall(0, 0, 3, new Vector3(10, 10, 1));
		Host.Step();
		Assert.False(ai.canSeeTarget);
	}

	[Fact]
	public void CameraRendersToATextureThatAScreenShows()
	{
		RenderTexture texture = new RenderTexture(300, 200, 16);
		GameObject killbot = Make(0, 0, 0);
		Camera cam = killbot.AddComponent<Camera>();
		killbot.AddComponent<KillbotCam>().SetRenderTexture(texture);
		GameObject screen = Make(0, 0, 0);
		Renderer shown = screen.AddComponent<Renderer>();
		screen.AddComponent<SetRenderTexture>().renderTexture = texture;
		Host.Step();
		Assert.Same(texture, cam.targetTexture);
		Assert.Same(texture, shown.material.mainTexture);
	}

	[Fact]
	public void TurretTurnsOnOneAxisAndMarkerFollows()
	{
		// Seen from the origin, the target lies at a bearing of atan2(10, 10) = 45 degrees and 5
		// units up.
		Transform target = Make(10, 5, 10).transform;
		LookAtAxis turret = Make(0, 0, 0).AddComponent<LookAtAxis>();
		turret.lookAxis = LookAtAxis.LookAxis.Y;
		turret.target = target;
		MimicTransform marker = Make(0, 0, 0).AddComponent<MimicTransform>();
		marker.target = target;
		// On a rail that is moved and turned
		Transform rail = Make(10, 0, 0).transform;
		rail.eulerAngles = new Vector3(0, 90, 0);
		// The rail turret sits at world (10, 0, 0), so the target lies straight along +z from it.
		// A forward with x 0 therefore shows it turned to allow for the rail's 90 degrees.
		LookAtAxis railTurret = Make(10, 0, 0, rail).AddComponent<LookAtAxis>();
		railTurret.lookAxis = LookAtAxis.LookAxis.Y;
		railTurret.target = target;

		Host.Step();
		// After one frame only 1 to 5 degrees are expected, so the turret turns gradually. After
		// 300 more frames it should settle at 45, with its pitch kept at 0.
		Assert.InRange(turret.transform.eulerAngles.y, 1, 5);
		Steps(300);
		Assert.Equal(45, turret.transform.eulerAngles.y, 1);
		Assert.Equal(0, railTurret.transform.TransformDirection(Vector3.forward).x, 2);
		Assert.Equal(0, turret.transform.eulerAngles.x, 1);
		Assert.Equal(0, Vector3.Distance(target.position, marker.transform.position), 3);
	}

	[Fact]
	public void TexturesScrollUp()
	{
		GameObject wall = Make(0, 0, 0), floor = Make(0, 0, 0);
		Material bumps = wall.AddComponent<Renderer>().material, detail = floor.AddComponent<Renderer>().material;
		wall.AddComponent<ScrollTexture>().texture = "_BumpMap";
		floor.AddComponent<ScrollDetailTexture>();
		// Ten frames are 0.2 seconds; both offsets are expected at 0.8 along v, with the detail's
		// u left at 0.
		Steps(10);
		Assert.Equal(0.8f, bumps.GetTextureOffset("_BumpMap").y, 3);
		Assert.Equal(0.8f, detail.GetTextureOffset("_DetailTex").y, 3);
		Assert.Equal(0, detail.GetTextureOffset("_DetailTex").x);
	}

	[Fact]
	public void EscapeQuitsAndF1WritesAScreenshot()
	{
		// The folder is removed first so that Single counts only this run's file. f1 is held for
		// two frames but is a new press only in the first, so one file is expected. "escape" is
		// the name Input.GetKey(KeyCode.Escape) looks for.
		if(Directory.Exists("screens"))
			Directory.Delete("screens", true);
		GameObject game = Make(0, 0, 0);
		game.AddComponent<ExitGame>();
		game.AddComponent<Screenshot>();
		Steps(2, "f1");
		Assert.Single(Directory.GetFiles("screens", "Screenshot_*.png"));
		Assert.False(Host.quit);
		Host.Step("escape");
		Assert.True(Host.quit);
	}

	[Fact]
	public void MessengerHelperOutlivesLevelsAndCleansUpWhenDisabled()
	{
		// A listener is put in first so the helper has something to clean up.
		OVRMessenger.eventTable["PlayerKilled"] = (System.Action)(() => { });
		GameObject helper = Make(0, 0, 0), level = Make(0, 0, 0);
		helper.AddComponent<MessengerHelper>();
		// LoadLevel removes root objects at once, except those given to DontDestroyOnLoad. No
		// frame has run yet, so only the helper's Awake can have kept it.
		Host.LoadLevel();
		Assert.True(helper);
		Assert.False(level);
		Assert.NotEmpty(OVRMessenger.eventTable);
		// SetActive(false) on an active object calls OnDisable, where the table is expected to be
		// emptied.
		helper.SetActive(false);
		Assert.Empty(OVRMessenger.eventTable);
	}

	[Fact]
	public void OvrUtilsSetTransformsAndBlitOneQuadAPass()
	{
		GameObject g = Make(1, 2, 3);
		g.transform.localScale = Vector3.one * 2;
		// This is expected to zero the local position and set the scale back to one.
		OVRUtils.SetLocalTransformIdentity(ref g);
		Assert.Equal(Vector3.zero, g.transform.localPosition);
		Assert.Equal(Vector3.one, g.transform.localScale);
		Transform from = Make(4, 5, 6).transform;
		OVRUtils.SetLocalTransform(ref g, ref from);
		Assert.Equal(new Vector3(4, 5, 6), g.transform.localPosition);

		RenderTexture source = new RenderTexture(300, 200, 16), dest = new RenderTexture(300, 200, 16);
		// Two passes draw two quads of four vertices each, 8 in all; the third vertex of the first
		// quad is expected at (1, 1, 0.1).
		new OVRUtils().Blit(source, dest, new Material { passCount = 2 }, true);
		Assert.Same(dest, RenderTexture.active);
		Assert.Equal(8, GL.vertices.Count);
		Assert.Equal(new Vector3(1, 1, 0.1f), GL.vertices[2]);
		// DrawQuad(false) adds four more texture coordinates at 8 to 11. Each of the first four,
		// drawn by Blit with true, is expected to be the same point with v turned to 1 - v.
		new OVRUtils().DrawQuad(false);
		for(int i = 0; i < 4; i++)
			Assert.Equal(new Vector2(GL.texCoords[8 + i].x, 1 - GL.texCoords[8 + i].y), GL.texCoords[i]);
	}
}
