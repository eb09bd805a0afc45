using System;

// One command a line on standard input; the screen after each.
var game = new Game();
Console.WriteLine(game.Screen());
for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(game.Run(line));
