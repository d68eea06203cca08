// The start: Unity's part, done in code. It builds each scene on the engine stand-in, runs frames and
// takes typed commands on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static void Main () {
		// Starting on "logo" itself means Start loads it only once, because the second Load is
		// skipped for that name.
		Start("logo");
		Console.WriteLine("Commands: click NAME, toggle NAME, key Escape, drive THROTTLE STEER, enter NAME, leave NAME, crash SPEED, drag DX DY, pinch D, wait SECONDS, show [NAME], quit");
		string line;
		// Reading stops when standard input ends or once Engine.quit is set, for example by the
		// quit command, so piped input ends on its own.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Execute(line);
		}
	}

	/// <summary>Loads the logo scene, where the ad service and the patches live, then goes on to the given scene.</summary>
	public static void Start (string scene) {
		// With the invariant culture, numbers formatted or parsed through the current culture use
		// a dot on every machine, so 1.5 never becomes 1,5.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		Engine.levels = Scenes.levels;
		Engine.build = Scenes.Build;
		Engine.Load("logo");
		// One frame runs on the logo scene before the requested scene is loaded.
		Engine.Frame();
		if (scene != "logo") Engine.Load(scene);
	}

	/// <summary>
	/// The first word picks the action. The rest is kept whole in arg and also split into numbers,
	/// where any word that is not a float counts as 0, so "drive 0.5 -1" gives [0.5, -1]. Commands
	/// that break out of the switch end with one more frame, while wait, show, quit and unknown
	/// words return before it.
	/// </summary>
	public static void Execute (string line) {
		// The split makes at most two parts, so a name with spaces stays whole: "click Buy Part"
		// gives arg "Buy Part".
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		float[] numbers = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(n => float.TryParse(n, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0).ToArray();
		switch (words[0]) {
			case "click":
				Button button = Visible<Button>(arg);
				if (button && button.interactable) button.onClick.Invoke();
				else Console.WriteLine("no button to click: " + arg);
				break;
			case "toggle":
				Toggle toggle = Visible<Toggle>(arg);
				if (toggle) toggle.isOn = !toggle.isOn;
				else Console.WriteLine("no toggle: " + arg);
				break;
			case "key":
				// Case is ignored, so "key escape" gives Escape. The key is in keysDown for the
				// frame run here and is added to keysUp before the frame at the end of Execute.
				KeyCode key = Enum.Parse<KeyCode>(arg, true);
				Engine.keysDown.Add(key);
				Engine.Frame();
				Engine.keysUp.Add(key);
				break;
			case "drive":
				// The axes are not cleared here, so throttle and steering carry into later frames,
				// such as those of a following wait.
				Engine.axes["Vertical"] = numbers[0];
				Engine.axes["Horizontal"] = numbers.Length > 1 ? numbers[1] : 0;
				// The pedals light the brake and reverse lamps while the car backs up.
				CarLights lights = Driven()?.GetComponent<CarLights>();
				if (lights) {
					lights.StopMove(numbers[0] < 0);
					lights.RearMove(numbers[0] < 0);
				}
				break;
			case "enter":
			case "leave":
				Trigger(arg, words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit");
				break;
			case "crash":
				Transform car = Driven().transform;
				// The contact lies two units ahead of the car, and the velocity points backwards
				// with the given size. For example, "crash 10" on a car facing +z gives a contact
				// at position + (0, 0, 2) and a velocity of (0, 0, -10), which DamageParts reads
				// as contacts[0] and relativeVelocity.
				var collision = new Collision { contacts = new[] { new ContactPoint { point = car.position + car.forward * 2 } }, relativeVelocity = car.forward * -numbers[0] };
				Engine.Send(car.gameObject, "OnCollisionEnter", collision, true, SendMessageOptions.DontRequireReceiver);
				break;
			case "drag":
				// The touch lasts one frame and is gone before the closing frame.
				Engine.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(numbers[0], numbers[1]) } };
				Engine.Frame();
				Engine.touches = new Touch[0];
				break;
			case "pinch":
				// Two fingers move apart (or together) over five frames.
				for (int i = 1; i <= 5; i++) {
					// The gap grows by D/5 a frame while each finger moves D/10, so with D = 50
					// the gap goes 110, 120 … 150 and the two fingers together travel 50.
					float gap = 100 + numbers[0] * i / 5, delta = numbers[0] / 10;
					Engine.touches = new[] {
						new Touch { phase = TouchPhase.Moved, position = new Vector2(-gap / 2, 0), deltaPosition = new Vector2(-delta, 0) },
						new Touch { phase = TouchPhase.Moved, position = new Vector2(gap / 2, 0), deltaPosition = new Vector2(delta, 0) } };
					Engine.Frame();
				}
				Engine.touches = new Touch[0];
				break;
			case "wait":
				// The frame count is SECONDS divided by Engine.step, rounded. With a step of 0.02,
				// "wait 2" runs 100 frames, or fewer if quit is set meanwhile.
				for (int i = 0; i < Math.Round(numbers[0] / Engine.step) && !Engine.quit; i++) Engine.Frame();
				return;
			case "show":
				if (arg == "") ShowScreen();
				else ShowObject(arg);
				return;
			case "quit":
				Engine.quit = true;
				return;
			default:
				Console.WriteLine("unknown command: " + line);
				return;
		}
		Engine.Frame();
	}

	/// <summary>
	/// Returns the first active object of that name that carries a T, skipping same-named objects
	/// without one, or null if there is none.
	/// </summary>
	static T Visible<T> (string name) where T : Component =>
		Engine.objects.Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c);

	/// <summary>
	/// Vehicles with readUserInput off, like the DeliveryCar that Scenes builds, are passed over.
	/// </summary>
	static Vehicle Driven () =>
		Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Vehicle>()).FirstOrDefault(v => v && v.readUserInput);

	/// <summary>The physics engine's part: the trigger colliders on the object and under it meet the driven car.</summary>
	static void Trigger (string name, string message) {
		Collider car = Driven().GetComponent<Collider>();
		GameObject target = Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		if (!target) {
			// Substring(9) drops "OnTrigger", so the word printed is "enter" or "exit".
			Console.WriteLine("nothing to " + message.Substring(9).ToLower() + ": " + name);
			return;
		}
		// GetComponentsInChildren also covers the target itself, so entering a mission item
		// reaches the trigger on its CheckCube child.
		foreach (Collider trigger in target.GetComponentsInChildren<Collider>().Where(c => c.isTrigger))
			Engine.Send(trigger.gameObject, message, car, true, SendMessageOptions.DontRequireReceiver);
	}

	static void ShowScreen () {
		var live = Engine.objects.Where(g => g.activeInHierarchy).ToList();
		Console.WriteLine("scene: " + Application.loadedLevelName + (Time.timeScale < 0.5f ? " (paused)" : ""));
		Console.WriteLine("texts: " + string.Join(", ", live.Select(g => g.GetComponent<Text>()).Where(t => t && t.text != "").Select(t => t.name + " \"" + t.text + "\"")));
		Console.WriteLine("buttons: " + string.Join(", ", live.Select(g => g.GetComponent<Button>()).Where(b => b && b.interactable).Select(b => b.name)));
		Console.WriteLine("toggles: " + string.Join(", ", live.Select(g => g.GetComponent<Toggle>()).Where(t => t).Select(t => t.name + (t.isOn ? " on" : " off"))));
		// A CheckCube trigger is listed under its parent's name, the mission item, because enter
		// takes that name and then finds the trigger among its children.
		Console.WriteLine("to enter: " + string.Join(", ", live.Select(g => g.GetComponent<Collider>()).Where(c => c && c.isTrigger)
			.Select(c => c.GetComponent<CheckCube>() ? c.transform.parent.name : c.name)));
	}

	static void ShowObject (string name) {
		// Active objects sort first, since false orders before true, but an inactive object is
		// still shown when no active one has the name.
		GameObject go = Engine.objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();
		if (!go) {
			Console.WriteLine("no object: " + name);
			return;
		}
		Transform t = go.transform;
		Console.WriteLine(name + ": " + (go.activeInHierarchy ? "active" : "inactive") + ", position " + t.position + ", rotation " + t.eulerAngles + ", local position " + t.localPosition);
		foreach (Component c in go.GetComponents<Component>()) {
			// The first matching case wins, so Button and Toggle come before the general Behaviour
			// case; a component that matches none gives null and is not printed.
			string state = c switch {
				Text text => "\"" + text.text + "\" " + text.color,
				Image image => image.color + (image.sprite ? " " + image.sprite.name : ""),
				Button b => b.interactable ? "interactable" : "not interactable",
				Toggle toggle => toggle.isOn ? "on" : "off",
				Renderer r => (r.enabled ? "enabled" : "disabled") + (r.isVisible ? ", visible" : ", not visible") + ", material " + r.sharedMaterial,
				MeshFilter f => "vertices " + string.Join(" ", f.sharedMesh.vertices),
				Rigidbody body => "velocity " + body.velocity + (body.isKinematic ? ", kinematic" : ""),
				Behaviour b => b.enabled ? "enabled" : "disabled",
				_ => null
			};
			if (state != null) Console.WriteLine("  " + c.GetType().Name + ": " + state);
		}
		// Each child is marked by its own active flag, not by whether its parents are active.
		foreach (Transform child in t) Console.WriteLine("  child " + child.name + (child.gameObject.activeSelf ? "" : " (inactive)"));
	}
}
