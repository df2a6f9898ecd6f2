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
        Buy("City", tiles[0], tiles[0].cityButton, rm);
        Buy("Powerplant", tiles[1], tiles[1].powerplantButton, rm);
        Levels.Hover(tiles[2].gameObject);
        Levels.Click(tiles[2].towerButton);
        Buy("Tower1", tiles[2], tiles[2].tower1Button, rm);
        Buy("Satellite1", orbit, orbit.satellite1Button, rm);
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

    static void Buy(string what, Component tile, GameObject button, ResourceManager rm)
    {
        Levels.Hover(tile.gameObject);
        Levels.Click(button);
        Run(1);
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
