using UnityEngine;

/// <summary>
/// Starts the game on the levels that Levels builds and plays it as a user would: the title, a few purchases,
/// one zoom, then frames until the frame limit or the game over.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Random.seed = 7;
        Levels.Load("title");
        Say("title: holding the mouse button");
        Engine.mouseButton = true;
        Run(1);

        Tile[] tiles = GameObject.FindGameObjectWithTag("Planet").GetComponentsInChildren<Tile>();
        OrbitTile orbit = Object.FindObjectOfType<OrbitTile>();
        ResourceManager rm = Object.FindObjectOfType<ResourceManager>();
        Buy("City", rm, tiles[0], tiles[0].cityButton);
        Buy("Powerplant", rm, tiles[1], tiles[1].powerplantButton);
        Buy("Tower1", rm, tiles[2], tiles[2].towerButton, tiles[2].tower1Button);
        Buy("Satellite1", rm, orbit, orbit.satellite1Button);
        Engine.pointer = null;
        Engine.keys.Add(KeyCode.Q);
        Run(1);
        Engine.keys.Clear();
        Say("zooming out with Q");

        int frame = 0;
        int meteors = 0;
        while (frame < 6000 && Application.loadedLevelName == "gameplay")
        {
            Run(1);
            frame++;
            int now = GameObject.FindGameObjectsWithTag("Meteor").Length;
            if (now != meteors)
            {
                Say(now > meteors ? "a meteor falls" : "a meteor is gone");
            }
            meteors = now;
            if (frame % 50 == 0 && rm)
            {
                Say(rm.moneyText.text + "   " + rm.powerText.text);
            }
        }
        Say(Application.loadedLevelName == "gameover" ? "game over" : "frame limit reached");
    }

    static void Buy(string what, ResourceManager rm, Component tile, params GameObject[] buttons)
    {
        Levels.Build(tile, buttons);
        Say("bought " + what + ": money $" + rm.money + ", power " + rm.availablePower + "/" + rm.totalPower);
    }

    static void Run(int frames)
    {
        string level = Application.loadedLevelName;
        Levels.Run(frames);
        if (Application.loadedLevelName != level)
        {
            Say("level " + Application.loadedLevelName);
            Levels.Load(Application.loadedLevelName);
        }
    }

    static void Say(string line)
    {
        System.Console.WriteLine(line);
    }
}
