// Starts the game as Unity would on the phone, then reads the player's input from standard input.
using System;
using UnityEngine;

Host.Start(args.Length > 0 ? args[0] : "data");
string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
    Host.Run(line);
Host.Stop();
