// The example: does the engine's part of a Unity player. It builds each scene of the build list with
// the objects that the scripts' public fields name, opens Loading, then plays the player's typed
// commands from standard input until `quit` or its end. `-- Android` runs it as on Android.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	static readonly string[] Scenes = { "MainMenu", "Loading", "LevelSelection", "GunStore", "MegaCitySceneWithNewBuildings", "Desert Scene", "Forest Scene", "Snow Scene" };

	public static void Main(string[] args)
	{
		// Any argument equal to Android switches the run to the Android platform, so `-- Android`
		// and plain `Android` both work.
		Run(Console.In, Console.Out, Array.IndexOf(args, "Android") >= 0);
	}

	/// <summary>Starts from empty PlayerPrefs on the Loading scene and plays the commands.</summary>
	public static void Run(TextReader input, TextWriter output, bool android)
	{
		Engine.Reset();
		Engine.Out = output;
		Engine.BuildList = Scenes;
		Engine.Builder = Build;
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		Engine.LoadNow("Loading");
		string line;
		// The loop stops on whichever comes first: a script setting Engine.Quitting, the end of
		// input, or a trimmed line reading quit.
		while (!Engine.Quitting && (line = input.ReadLine()) != null && line.Trim() != "quit")
		{
			if (line.Trim() == "") continue;
			// Splitting into at most three words keeps spaces in the last one, so "click Rename my
			// car" gives method Rename and argument "my car". Each command's exception becomes an
			// error line with its innermost message, so a failure inside a script reached through
			// reflection shows its own message.
			try { Command(line.Trim().Split(new[] { ' ' }, 3)); }
			catch (Exception e) { Engine.Print("error: " + e.GetBaseException().Message); }
		}
	}

	static void Command(string[] words)
	{
		string arg = words.Length > 1 ? words[1] : null, rest = words.Length > 2 ? words[2] : null;
		switch (words[0])
		{
			case "wait":
				// Seconds become a frame count by dividing by Time.deltaTime and rounding: with a
				// deltaTime of 0.02, "wait 1" runs 50 frames. The count stops early once a frame
				// sets Engine.Quitting.
				for (int n = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Time.deltaTime); n > 0 && !Engine.Quitting; n--)
					Engine.Frame();
				break;
			case "click":
				Engine.Frame(() => Click(arg, rest));
				break;
			case "toggle":
				// The toggle is looked up by object name before the frame runs. If no object has
				// that name, Find yields null and the command ends as an error line.
				Toggle toggle = Engine.Objects.Find(g => g.name == arg).GetComponent<Toggle>();
				// Flips the toggle, then calls the matching handler named from the object: "toggle
				// music" calls ToggleMusic with no argument.
				Engine.Frame(() => { toggle.isOn = !toggle.isOn; Click("Toggle" + char.ToUpper(arg[0]) + arg.Substring(1), null); });
				break;
			case "key":
				// Holds the key down for one frame and releases it on the next. The release frame
				// is skipped if the press made the player quit.
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), arg);
				Engine.KeyDown = key;
				Engine.Frame();
				Engine.KeyDown = null;
				Engine.KeyUp = key;
				if (!Engine.Quitting) Engine.Frame();
				Engine.KeyUp = null;
				break;
			case "trigger":
				// The other collider is named and tagged with the argument. It is built without
				// Make, so show never lists it.
				Collider other = new GameObject(arg) { tag = arg }.AddComponent<Collider>();
				Engine.Frame(() => { foreach (MonoBehaviour b in Engine.Behaviours(true)) Engine.Send(b, "OnTriggerEnter", other); });
				break;
			case "pref":
				int number;
				// With no value, the stored pref is printed. Whole numbers are stored as ints, and
				// anything else, such as 2.5, is stored as a string.
				if (rest == null) Engine.Print("pref: " + arg + " = " + (Engine.Prefs.ContainsKey(arg) ? Engine.Prefs[arg] : "(none)"));
				else if (int.TryParse(rest, out number)) PlayerPrefs.SetInt(arg, number);
				else PlayerPrefs.SetString(arg, rest);
				break;
			case "show":
				foreach (GameObject g in Engine.Objects) Engine.Print(Describe(g));
				break;
			default:
				Engine.Print("error: unknown command " + words[0]);
				break;
		}
	}

	/// <summary>Calls a public method of a script in the scene, as a button's On Click does.</summary>
	static void Click(string method, string arg)
	{
		foreach (MonoBehaviour b in Engine.Behaviours(true))
		{
			// Only the first script with a public method of that name is called, and the return
			// after it stops any later script from getting the call too.
			MethodInfo m = b.GetType().GetMethod(method);
			if (m == null) continue;
			ParameterInfo[] parameters = m.GetParameters();
			// Only an int first parameter gets the argument parsed. Any other parameter receives
			// the raw string, and a missing argument gives null.
			object value = parameters.Length > 0 && parameters[0].ParameterType == typeof(int) ? (object)int.Parse(arg) : arg;
			m.Invoke(b, parameters.Length == 0 ? new object[0] : new[] { value });
			return;
		}
		Engine.Print("error: no script here has a method " + method);
	}

	static string Describe(GameObject g)
	{
		string line = g.name + (g.activeSelf ? " active" : " hidden");
		Text text = g.GetComponent<Text>();
		// Newlines are escaped so that each object stays on one output line.
		if (text != null && text.text != "") line += " text \"" + text.text.Replace("\n", "\\n") + "\"";
		Slider slider = g.GetComponent<Slider>();
		if (slider != null) line += string.Format(CultureInfo.InvariantCulture, " slider {0:0.00}/{1}", slider.value, slider.maxValue);
		Toggle toggle = g.GetComponent<Toggle>();
		if (toggle != null) line += toggle.isOn ? " on" : " off";
		Button button = g.GetComponent<Button>();
		if (button != null) line += button.interactable ? " interactable" : " locked";
		AudioSource audio = g.GetComponent<AudioSource>();
		if (audio != null && audio.isPlaying) line += " playing";
		Vector3 p = g.transform.position;
		float angle = g.transform.rotation.eulerAngles.y;
		// Position and angle are written only when something differs from zero, so objects at the
		// origin with no turn stay short.
		if (p.x != 0 || p.y != 0 || p.z != 0 || angle != 0)
			line += string.Format(CultureInfo.InvariantCulture, " at ({0}, {1}, {2}) angle {3:0.0}", p.x, p.y, p.z, angle);
		return line;
	}

	static void Build(string scene)
	{
		switch (scene)
		{
			case "Loading":
				// Each object goes through Make, so it is registered in Engine.Objects, where show
				// and toggle look for it.
				Make("LoadingScene", true).AddComponent<LoadingScene>();
				Make("StartAppBackPlugin", true).AddComponent<StartAppBackPlugin>();
				break;
			case "MainMenu":
				Wire(Manager<MainMenuUIManagerScript>(), "LoadingImage", "SettingPannel", "HelpPannel", "ExitMenu", "HelpImageSwipe1", "HelpImageSwipe2");
				Wire(Make("SoundController", true).AddComponent<SoundController>());
				break;
			case "LevelSelection":
				Wire(Manager<LevelManagerScript>(), "LoadingImage", "StorySceneOne", "StorySceneTwo", "StorySceneThree", "StorySceneFour", "UpgradeGunDialogue", "panels0", "panels1");
				break;
			case "GunStore":
				break;
			// The four level scenes fall through to here and get music with a clip, plus a moving
			// car. GunStore gets no objects at all.
			default:
				SoundController music = Make("SoundController", true).AddComponent<SoundController>();
				music.Musix = Make("Musix", true).AddComponent<AudioSource>();
				music.Musix.clip = new AudioClip("Musix");
				Make("Car", true).AddComponent<MovingHurdleScript>();
				break;
		}
	}

	static GameObject Make(string name, bool active)
	{
		GameObject g = new GameObject(name);
		g.SetActive(active);
		Engine.Objects.Add(g);
		return g;
	}

	/// <summary>A manager's object carries its own AudioSource, which its button sounds play through.</summary>
	static T Manager<T>() where T : MonoBehaviour, new()
	{
		GameObject g = Make(typeof(T).Name, true);
		g.AddComponent<AudioSource>();
		return g.AddComponent<T>();
	}

	/// <summary>
	/// Gives each public object field of the script a new object named after it (arrays: name and
	/// index), active unless listed as hidden, as a scene would wire it. Sounds get a clip of that
	/// name; sliders run 0 to 4.
	/// </summary>
	static void Wire(MonoBehaviour script, params string[] hidden)
	{
		// DeclaredOnly leaves out inherited fields, and fields that are neither GameObjects nor
		// components are skipped.
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
		{
			Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) continue;
			// Arrays get fixed sizes by field name: HelpImageSwipe gets 3, panels 2, and any
			// LevelLock field 5, while other arrays get 4.
			int count = !f.FieldType.IsArray ? 1 : f.Name == "HelpImageSwipe" ? 3 : f.Name == "panels" ? 2 : f.Name.StartsWith("LevelLock") ? 5 : 4;
			Array items = Array.CreateInstance(type, count);
			for (int i = 0; i < count; i++)
			{
				// Array elements are named with their index, such as HelpImageSwipe1, which is how
				// the hidden list can hide a single element.
				string name = f.FieldType.IsArray ? f.Name + i : f.Name;
				GameObject g = Make(name, Array.IndexOf(hidden, name) < 0);
				object item = type == typeof(GameObject) ? g : (object)g.AddComponent(type);
				if (item is AudioSource) ((AudioSource)item).clip = new AudioClip(name);
				if (item is Slider) ((Slider)item).maxValue = 4;
				items.SetValue(item, i);
			}
			// A field that is not an array gets the single object made for it.
			f.SetValue(script, f.FieldType.IsArray ? items : items.GetValue(0));
		}
	}
}
