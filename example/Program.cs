// Starts the game, then reads commands from standard input, one a line, until the input ends.
using System;

Example.Game.Start();
bool echo = Console.IsInputRedirected;
string line;
while ((line = Console.ReadLine()) != null)
{
    if (echo) Console.WriteLine("> " + line);
    string result = Example.Game.Do(line);
    if (result.Length > 0) Console.WriteLine(result);
}
