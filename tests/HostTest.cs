using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example host on a save file of the given lines, with the shared statics reset, and
/// keeps what the stand-ins log.
/// </summary>
public abstract class HostTest {
	protected readonly StringWriter log = new StringWriter();
	protected readonly string saveFile = Path.GetTempFileName();

	protected Host Start(params string[] save) {
		File.WriteAllLines(saveFile, save);
		foreach(FieldInfo field in typeof(GameConfig).GetFields()) field.SetValue(null, Activator.CreateInstance(field.FieldType));
		PanelBaseController.isAnim = false;
		GameBaseController.isActivedHideObs = GameBaseController.isActiveCustomEnvi = GameBaseController.isActiveFlyMonster = false;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		UnityEngine.Random.InitState(7);
		Console.SetOut(log);
		return new Host(saveFile);
	}

	protected string Saved { get { return File.ReadAllText(saveFile); } }

	protected static T Find<T>(string path) where T : Component {
		return GameObject.Find(path).GetComponent<T>();
	}
}
