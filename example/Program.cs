// Does Unity's part and no more: reads one command a line, "menu" or "level" to load that scene, or
// "OBJECT METHOD [ARGUMENT]" for a button press or a hit, then runs one frame and prints the screen.
using System;
using UnityEngine;
using UnityEngine.UI;

string line;
while ((line = Console.ReadLine ()) != null) {
	string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
		continue;
	Console.WriteLine ("> " + line);
	int number;
	if (words[0] == "menu")
		Engine.LoadScene (scenes.menu);
	else if (words[0] == "level")
		Engine.LoadScene (scenes.level);
	else if (words.Length == 2)
		GameObject.Find (words[0]).SendMessage (words[1]);
	else
		GameObject.Find (words[0]).SendMessage (words[1], int.TryParse (words[2], out number) ? number : GameObject.Find (words[2]));
	Engine.Frame ();
	foreach (GameObject g in Engine.scene) {
		if (!g.activeSelf)
			continue;
		Text text = g.GetComponent<Text> ();
		Image image = g.GetComponent<Image> ();
		Vector3 position = g.transform.position;
		Console.WriteLine ("  " + g.name + (text != null ? " \"" + text.text + "\"" : "") + (image != null ? " [" + image.sprite.name + "]" : "")
			+ (Vector3.Distance (position, new Vector3 ()) > 0 ? " at " + position : ""));
	}
	if (Time.timeScale == 0)
		Console.WriteLine ("  paused");
}
