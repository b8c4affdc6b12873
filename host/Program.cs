// Stands in for the engine's player: starts the game on its title screen and turns each line of
// standard input into a command (see Game.Run).
using System;

Game.Start();
string line;
while ((line = Console.ReadLine()) != null) Game.Run(line);
