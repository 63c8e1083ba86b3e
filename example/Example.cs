// Does the Unity engine's part for the game's scripts, on the stand-in in stubs/UnityEngine: loads the menu, then reads
// typed commands, one a line, runs frames for them, and prints what the screen shows.
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static partial class Example
{
	public const float Step = 0.02f; //the fixed deltaTime of one frame

	public static void Main()
	{
		Start();
		string line;
		while (!Engine.quit && (line = System.Console.ReadLine()) != null)
			System.Console.Write(Command(line));
	}

	public static void Start()
	{
		Engine.AddScene("Menu", Menu);
		Engine.AddScene("Game", Game);
		Engine.quit = false;
		Engine.Load("Menu");
	}

	//wait SECONDS, key NAME, click NAME or show; returns what is to be printed
	public static string Command(string line)
	{
		var words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		string name = words.Length == 2 ? words[1] : "";
		switch (words.FirstOrDefault())
		{
			case null:
				return "";
			case "wait" when float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
				for (int frames = (int)System.Math.Round(seconds / Step); frames > 0 && !Engine.quit; frames--)
					Engine.Frame(Step);
				return "";
			case "key" when System.Enum.GetNames(typeof(KeyCode)).Contains(name):
				Engine.Press(System.Enum.Parse<KeyCode>(name));
				Engine.Frame(Step);
				return "";
			case "click":
				if (!buttons.TryGetValue(name, out var button) || !button.button.activeInHierarchy)
					return "no button '" + name + "' on screen\n";
				button.onClick();
				Engine.Frame(Step);
				return "";
			case "show":
				return Show();
		}
		return "unknown command '" + line + "': wait SECONDS, key NAME, click NAME or show\n";
	}

	//each visible Text and each visible Image's fill, by its object's name, then each visible object that has a Collider, with its x and z
	static string Show()
	{
		var screen = new StringBuilder();
		foreach (var text in Object.FindObjectsOfType<Text>())
			screen.AppendLine(text.gameObject.name + ": " + text.text.Replace("\n", ""));
		foreach (var image in Object.FindObjectsOfType<Image>())
			screen.AppendLine(image.gameObject.name + ": " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
		foreach (var body in Object.FindObjectsOfType<Collider>())
			screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} at {1:0.0}, {2:0.0}", body.gameObject.name, body.transform.position.x, body.transform.position.z));
		return screen.ToString();
	}
}
