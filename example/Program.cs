using System;
using System.Globalization;

// Starts the game, then plays it by typed commands, printing the screen after each:
//   click NAME    presses a shown button
//   tap X Y       touches the screen at pixel X, Y (origin bottom left, 1080 x 1920)
//   wait S        lets S seconds of game time pass
var scene = new GameScene();
Console.WriteLine(scene.Display());
string line;
while ((line = Console.ReadLine()) != null) {
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
	string said = null;
	Console.WriteLine("> " + line);
	try {
		switch (words.Length > 0 ? words[0] : "") {
			case "click" when words.Length == 2: said = scene.Click(words[1]); break;
			case "tap" when words.Length == 3: scene.Tap(Number(1), Number(2)); break;
			case "wait" when words.Length == 2: scene.Wait(Number(1)); break;
			default: Console.WriteLine("commands: click NAME, tap X Y, wait S"); continue;
		}
	} catch (FormatException) {
		Console.WriteLine("not a number: " + line);
		continue;
	}
	if (said != null) Console.WriteLine(said);
	Console.WriteLine(scene.Display());
}
