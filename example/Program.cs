// Plays the host's part: builds one scene of the game's scripts and steps it a frame for each line of input
using System.Globalization;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Coordinates are world ones: the stub's parent setter keeps the world position, and the
	/// position is set after it. A destroyed parent tests false, so the object is then made at the
	/// root.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, GameObject parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.parent = parent ? parent.transform : null;
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// Awake runs inside AddComponent, before the caller fills any field. Start waits for the first
	/// Host.Step, so fields set right after this call are in place by then.
	/// </summary>
	static T Part<T>(string name, float x, float y, float z, GameObject parent = null) where T : Component, new()
	{
		return Make(name, x, y, z, parent).AddComponent<T>();
	}

	static void Main()
	{
		// The player: legs, health, a head with a desktop camera and a VR rig, two arms
		GameObject player = Make("player", 0, 0, 0, null, "Player");
		// The collider box is centred on the object, so this player spans y -2 to 2, and x and z
		// -0.5 to 0.5.
		player.transform.localScale = new Vector3(1, 4, 1);
		player.AddComponent<CharacterController>();
		player.AddComponent<PlayerLegs>();
		player.AddComponent<PlayerHealth>();
		// Both sit at world height 1.5: the head is 1.5 above the player, and the rig is at zero
		// offset from the head.
		GameObject head = Make("head", 0, 1.5f, 0, player), rig = Make("rig", 0, 1.5f, 0, head);
		Part<Camera>("eye", 0, 1.5f, 0, rig);
		PlayerHead playerHead = head.AddComponent<PlayerHead>();
		// This camera is on the head, outside the rig. The controller's SetVerticalFOV walks the
		// rig and its children, so it reaches the eye camera and not this one.
		playerHead.cam = head.AddComponent<Camera>();
		playerHead.vrCameraController = rig.AddComponent<OVRCameraController>();
		foreach(RobotArm.GrabHand hand in new[] { RobotArm.GrabHand.Left, RobotArm.GrabHand.Right })
		{
			float x = hand == RobotArm.GrabHand.Left ? -1 : 1;
			RobotArm arm = Part<RobotArm>(hand + " arm", x, 1, 0, player);
			arm.hand = hand;
			arm.grabPoint = Part<Rigidbody>(hand + " grab point", x, 1, 0.5f, arm.gameObject).transform;
		}
		// The crate sits 0.3 in front of the left grab point at (-1, 1, 0.5). Its half-unit box
		// spans z 0.55 to 1.05, ending 0.05 short of that point.
		GameObject crate = Make("crate", -1, 1, 0.8f, null, "Grabable");
		crate.transform.localScale = Vector3.one * 0.5f;
		crate.AddComponent<Rigidbody>();
		crate.AddComponent<Collider>();

		GameObject game = Make("game", 0, 0, 0);
		game.AddComponent<PlayerManager>();
		game.AddComponent<EndGameManager>();
		game.AddComponent<ExitGame>();
		game.AddComponent<Screenshot>();
		game.AddComponent<MessengerHelper>();

		// CCTV: a wall hides the player from camera 1
		GameObject cctv = Make("cctv", 0, 0, 0);
		CCTVCam[] cams = new CCTVCam[2];
		for(int i = 0; i < 2; i++)
		{
			// Camera 0 stands at x 10 and camera 1 at x -10, both 3 up.
			GameObject cam = Make("cctv cam " + i, 10 - 20 * i, 3, 0, cctv);
			Part<Camera>("lens", 10 - 20 * i, 3, 0, cam);
			cams[i] = cam.AddComponent<CCTVCam>();
			// All bits are set, so Linecast tests colliders on every layer.
			cams[i].layerMask.value = ~0;
		}
		cctv.AddComponent<CCTVManager>();
		// This box spans x -5.5 to -4.5, y -2 to 8 and z -5 to 5.
		Part<Collider>("wall", -5, 3, 0).transform.localScale = new Vector3(1, 10, 10);
		GameObject monitor = Make("monitor", 0, 0, 0);
		for(int i = 0; i < 2; i++)
			Part<Renderer>("screen " + i, 0, 0, 0, monitor).gameObject.AddComponent<CCTVScreen>();
		monitor.AddComponent<CCTVMonitor>();

		// The killbot, its camera and the screen that shows it
		GameObject killbot = Make("killbot", 0, 0, -10);
		killbot.transform.localScale = new Vector3(1, 2, 1);
		killbot.AddComponent<Collider>();
		killbot.AddComponent<NavMeshAgent>();
		killbot.AddComponent<NavMeshFollow>();
		KillBotAI ai = killbot.AddComponent<KillBotAI>();
		ai.eyePos = Make("eye", 0, 0.5f, -10, killbot).transform;
		ai.layerMask.value = ~0;
		killbot.AddComponent<Camera>();
		RenderTexture view = new RenderTexture(300, 200, 16);
		killbot.AddComponent<KillbotCam>().SetRenderTexture(view);
		Part<Renderer>("killbot screen", 0, 0, 0).gameObject.AddComponent<SetRenderTexture>().renderTexture = view;

		LookAtAxis turret = Part<LookAtAxis>("turret", 5, 0, 5);
		turret.lookAxis = LookAtAxis.LookAxis.Y;
		turret.target = player.transform;
		Projectile shot = Part<Projectile>("projectile", 0, 0, 10);
		// A half turn about y maps forward (0, 0, 1) to (0, 0, -1), so the shot at z 10 points
		// toward the origin.
		shot.transform.eulerAngles = new Vector3(0, 180, 0);
		shot.transform.localScale = Vector3.one * 0.2f;
		// The host raises OnTriggerEnter only for pairs in which at least one collider is a
		// trigger.
		shot.gameObject.AddComponent<Collider>().isTrigger = true;
		Part<MimicTransform>("marker", 0, 0, 0).target = player.transform;
		Part<Rigidbody>("rover", 5, 0, -5).gameObject.AddComponent<PhysicsLegs>();
		Part<Renderer>("belt", 0, 0, 0).gameObject.AddComponent<ScrollTexture>();
		Part<Renderer>("floor", 0, 0, 0).gameObject.AddComponent<ScrollDetailTexture>();

		string line;
		// Each input line is one frame. The loop ends at the end of input or once Application.Quit
		// has set Host.quit. An empty line splits to one empty name, which Input.Hold drops, so
		// nothing is held that frame.
		for(int frame = 1; !Host.quit && (line = System.Console.ReadLine()) != null; frame++)
		{
			Host.Step(line.Split(' '));
			Transform holder = crate.transform.parent;
			// Invariant culture keeps the decimal point fixed. FindIndex gives -1 while no CCTV
			// camera object is active, and the shot tests false once destroyed.
			System.Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
				"{0} player {1} heading {2:F1} fov {3:F1} cctv {4} killbot {5} crate {6} projectile {7}",
				frame, player.transform.position, player.transform.eulerAngles.y, playerHead.cam.fieldOfView,
				System.Array.FindIndex(cams, c => c.gameObject.activeInHierarchy), killbot.transform.position,
				holder ? holder.gameObject.name : "free", shot ? "flying" : "gone"));
		}
	}
}
