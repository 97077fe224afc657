// The host's part, as Unity's player would do it: builds the Main scene, then follows the
// commands on standard input, one a line, until it ends.
using UnityEngine;

MainScene.Register ();
Application.LoadLevel ("Main");
string line;
while ((line = System.Console.ReadLine ()) != null) {
	string output = Commands.Run (line);
	if (output.Length > 0)
		System.Console.WriteLine (output);
}
