// The example plays Unity's part: it builds the scene, calls Start, then plays one frame for each line of
// standard input (the input it names, Update, then OnGUI) and prints what happened.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Example
{
	public ThirdPersonController player;
	public Game_Code_Speak bubble;
	/// <summary>
	/// Holds 27 slots, indexed by the number after the "Camera_" prefix, so the field Camera_00
	/// lands in slot 0 and Camera_03 in slot 3.
	/// </summary>
	public Camera[] cameras = new Camera[27];
	public int frame;

	public Example(bool android)
	{
		// The engine's input, screen, time and application state is static and shared by every
		// instance, so each new Example resets it before building its scene.
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		Application.quit = false;
		Input.held.Clear();
		Input.mousePosition = Vector3.zero;
		Screen.width = 800;
		Screen.height = 600;
		// At 0.02 seconds a frame, 50 frames make one second of play.
		Time.deltaTime = 0.02f;
		var body = new GameObject("Player");
		body.transform.position = new Vector3(0, 1, 0);
		body.AddComponent<CharacterController>();
		player = body.AddComponent<ThirdPersonController>();
		// Each public field whose name starts with "Camera_" gets a new camera, and each one
		// starting with "_Texture_" gets a texture named by the rest of the field name:
		// "_Texture_IHM_02" becomes "IHM_02", the name GUI.drawn later prints.
		foreach (var field in typeof(ThirdPersonController).GetFields())
		{
			if (field.Name.StartsWith("Camera_"))
			{
				var camera = new GameObject(field.Name).AddComponent<Camera>();
				camera.enabled = field.Name == "Camera_00";
				cameras[int.Parse(field.Name.Substring(7))] = camera;
				field.SetValue(player, camera);
			}
			if (field.Name.StartsWith("_Texture_"))
				field.SetValue(player, new Texture { name = field.Name.Substring(9) });
		}
		// Placed 3 above and 7 behind the player at (0, 1, 0).
		Camera.main = cameras[0];
		Camera.main.transform.position = new Vector3(0, 4, -7);
		var speech = new GameObject("Bubble");
		speech.transform.position = new Vector3(0, 3, 0);
		bubble = speech.AddComponent<Game_Code_Speak>();
		// Start runs once, after every field above is set and before the first Frame.
		player.Start();
		bubble.Start();
	}

	// Words: Fire2 or a key name (held), Horizontal=-1 (an axis), mouse=X,Y (a touch; the pointer stays after it).
	public void Frame(string line)
	{
		// A new set is made instead of clearing the old one, because the old one now serves as
		// before; GetKeyDown compares the two.
		Input.before = Input.held;
		Input.held = new HashSet<string>();
		// Axes last one frame, but mousePosition is not reset, so the pointer stays after a touch.
		Input.axes.Clear();
		foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			// "Horizontal=-1" splits into two parts and "mouse=60,40" into three.
			var parts = word.Split('=', ',');
			if (parts[0] == "mouse")
			{
				Input.mousePosition = new Vector3(float.Parse(parts[1]), float.Parse(parts[2]), 0);
				Input.held.Add("mouse 0");
			}
			else if (parts.Length > 1)
				Input.axes[parts[0]] = float.Parse(parts[1]);
			else
				Input.held.Add(word);
		}
		GUI.drawn.Clear();
		frame++;
		// The same order as a Unity frame: every Update, then OnGUI.
		player.Update();
		bubble.Update();
		player.OnGUI();
	}

	public override string ToString()
	{
		Vector3 at = player.transform.position, camera = cameras[0].transform.position;
		// The view is the index of the first enabled camera.
		return $"{frame} player {at.x:F2} {at.y:F2} {at.z:F2} head {player.transform.eulerAngles.y:F1} cam00 {camera.x:F2} {camera.y:F2} {camera.z:F2} view {Array.FindIndex(cameras, c => c.enabled)} bubble {bubble.transform.position.y:F2} gui {string.Join(" ", GUI.drawn)}";
	}

	public static void Main(string[] args)
	{
		// The invariant culture makes floats parse and print with a '.' decimal point.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		var example = new Example(args.Contains("android"));
		// The loop stops at the end of input or once a frame has called Quit; that frame's line is
		// still printed first.
		for (string line; !Application.quit && (line = Console.ReadLine()) != null; )
		{
			example.Frame(line);
			Console.WriteLine(example);
		}
		if (Application.quit)
			Console.WriteLine("quit");
	}
}
