using System;
using UnityEngine;

// The host: loads the splash, then runs one typed command a line until the input ends.
Scenes.Register();
Engine.LoadScene("splash");
string line;
while ((line = Console.ReadLine()) != null) {
	Host.Run(line);
}
