// The host's part, as the engine plays it: builds the menu and level1 in code, runs the frames typed on standard input
// (keys held, touches such as player+ground, clicks such as @start) and prints what happened.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Main loads the menu, turns each line read from standard input into one frame, then steps empty
/// frames while coroutines still wait, and prints every frame's report. Load clears the shared
/// static state and builds either the two-button menu or level1, whose two players point at each
/// other with only the first active. Frame keeps a fixed order: keys, Start for newly active
/// objects, touch and click messages, Update, body movement, coroutines, a requested load, then the
/// report. A level asked for during a frame therefore replaces the scene only after that frame's
/// scripts have all run.
/// </summary>
public static class Host {

	/// <summary>
	/// Seconds per frame, used for both movement and coroutine waits: a body at velocity 3 moves
	/// 0.3 units a frame, and a 1-second wait takes 10 frames.
	/// </summary>
	public const float step = 0.1f;
	
	/// <summary>
	/// Not reset by Load, so report numbers run on across level changes.
	/// </summary>
	static int frame;
	
	static List<string> touching = new List<string>();
	
	/// <summary>
	/// Objects already sent Start; cleared on each Load so each new object gets it once, the
	/// inactive twin only on the first frame it is active.
	/// </summary>
	static List<GameObject> started = new List<GameObject>();
	
	static void Main()
	{
		Load(0);
		string line;
		while(!Application.quitting && (line = Console.ReadLine()) != null) Console.WriteLine(Frame(line));
		while(!Application.quitting && MonoBehaviour.waiting.Count > 0) Console.WriteLine(Frame(""));
		Console.WriteLine(Application.quitting ? "quit" : "ends on " + Application.levels[Application.loadedLevel]);
	}
	
	// Replaces the objects of the old level, whose coroutines end, with those of the level asked for.
	public static void Load(int level)
	{
		Application.levels = new[] { "menu", "level1" };
		Application.loadedLevel = level;
		// Cleared so the load that Frame just triggered is not repeated after the next frame.
		Application.requested = -1;
		GameObject.scene.Clear();
		MonoBehaviour.waiting.Clear();
		touching.Clear();
		started.Clear();
		if(level == 0)
		{
			Make("start", 0, 1).AddComponent<MenuStart>();
			Make("exit", 0, -1).AddComponent<MenuExit>();
			return;
		}
		ChangeWorld player = Player("player", 0), twin = Player("player1", 1);
		player.oppositeObject = twin.gameObject;
		twin.oppositeObject = player.gameObject;
		twin.gameObject.SetActive(false);
		Make("ground", 0, 0);
		Make("ground1", 0, -5);
		Make("box", 3, 1).AddComponent<Rigidbody2D>();
		GameObject door = Make("door", 8, 1.5f);
		door.AddComponent<Rigidbody2D>();
		door.AddComponent<Door>();
		Make("button", 6, 0.5f).AddComponent<Button>().onPress = new Signal { target = door, method = "Open" };
		GameObject crusher = Make("Press", 12, 4);
		crusher.AddComponent<Rigidbody2D>();
		Press press = crusher.AddComponent<Press>();
		press.force = new Vector2(0, -50);
		press.y = 2;
		Make("Spike", 15, 0.5f);
		Make("Finish", 20, 1);
		GameObject zone = Make("zone", 19, 1);
		zone.tag = "Finish";
		zone.AddComponent<Collider2D>().isTrigger = true;
		Make("END", 27, 10).AddComponent<EndFinish>();
		MoveCamera view = Make("camera", 0, 0).AddComponent<MoveCamera>();
		view.minX = 0;
		view.maxX = 20;
		GameObject background = Make("background", 0, 0);
		background.AddComponent<Renderer>();
		background.AddComponent<SpriteSheetNG>().ofset = new Vector2(0.5f, 0);
	}
	
	static GameObject Make(string name, float x, float y)
	{
		GameObject made = new GameObject(name);
		made.transform.position = new Vector3(x, y, 0);
		return made;
	}
	
	// World 0 stands on its ground below; world 1 is mirrored 7 units under it, upside down.
	static ChangeWorld Player(string name, int world)
	{
		GameObject player = Make(name, 0, world == 0 ? 1 : -6);
		player.tag = "Player";
		player.transform.localScale = new Vector3(1, 1 - 2 * world, 1);
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<Animator>();
		go control = player.AddComponent<go>();
		control.world = world;
		control.velocity = new Vector2(3, 0);
		control.onAirVelocity = new Vector2(2, 0);
		control.jump = new Vector2(0, 5);
		ChangeWorld change = player.AddComponent<ChangeWorld>();
		change.world = world;
		// This gives -7 for world 0 and 7 for world 1; the tests expect a switch from the player
		// at y 1 to show the twin at y -6.
		change.y = 14 * world - 7;
		change.ybox = 7;
		player.AddComponent<Porter>();
		player.AddComponent<Death>();
		return change;
	}
	
	static List<GameObject> Active()
	{
		return GameObject.scene.Where(o => o.activeSelf).ToList();
	}
	
	static Collider2D Collider(GameObject o)
	{
		// An object without a Collider2D gets a fresh non-trigger one that is not added to it, so
		// any two objects can touch.
		return (Collider2D)o.GetComponent("Collider2D") ?? new Collider2D { gameObject = o };
	}
	
	static void Send(GameObject to, GameObject other, bool trigger, string phase)
	{
		if(trigger) to.SendMessage("OnTrigger" + phase, Collider(other));
		else to.SendMessage("OnCollision" + phase, new Collision2D { gameObject = other, contacts = new[] { new ContactPoint2D { point = other.transform.position } } });
	}
	
	public static string Frame(string line)
	{
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Every other word is a key name, parsed case-insensitively; one that is not a KeyCode
		// makes Enum.Parse throw. An empty line holds no key, so keys held last frame count as
		// released.
		Input.SetKeys(words.Where(w => !w.Contains("+") && w[0] != '@').Select(w => (KeyCode)Enum.Parse(typeof(KeyCode), w, true)));
		foreach(GameObject o in Active().Except(started).ToList())
		{
			started.Add(o);
			o.SendMessage("Start");
		}
		
		// A touch enters on its first frame, stays every frame and exits on the frame it is no longer typed.
		List<string> touches = words.Where(w => w.Contains("+")).ToList();
		foreach(string touch in touches.Union(touching).ToList())
		{
			string[] names = touch.Split('+');
			GameObject a = GameObject.Find(names[0]), b = GameObject.Find(names[1]);
			// A skipped touch is still kept in touching, so if both objects are found on a later
			// frame it goes on with Stay2D and never gets Enter2D.
			if(a == null || b == null) continue;
			bool trigger = Collider(a).isTrigger || Collider(b).isTrigger;
			// Example: player+ground typed on frames 1 and 2 only sends Enter2D and Stay2D on
			// frame 1, Stay2D on frame 2 and Exit2D on frame 3.
			foreach(string phase in !touching.Contains(touch) ? new[] { "Enter2D", "Stay2D" } : touches.Contains(touch) ? new[] { "Stay2D" } : new[] { "Exit2D" })
			{
				Send(a, b, trigger, phase);
				Send(b, a, trigger, phase);
			}
		}
		touching = touches;
		
		foreach(string word in words.Where(w => w[0] == '@'))
		{
			GameObject clicked = GameObject.Find(word.Substring(1));
			if(clicked != null) clicked.SendMessage("OnMouseDown");
		}
		foreach(GameObject o in Active()) o.SendMessage("Update");
		
		// Bodies move with the fixed step: no gravity, no collision resolution.
		foreach(GameObject o in Active().Where(o => o.rigidbody2D != null))
		{
			Rigidbody2D body = o.rigidbody2D;
			// Force adds to velocity over one step, then velocity moves the body: a push of -50
			// from rest gives velocity -5 and a drop of 0.5.
			body.velocity = new Vector2(body.velocity.x + body.force.x * step, body.velocity.y + body.force.y * step);
			body.force = Vector2.zero;
			o.transform.Translate(new Vector3(body.velocity.x * step, body.velocity.y * step, 0));
		}
		MonoBehaviour.RunCoroutines(step);
		if(Application.requested >= 0) Load(Application.requested);
		
		string text = "frame " + ++frame + " " + Application.levels[Application.loadedLevel] + ":";
		foreach(GameObject o in Active().Where(o => o.rigidbody2D != null))
		{
			text += string.Format(" {0} ({1:0.##}, {2:0.##})", o.name, o.transform.position.x, o.transform.position.y);
		}
		GameObject shown = GameObject.FindWithTag("Player"), view = GameObject.Find("camera");
		if(shown != null) text += " anim " + ((Animator)shown.GetComponent("Animator")).state;
		if(view != null) text += " camera " + view.transform.position.x.ToString("0.##");
		return text;
	}
}
