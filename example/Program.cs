// The start: does Unity's part for the game in src/. It builds the desktop scene, then reads one
// command a line and runs a frame after each.
using System;
using UnityEngine;

Scenes.Register();
Engine.Load(0);
Engine.Frame();
Console.WriteLine(Commands.Usage);
string line;
while ((line = Console.ReadLine()) != null && Commands.Run(line)) { }
