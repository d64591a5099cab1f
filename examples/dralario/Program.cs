// dralario.exe: does Unity's part for the game DralaRio. It builds the game's scene (GameScene) and runs the engine
// stand-in's loop with standard input as its keyboard: each line names what is held and for how many frames, e.g.
// "Horizontal=1 Jump 30" or "Mouse=640,360 Mouse0"; after each line it prints the time, the player's position and
// the text on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DralaRioHost
{
	public static class Program
	{
		static readonly string[] buttons = { "Jump", "Fire2", "Fire3", "Action", "Select", "StartButton", "LeftButton", "RightButton" };

		public static int Main(string[] args)
		{
			Host.DataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dralario_Data");
			Host.LoadScene(GameScene.Build);
			string line;
			while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
			{
				int frames = Hold(line, Console.Out);
				for (int i = 0; i < frames && !Host.QuitRequested; i++)
					Host.Step(1);
				Report(Console.Out);
			}
			if (Host.QuitRequested)
				Console.WriteLine("quit");
			return 0;
		}

		// Sets the input that one line names and returns its frame count. Tokens: Name=value (an axis), a button name,
		// a KeyCode name, Mouse=x,y (the pointer, in pixels from the bottom left; it stays), Mouse0 (the left mouse
		// button) and a trailing integer (the frames, 1 without it). Whatever the line does not name is released.
		public static int Hold(string line, TextWriter errors)
		{
			Host.ReleaseInput();
			int frames = 1;
			string[] tokens = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < tokens.Length; i++)
			{
				string token = tokens[i];
				int eq = token.IndexOf('=');
				float value, y;
				int count;
				KeyCode key;
				string[] xy = token.StartsWith("Mouse=", StringComparison.OrdinalIgnoreCase) ? token.Substring(6).Split(',') : null;
				string button = Array.Find(buttons, b => string.Equals(b, token, StringComparison.OrdinalIgnoreCase));
				if (xy != null && xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out value)
					&& float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
					Host.SetMouse(new Vector3(value, y, 0f));
				else if (string.Equals(token, "Mouse0", StringComparison.OrdinalIgnoreCase))
					Host.SetMouseButton(0, true);
				else if (eq > 0 && float.TryParse(token.Substring(eq + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
					Host.SetAxis(token.Substring(0, eq), value);
				else if (i == tokens.Length - 1 && int.TryParse(token, NumberStyles.None, CultureInfo.InvariantCulture, out count))
					frames = count;
				else if (button != null)
					Host.SetButton(button, true);
				else if (!char.IsDigit(token[0]) && Enum.TryParse(token, true, out key) && Enum.IsDefined(typeof(KeyCode), key))
					Host.SetKey(key, true);
				else
					errors.WriteLine("unknown input: " + token);
			}
			return frames;
		}

		// One report: the time and the player's position, then one line per text on screen.
		public static void Report(TextWriter output)
		{
			GameObject player = GameObject.Find("Player");
			Vector3 p = player != null ? player.transform.position : Vector3.zero;
			output.WriteLine("t=" + Number(Time.time) + " player=(" + Number(p.x) + ", " + Number(p.y) + ", " + Number(p.z) + ")");
			foreach (string text in Host.GuiText)
				if (!string.IsNullOrWhiteSpace(text))
					output.WriteLine("gui: " + OneLine(text));
			foreach (string text in ScreenText())
				output.WriteLine("text: " + OneLine(text));
		}

		// The text of the TextMeshes a player would see: on an active object, drawn (renderer on, not fully transparent)
		// and on a layer that an enabled camera draws.
		public static List<string> ScreenText()
		{
			int layers = 0;
			foreach (Camera camera in Object.FindObjectsOfType(typeof(Camera)))
				if (camera.enabled && camera.gameObject.activeInHierarchy)
					layers |= camera.cullingMask;
			List<string> texts = new List<string>();
			foreach (TextMesh mesh in Object.FindObjectsOfType(typeof(TextMesh)))
			{
				Renderer r = mesh.renderer;
				if (string.IsNullOrWhiteSpace(mesh.text) || !mesh.gameObject.activeInHierarchy || r == null || !r.enabled)
					continue;
				if ((r.sharedMaterial != null && r.sharedMaterial.color.a <= 0f) || (layers & (1 << mesh.gameObject.layer)) == 0)
					continue;
				texts.Add(mesh.text);
			}
			return texts;
		}

		static string Number(float v)
		{
			return v.ToString("0.00", CultureInfo.InvariantCulture);
		}

		static string OneLine(string text)
		{
			return text.Trim().Replace("\r", "").Replace("\n", " | ");
		}
	}
}
