// The engine's host part: builds the game's levels the way their scenes hold them, then plays typed
// commands, one a line, each followed by one frame of 0.02 s. Clips and art are blank named placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Seconds per frame; the main loop steps one frame after each command, and wait turns its
	/// seconds into a count of these.
	/// </summary>
	const float Frame = 0.02f;
	/// <summary>
	/// Every type in the engine's assembly, so that types such as Screen or messageInfo can be
	/// named in set and show for their static members.
	/// </summary>
	static readonly Type[] Types = typeof(Engine).Assembly.GetTypes();

	static void Main(string[] args)
	{
		// The invariant culture keeps float.Parse and the printed numbers on a dot decimal point
		// whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.levels["menu"] = Menu;
		Engine.levels["intro"] = Intro;
		Engine.levels["game"] = Game;
		// The first argument picks the starting level, menu when none is given; an unknown name
		// throws here, outside the command loop's catch.
		Engine.Load(args.Length > 0 ? args[0] : "menu");
		// The loop ends on Application.Quit or at the end of input; the step in the loop header
		// runs after every command, even one that failed, so each line costs one frame on top of
		// what it does.
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null; Engine.Step(Frame))
		{
			// Reflection wraps a script's exception, so the inner message is printed when there is
			// one; any failure becomes an error line and play goes on.
			try { Play(line.Trim()); }
			catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
		}
	}

	static void Play(string line)
	{
		string command = line.Split(' ')[0], rest = line.Substring(command.Length).Trim();
		// The longest object or type name that rest equals or starts with, followed by a space, so
		// names with spaces such as First Person Controller work; with no match it is empty and
		// all of rest becomes words.
		string name = Names().Where(n => rest == n || rest.StartsWith(n + " ")).OrderBy(n => n.Length).LastOrDefault() ?? "";
		string[] words = rest.Substring(name.Length).Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Searches every object, hidden ones included, unlike GameObject.Find, so a hidden object
		// can still be shown or set active.
		var target = Engine.objects.Find(o => o.name == name);
		var type = Types.FirstOrDefault(t => t.Name == name);
		switch (command)
		{
			case "wait":
				// Rounds to whole frames, added to the loop's own frame: wait 0.3 runs 15 steps
				// here plus one after, 0.32 s in all.
				for (int i = (int)Math.Round(float.Parse(rest) / Frame); i > 0; i--) Engine.Step(Frame);
				break;
			case "look":
				var eye = Camera.main.transform;
				var d = target.transform.position - eye.position;
				// Pitch is minus the elevation, since a positive x pitches down, and yaw is
				// measured from +z toward +x; from the player at (0, 1, 0) to Door at (2, 1, 0), d
				// is (2, 0, 0), giving (0, 90, 0).
				eye.eulerAngles = new Vector3((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
				break;
			case "press":
				// The button counts as pressed only for this command's frame, since Step clears
				// Input.down at its end.
				Input.down.Add(rest);
				break;
			case "hold":
				int space = rest.LastIndexOf(' ');
				// A trailing number is the axis value: hold Mouse X 2 stores 2 under "Mouse X",
				// while hold Crouch, or hold Mouse X whose last word is not a number, stores 1.
				if (space > 0 && float.TryParse(rest.Substring(space), out float held)) Input.held[rest.Substring(0, space)] = held;
				else Input.held[rest] = 1;
				break;
			case "release":
				Input.held.Remove(rest);
				break;
			case "move":
				// Moves whatever object holds the main camera, the player in the game level;
				// without a CharacterController there the command ends in an error line.
				Camera.main.GetComponent<CharacterController>().Move(new Vector3(float.Parse(words[0]), float.Parse(words[1]), float.Parse(words[2])));
				break;
			case "send":
				// A second word is sent as a float, which Engine.Call converts to the receiver's
				// parameter type.
				if (words.Length > 1) target.SendMessage(words[0], float.Parse(words[1]));
				else target.SendMessage(words[0]);
				break;
			case "set":
				// The value is every word after the member name, so a text value may contain
				// spaces.
				string value = string.Join(" ", words.Skip(1));
				// When no object has that name, the member is a static one on the named type.
				if (target == null) Assign(type, null, words[0], value);
				else new object[] { target }.Concat(target.GetComponents<Component>()).First(o => Assign(o.GetType(), o, words[0], value));
				break;
			case "show":
				// For a type only its public static fields are listed, not its properties.
				if (target == null) Show(type.Name, type.GetFields(BindingFlags.Public | BindingFlags.Static), null);
				else
				{
					Console.WriteLine(name + " active=" + target.active);
					foreach (var c in target.GetComponents<Component>()) Show("  " + c.GetType().Name, c.GetType().GetFields(), c);
				}
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	static IEnumerable<string> Names() => Engine.objects.Select(o => o.name).Concat(Types.Select(t => t.Name));

	// As the inspector sets a field, or a property, from text.
	static bool Assign(Type type, object target, string member, string value)
	{
		// Static members when there is no target, instance members otherwise; Convert.ChangeType
		// parses the text into the member's type, so "true" gives a bool and "3" an int, while a
		// type without IConvertible, such as Vector3, throws.
		var flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
		if (type.GetField(member, flags) is FieldInfo f) f.SetValue(target, Convert.ChangeType(value, f.FieldType));
		else if (type.GetProperty(member, flags) is PropertyInfo p) p.SetValue(target, Convert.ChangeType(value, p.PropertyType));
		else return false;
		// True once a member was found and set; the false above lets set move on to the next
		// component.
		return true;
	}

	static void Show(string owner, FieldInfo[] fields, object target)
	{
		foreach (var f in fields) Console.WriteLine(owner + "." + f.Name + " = " + Text(f.GetValue(target)));
	}

	/// <summary>
	/// Floats keep up to three decimals with trailing zeros dropped, so 1.6 prints as 1.6; engine
	/// objects print their names and arrays their items, comma separated.
	/// </summary>
	static string Text(object value) => value switch
	{
		null => "null",
		float f => f.ToString("0.###"),
		UnityEngine.Object o => o.name,
		Array a => string.Join(", ", a.Cast<object>().Select(Text)),
		_ => value.ToString(),
	};

	// Level building: an object at a place, hidden at first where asked.
	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		// The constructor adds the object to Engine.objects; builders run inside Engine.Load,
		// which silences printing, so hiding an object here prints nothing.
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		o.active = active;
		return o;
	}

	static GameObject Box(GameObject o, float x, float y, float z)
	{
		// Size is the full width on each axis, centred on the object's position.
		o.AddComponent<Collider>().size = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// A fresh clip on each call; only its name matters, since playing it just prints that name.
	/// </summary>
	static AudioClip Clip(string name) => new AudioClip { name = name };

	static GameObject Sound(GameObject o, string clip)
	{
		o.AddComponent<AudioSource>().clip = Clip(clip);
		return o;
	}

	static void Menu()
	{
		var camera = Obj("Main Camera", 0, 1, -2);
		camera.AddComponent<Camera>();
		camera.AddComponent<unlockCursor>();
		// Turned off: only its Awake runs, so time runs again when the menu is entered from a pause.
		camera.AddComponent<pauseMenuScript>().enabled = false;
		foreach (string label in new[] { "Play", "Quit" })
		{
			// Play sits at x = -1 and Quit at x = 1.
			var button = Box(Obj(label, label == "Play" ? -1 : 1, 1, 0), 1, 0.5f, 0.1f);
			button.AddComponent<AudioSource>();
			var menu = button.AddComponent<menuButton>();
			menu.levelToLoad = label == "Play" ? "intro" : "";
			menu.QuitButton = label == "Quit";
			menu.soundhover = Clip("hover");
			menu.beep = Clip("beep");
		}
	}

	static void Intro()
	{
		var camera = Obj("Main Camera", 0, 1, 0);
		camera.AddComponent<Camera>();
		camera.AddComponent<Fisheye>();
		camera.AddComponent<fisheyeScriptPulsation>();
		camera.AddComponent<ExitAtTheEndOfIntro>().levelName = "game";
	}

	static void Game()
	{
		// The player carries both the Camera and the CharacterController and is the first object
		// made, so Camera.main, look and move all act on it.
		var player = Obj("First Person Controller", 0, 1, 0);
		player.AddComponent<CharacterController>();
		player.AddComponent<Camera>();
		player.AddComponent<AudioSource>();
		player.AddComponent<CrouchHeight>();
		player.AddComponent<pushScript>();
		player.AddComponent<raycastScript>();
		var dig = player.AddComponent<undiggingTheDog>();
		player.AddComponent<fpsMouseLook>();
		var pause = player.AddComponent<pauseMenuScript>();
		var overlay = player.AddComponent<overlayHandler>();
		// Both image effects start disabled, so Step gives them no Start or Update until a script
		// turns them on.
		player.AddComponent<ScreenOverlay>().enabled = false;
		player.AddComponent<Fisheye>().enabled = false;

		var cutscene = Obj("Cutscene").AddComponent<startingCutscene>();
		cutscene.Flashlight = player;
		cutscene.roomLight = Obj("RoomLight", 0, 3, 0);
		cutscene.roomLight2 = Obj("RoomLight2", 0, 3, 2);
		// BreakSound starts hidden; showing it later plays its break clip, as SetActive plays an
		// AudioSource's clip on activation.
		cutscene.breakSound = Sound(Obj("BreakSound", 0, 3, 0, false), "break");

		var keypad = Obj("Keypad", 0, 1, 2.2f).AddComponent<keypadLockScript>();
		keypad.gameObject.AddComponent<AudioSource>();
		keypad.password = "1234";
		keypad.passwordDigits = 4;
		keypad.screen = Obj("KeypadScreen", 0, 1.6f, 2);
		keypad.screen.AddComponent<TextMesh>();
		keypad.screen.AddComponent<Renderer>();
		keypad.keypadButtons = new GameObject[9];
		// Keys 1 to 9 form a 3 by 3 grid: x is (i % 3 - 1) * 0.3 and the integer row i / 3 lowers
		// y by 0.3, so Key1 is at (-0.3, 1.3, 2) and Key5 at (0, 1, 2).
		for (int i = 0; i < 9; i++) keypad.keypadButtons[i] = Box(Obj("Key" + (i + 1), (i % 3 - 1) * 0.3f, 1.3f - i / 3 * 0.3f, 2), 0.2f, 0.2f, 0.1f);
		// KeypadDoor gets no collider, unlike Door below.
		keypad.doorToOpen = Door(Obj("KeypadDoor", 1, 1, 2.5f));
		keypad.buttonPress = Clip("press");
		keypad.correctSound = Clip("correct");
		keypad.incorrectSound = Clip("incorrect");

		// Door returns the object it was given, so the tag lands on the door's GameObject.
		Door(Box(Obj("Door", 2, 1, 0), 0.2f, 2, 1)).tag = "Door";

		var fusebox = Box(Obj("FuseBox", 0, 1, -2), 0.5f, 0.5f, 0.2f);
		fusebox.AddComponent<AudioSource>();
		fusebox.AddComponent<fuseboxScript>().fixSound = Clip("fuse");

		var lights = Obj("LightSwitch", -2, 1, 0.3f);
		lights.AddComponent<AudioSource>();
		lights.AddComponent<Animation>();
		var lightSwitch = lights.AddComponent<lightSwitch>();
		lightSwitch.requeirsFuse = true;
		lightSwitch.knob = Box(Obj("LightKnob", -2, 1, 0), 0.1f, 0.2f, 0.2f);
		lightSwitch.lightSource = Obj("Lamp", -2, 2.5f, 0, false);
		lightSwitch.openSound = Clip("switchOn");
		lightSwitch.closeSound = Clip("switchOff");

		var radio = Obj("Radio", 1.5f, 1, -1.7f);
		radio.AddComponent<AudioSource>();
		radio.AddComponent<Animation>();
		var radioSwitch = radio.AddComponent<radioSwitch>();
		radioSwitch.knob = Box(Obj("RadioKnob", 1.5f, 1, -1.5f), 0.2f, 0.2f, 0.2f);
		// Music starts hidden, so its clip plays through SetActive when it is shown.
		radioSwitch.audioSource = Sound(Obj("Music", 1.5f, 1, -1.8f, false), "music");
		radioSwitch.openSound = Clip("radioOn");
		radioSwitch.closeSound = Clip("radioOff");

		dig.dirt = Box(Obj("Dirt", -1.5f, 0.1f, 1.5f), 1, 0.2f, 1);
		dig.shovel = Obj("Shovel", -1.5f, 0.5f, -1.5f);
		dig.diggingSound = Clip("dig");

		var tv = Box(Obj("TV", 0, 1, -6), 2, 2, 2);
		// As a trigger, each Step sends it OnTriggerEnter once when another collider's position
		// comes inside this 2 by 2 by 2 box, as the player's does at (0, 1, -6).
		tv.collider.isTrigger = true;
		var scare = tv.AddComponent<tvJumpscare>();
		scare.screen = Obj("TVScreen", 0, 1, -6.5f, false);
		scare.overlayIntensity = 0.5f;

		Box(Obj("Box", -4, 0.5f, 0), 1, 1, 1).AddComponent<Rigidbody>();

		var breathing = Obj("Breathing").AddComponent<breathingScript>();
		breathing.gameObject.AddComponent<AudioSource>();
		breathing.heavyBreathing = Clip("heavyBreathing");
		breathing.normalBreathing = Clip("normalBreathing");
		Sound(Obj("Heartbeat"), "heartbeat");

		var message = Obj("Message");
		message.AddComponent<UnityEngine.UI.Text>();
		message.AddComponent<messageInfo>();

		pause.pauseMenu = Obj("PauseMenu", active: false);
		pause.advancedMenu = Obj("AdvancedMenu", active: false);
		pause.shadowsText = Obj("ShadowsText");
		pause.shadowsText.AddComponent<UnityEngine.UI.Text>();

		overlay.screenObject = player;
		overlay.messageInfoText = message;
		overlay.secretRevealText = Obj("SecretText", active: false);
		overlay.secretRevealSound = Clip("secret");
		overlay.sounds = new[] { Clip("whisper"), Clip("creak") };
		// player.audio is the first AudioSource on the player.
		overlay.source = player.audio;
	}

	static GameObject Door(GameObject o)
	{
		o.AddComponent<AudioSource>();
		var door = o.AddComponent<doorScript>();
		door.openSound = Clip("doorOpen");
		door.closeSound = Clip("doorClose");
		return o;
	}
}
