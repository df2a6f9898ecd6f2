using UnityEngine;

/// <summary>
/// Does the engine's part: builds the levels that the scripts expect, in code, with blank placeholder materials
/// and no art, and gives input as a player would.
/// </summary>
public static class Levels
{
    public static void Load(string level)
    {
        Engine.Clear();
        Application.loadedLevelName = level;
        if (level == "title")
        {
            Make("Main Camera", null, new Vector3(), "MainCamera").AddComponent<Camera>();
            Make("StartGame", null, new Vector3()).AddComponent<StartGame>();
        }
        else if (level == "gameplay")
        {
            Gameplay();
        }
    }

    public static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
    }

    public static void Hover(GameObject target)
    {
        Engine.pointer = target;
        Engine.Frame();
    }

    // Presses button 0 over the target for one frame and releases it in the next.
    public static void Click(GameObject target)
    {
        Engine.pointer = target;
        Engine.mouseButton = true;
        Engine.Frame();
        Engine.mouseButton = false;
        Engine.Frame();
    }

    // Hovers the tile or orbit slot, then clicks each button in turn.
    public static void Build(Component tile, params GameObject[] buttons)
    {
        Hover(tile.gameObject);
        foreach (GameObject button in buttons)
        {
            Click(button);
        }
        Engine.Frame();
    }

    static void Gameplay()
    {
        GameObject explosion = Prefab("Explosion");
        Material overlay = new Material("PoweredOverlay");
        TileBuildingBase city = Building<TileBuildingBase>("City", 100);
        city.moneyGeneratedOverTime = 20;
        TileBuildingBase powerplant = Building<TileBuildingBase>("Powerplant", 150);
        powerplant.powerProduced = 10;
        TileBuildingBase[] towers = { Tower("Tower1", 100, 3, 5, overlay), Tower("Tower2", 200, 5, 10, overlay), Tower("Tower3", 300, 8, 20, overlay) };
        GameObject[] satellites = { Satellite("Satellite1", 50, 5, false, 0), Satellite("Satellite2", 100, 0, true, 0), Satellite("Satellite3", 150, 10, false, 2) };

        GameObject sun = Make("Sun", null, new Vector3(0, -120, 0), "Sun");
        sun.AddComponent<Orbitor>();

        GameObject main = Planet("Planet", null, new Vector3(), explosion);
        GameObject pulseSound = Make("PulseSound", main.transform, new Vector3());
        pulseSound.AddComponent<AudioSource>();
        pulseSound.AddComponent<PlaySoundOnPulseStart>();
        GameObject warning = Prefab("Warning");
        Warning w = warning.AddComponent<Warning>();
        w.level1Warning = new Material("Warning1");
        w.level2Warning = new Material("Warning2");
        w.level3Warning = new Material("Warning3");
        warning.AddComponent<LookAt>();
        warning.AddComponent<MeshRenderer>();
        Make("WarningManager", main.transform, new Vector3(), "WarningManager").AddComponent<WarningManager>().warningPrefab = warning;

        Transform grid = main.GetComponentInChildren<TileGrid>().transform;
        Transform row = Make("Row", grid, new Vector3()).transform;
        for (int i = 0; i < 6; i++)
        {
            // On the rim, local up pointing out, so buildings stand where meteors can reach them.
            Quaternion rotation = Quaternion.Euler(new Vector3(0, 0, i * 60 - 90));
            GameObject t = Make("Tile", row, rotation * new Vector3(0, 5, 0));
            t.transform.localRotation = rotation;
            Tile tile = t.AddComponent<Tile>();
            t.AddComponent<MeshRenderer>().material = new Material("Tile");
            t.AddComponent<Collider>().radius = 1;
            tile.bgTile = Make("Background", t.transform, new Vector3());
            tile.bgTile.AddComponent<MeshRenderer>().material = new Material("TileBackground");
            tile.selectedMaterial = new Material("TileSelected");
            tile.selectedBgMaterial = new Material("TileBackgroundSelected");
            tile.cityPrefab = city.gameObject;
            tile.powerplantPrefab = powerplant.gameObject;
            tile.tower1Prefab = towers[0].gameObject;
            tile.tower2Prefab = towers[1].gameObject;
            tile.tower3Prefab = towers[2].gameObject;
            tile.towerButton = Button(t, "TowerButton", -1.5f, 2);
            tile.cityButton = Button(t, "CityButton", 0, 2);
            tile.powerplantButton = Button(t, "PowerplantButton", 1.5f, 2);
            tile.tower1Button = Button(t, "Tower1Button", -1.5f, 2);
            tile.tower2Button = Button(t, "Tower2Button", 0, 2);
            tile.tower3Button = Button(t, "Tower3Button", 1.5f, 2);
            tile.backButton = Button(t, "BackButton", 0, 3.5f);
            tile.powerButton = Button(t, "PowerButton", 0, 3);
        }
        for (int ring = 1; ring <= 3; ring++)
        {
            GameObject o = Make("OrbitTile", grid, new Vector3());
            OrbitTile orbitTile = o.AddComponent<OrbitTile>();
            orbitTile.ringIndex = ring;
            o.AddComponent<MeshRenderer>().material = new Material("Orbit");
            o.AddComponent<Collider>();
            orbitTile.selectedBgMaterial = new Material("OrbitSelected");
            orbitTile.satellite1Prefab = satellites[0];
            orbitTile.satellite2Prefab = satellites[1];
            orbitTile.satellite3Prefab = satellites[2];
            orbitTile.satellite1Button = Button(o, "Satellite1Button", -2, 6 + 4 * ring);
            orbitTile.satellite2Button = Button(o, "Satellite2Button", 0, 6 + 4 * ring);
            orbitTile.satellite3Button = Button(o, "Satellite3Button", 2, 6 + 4 * ring);
        }

        Planet("Planet2", sun.transform, new Vector3(80, -120, 0), explosion).AddComponent<KeepUp>();

        ResourceManager rm = Make("ResourceManager", null, new Vector3(), "ResourceManager").AddComponent<ResourceManager>();
        rm.money = 500;
        rm.moneyText = Make("MoneyText", null, new Vector3()).AddComponent<TextMesh>();
        rm.powerText = Make("PowerText", null, new Vector3()).AddComponent<TextMesh>();

        GameObject meteor = Prefab("Meteor");
        meteor.tag = "Meteor";
        meteor.AddComponent<Meteor>().explosion = explosion;
        meteor.AddComponent<Rigidbody>();
        meteor.AddComponent<Collider>().radius = 1;
        meteor.AddComponent<Restrict2dMovement>();
        Make("Mesh", meteor.transform, new Vector3()).AddComponent<MeshRenderer>();
        Make("Trail", meteor.transform, new Vector3()).AddComponent<ParticleSystem>();
        MeteorManager meteors = Make("MeteorManager", null, new Vector3()).AddComponent<MeteorManager>();
        meteors.meteorPrefabs = new GameObject[] { meteor };
        meteors.maxMeteors = 20;

        GameObject cam = Make("Main Camera", null, new Vector3(), "MainCamera");
        cam.AddComponent<Camera>();
        CameraControls controls = cam.AddComponent<CameraControls>();
        controls.distances = new float[] { 20, 40, 80 };
        controls.zoomCurve = AnimationCurve.Linear(0, 0, 1, 1);
        controls.slideCurve = AnimationCurve.Linear(0, 0, 1, 1);
        controls.centerTarget = main;

        Make("TileManager", null, new Vector3()).AddComponent<TileManager>().buildings = new TileBuildingBase[] { city, powerplant, towers[0], towers[1], towers[2] };
    }

    static GameObject Make(string name, Transform parent, Vector3 localPosition, string tag = "Untagged")
    {
        GameObject g = new GameObject(name);
        g.tag = tag;
        g.transform.parent = parent;
        g.transform.localPosition = localPosition;
        return g;
    }

    static GameObject Prefab(string name)
    {
        GameObject g = new GameObject(name);
        Engine.MakePrefab(g);
        return g;
    }

    static GameObject Planet(string name, Transform parent, Vector3 position, GameObject explosion)
    {
        GameObject g = Make(name, parent, new Vector3(), "Planet");
        g.transform.position = position;
        Planet planet = g.AddComponent<Planet>();
        planet.health = 10;
        planet.explosion = explosion;
        planet.planetMaterials = new Material[] { new Material("PlanetA"), new Material("PlanetB") };
        planet.damageMaterials = new Material[] { new Material("Damage1"), new Material("Damage2"), new Material("Damage3"), new Material("Damage4") };
        g.AddComponent<MeshRenderer>();
        g.AddComponent<Collider>().radius = 5;
        g.AddComponent<AudioSource>();
        g.AddComponent<PlaySoundOnCollider>();
        GameObject clickSphere = Make("ClickSphere", g.transform, new Vector3());
        clickSphere.AddComponent<PlanetClickSphere>();
        clickSphere.AddComponent<Collider>().radius = 6;
        Make("TileGrid", g.transform, new Vector3()).AddComponent<TileGrid>();
        return g;
    }

    // A button on a tile or an orbit slot, with its price label.
    static GameObject Button(GameObject tile, string name, float x, float y)
    {
        GameObject b = Make(name, tile.transform, new Vector3(x, y, 0));
        b.AddComponent<TileButton>().buttonName = name;
        b.AddComponent<ButtonPresenter>();
        b.AddComponent<MeshRenderer>();
        b.AddComponent<Collider>();
        Make("Label", b.transform, new Vector3()).AddComponent<TextMesh>();
        return b;
    }

    static T Building<T>(string name, int moneyCost) where T : TileBuildingBase, new()
    {
        GameObject g = Prefab(name);
        g.transform.localPosition = new Vector3(0, 1.5f, 0);
        T building = g.AddComponent<T>();
        building.moneyCost = moneyCost;
        building.damageToPlanetOnDeath = 3;
        building.damageToPlanetMoneyOnDeath = 0.1f;
        g.AddComponent<MeshRenderer>().material = new Material(name);
        g.AddComponent<Collider>().radius = 1;
        return building;
    }

    static TileTowerBase Tower(string name, int moneyCost, int powerCost, float pulsePower, Material overlay)
    {
        TileTowerBase tower = Building<TileTowerBase>(name, moneyCost);
        tower.gameObject.tag = "Tower";
        tower.powerCost = powerCost;
        tower.pulsePower = pulsePower;
        tower.normalMaterial = tower.renderer.material;
        tower.poweredOverlay = overlay;
        // The field's forward is the tower's up, away from the planet.
        GameObject pulse = Make("Pulse", tower.transform, new Vector3());
        pulse.transform.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
        tower.pulse = pulse.AddComponent<ParticleSystem>();
        pulse.AddComponent<PulseEmittor>();
        Collider field = pulse.AddComponent<Collider>();
        field.isTrigger = true;
        field.radius = 8;
        pulse.AddComponent<AudioSource>();
        pulse.AddComponent<PlaySoundOnTrigger>();
        return tower;
    }

    static GameObject Satellite(string name, int moneyCost, float push, bool kill, int collisionsUntilDisable)
    {
        GameObject g = Prefab(name);
        g.AddComponent<Satellite>().moneyCost = moneyCost;
        g.AddComponent<Collider>().radius = 1;
        GameObject e = Make("Effect", g.transform, new Vector3());
        SatelliteEffect effect = e.AddComponent<SatelliteEffect>();
        effect.pushMeteorsPower = push;
        effect.killMeteors = kill;
        effect.numOfMeteorCollisionsUntilDisable = collisionsUntilDisable;
        e.AddComponent<ParticleSystem>();
        Collider field = e.AddComponent<Collider>();
        field.isTrigger = true;
        field.radius = 4;
        return g;
    }
}
