using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: loads the scenes as Unity would, runs frames and takes the player's commands.
/// </summary>
public class Host {
	public Host(string saveFile) {
		ES2.file = saveFile;
		Engine.Reset();
		Engine.sceneBuilder = Scenes.Build;
		Application.LoadLevel(Scenes.Menu);
		Engine.Frame();
	}

	/// <summary>
	/// Carries out one command and returns the state line.
	/// </summary>
	public string Run(string line) {
		string command = line.Trim().Split(' ')[0];
		string arg = line.Trim().Substring(command.Length).Trim();
		switch(command) {
		case "click":
		case "swipe":
			GameObject target = GameObject.Find(arg);
			if(target == null) return "no active object " + arg;
			if(command == "click") target.SendMessage("OnClick");
			else target.transform.parent.GetComponent<UICenterOnChild>().CenterOn(target.transform);
			break;
		case "wait":
			Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
			return State();
		case "online":
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			break;
		case "offline":
			Application.internetReachability = NetworkReachability.NotReachable;
			break;
		case "climb":
			GameBaseController.player.velocity = new Vector2(0, float.Parse(arg, CultureInfo.InvariantCulture));
			break;
		case "load":
			Application.LoadLevel(arg);
			break;
		default:
			return "commands: click PATH, swipe PATH, wait SECONDS, online, offline, climb SPEED, load LEVEL";
		}
		Engine.Frame();
		return State();
	}

	public string State() {
		string state = Application.loadedLevelName + " | " + GameConfig.menuState + " | map " + GameConfig.selectedMap + " | character " + GameConfig.selectedCharacter;
		if(Application.loadedLevelName == Scenes.Menu) {
			string[] panels = { "Start Panel", "Header", "Background", "Map Panel", "Character Panel", "Upgrade Panel", "Shop Panel", "High Score Panel", "Unlock Dialog(Clone)", "More Coin Dialog(Clone)" };
			state += " | open: " + string.Join(", ", panels.Where(p => GameObject.Find(p) != null));
			GameObject sound = GameObject.Find("Start Panel/Sound Button");
			if(sound != null) state += " | " + sound.GetComponent<UISprite>().spriteName;
			GameObject coin = GameObject.Find("Header/Coin");
			if(coin != null) state += " | coin " + coin.GetComponent<UILabel>().text;
		} else if(GameObject.Find("GameController") != null) {
			state += " | distance " + GameBaseController.distance.ToString("F1", CultureInfo.InvariantCulture) + " | sections:";
			foreach(EnviController envi in UnityEngine.Object.FindObjectsOfType(typeof(EnviController)).Cast<EnviController>().OrderBy(e => e.transform.position.y)) {
				string[] names = Enumerable.Range(0, envi.transform.childCount).Select(i => envi.transform.GetChild(i).name).ToArray();
				Func<string, int> count = kind => names.Count(n => n.StartsWith(kind));
				state += string.Format(CultureInfo.InvariantCulture, " [y {0:F1}: {1} platforms, {2} traps, {3} monsters, {4}]", envi.transform.position.y,
					count("Platform"), count("Trap"), count("Monster"), names.FirstOrDefault(n => n.Contains("Coin")));
			}
		}
		return state;
	}

	public static void Main(string[] args) {
		Host host = new Host(args.Length > 0 ? args[0] : "save.txt");
		Console.WriteLine(host.State());
		string line;
		while((line = Console.ReadLine()) != null) {
			if(line.Trim().Length > 0) Console.WriteLine(host.Run(line));
		}
	}
}
