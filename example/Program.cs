// The start: the host's part that Unity and the phone play. It loads the menu, then reads the
// player's commands from standard input (the README lists them); end of input quits.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
SceneManager.LoadScene("Menu");
Player player = new Player(Console.Out);
player.Do("wait 1");
string line;
while (Engine.running && (line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    try
    {
        player.Do(line);
    }
    catch (Exception e)
    {
        Console.WriteLine(e.Message);
    }
}
if (Engine.running) Application.Quit();
