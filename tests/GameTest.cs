using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from empty prefs and plays the host's scenes with its typed commands.</summary>
public abstract class GameTest {
	protected GameTest () {
		Engine.prefsFile = Path.Combine(Path.GetTempPath(), "cargame-tests.prefs");
		PlayerPrefs.DeleteAll();
	}

	/// <summary>Starts the game at the logo and goes on to the scene, runs the commands and gives back what all printed.</summary>
	protected static string Start (string scene, params string[] commands) => Do(() => Program.Start(scene)) + Do(commands);

	/// <summary>Runs the commands and gives back what they printed.</summary>
	protected static string Do (params string[] commands) => Do(() => Array.ForEach(commands, Program.Execute));

	static string Do (Action action) {
		var output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>The line of the output that starts so.</summary>
	protected static string Line (string output, string start) =>
		Array.Find(output.Split(Environment.NewLine), l => l.StartsWith(start));

	protected static void SetMoney (int money) {
		PlayerPrefs.SetInt("money", money);
		PlayerPrefs.SetString(Utilities.moneyVerifyField, Utilities.Md5Sum(money.ToString()));
	}
}
