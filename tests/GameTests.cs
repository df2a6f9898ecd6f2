using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, then the rules they rest on; each runs the level that example/ builds on
/// the engine's stand-in, with input given as a player gives it. One class, so the tests never share a frame.
/// </summary>
public class GameTests
{
    /// <summary>
    /// main and other are the first two objects tagged Planet; like every field here they are
    /// static, so each test must call Gameplay first or it would act on the previous test's
    /// objects.
    /// </summary>
    static Planet main;
    static Planet other;
    static ResourceManager rm;
    /// <summary>
    /// tiles and slots hold every Tile and OrbitTile under main, in the order
    /// GetComponentsInChildren returns them, so an index such as tiles[4] names the same place only
    /// while that order holds.
    /// </summary>
    static Tile[] tiles;
    static OrbitTile[] slots;

    static void Gameplay()
    {
        // The seed is fixed before Load, so random calls made while the level starts, such as
        // meteor spawns, follow the same sequence on every run.
        Random.seed = 1;
        Levels.Load("gameplay");
        // Starts everything and lets the camera's first zoom finish, well before the first pulse.
        Levels.Run(20);
        GameObject[] planets = GameObject.FindGameObjectsWithTag("Planet");
        // The tests take planets[0] as the planet that starts as main; the camera test checks this
        // by asserting that its click sphere starts disabled.
        main = planets[0].GetComponent<Planet>();
        other = planets[1].GetComponent<Planet>();
        rm = Object.FindObjectOfType<ResourceManager>();
        tiles = main.GetComponentsInChildren<Tile>();
        slots = main.GetComponentsInChildren<OrbitTile>();
    }

    static void Press(KeyCode key)
    {
        // The key is held for exactly one frame and then cleared, so a key-down is seen once and
        // later Run calls don't see it still held.
        Engine.keys.Add(key);
        Levels.Run(1);
        Engine.keys.Clear();
    }

    static void RunUntil(System.Func<bool> done)
    {
        // The loop runs one frame at a time for at most 500 frames and stops as soon as done is
        // true; the assert after it fails the test if the condition never came true, so a caller
        // can rely on it holding on return.
        for (int i = 0; i < 500 && !done(); i++)
        {
            Levels.Run(1);
        }
        Assert.True(done());
    }

    static Meteor Drop(Vector3 at)
    {
        // The meteor is made directly from the first prefab rather than through the manager's own
        // spawning, so a test can place a hit exactly; it moves or collides only once frames are
        // run.
        GameObject prefab = Object.FindObjectOfType<MeteorManager>().meteorPrefabs[0];
        return ((GameObject)Object.Instantiate(prefab, at, Quaternion.identity)).GetComponent<Meteor>();
    }

    static Meteor FirstMeteor()
    {
        // This waits up to 500 frames for the level to spawn a meteor itself, then returns
        // whichever tagged meteor is found first.
        RunUntil(() => GameObject.FindGameObjectWithTag("Meteor") != null);
        return GameObject.FindGameObjectWithTag("Meteor").GetComponent<Meteor>();
    }

    static bool Shown(GameObject button)
    {
        // A button counts as shown exactly when its collider is enabled; its renderer is never
        // checked.
        return button.GetComponent<Collider>().enabled;
    }

    static int Price(GameObject button)
    {
        // int.Parse throws a FormatException if the label holds anything but an integer, such as a
        // currency sign.
        return int.Parse(button.GetComponentInChildren<TextMesh>().text);
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // The vectors must lie within 0.1 units of each other, and both are put in the failure
        // message.
        Assert.True(Vector3.Distance(expected, actual) < 0.1f, expected + " != " + actual);
    }

    [Fact]
    public void HoldingTheMouseOnTheTitleLoadsGameplay()
    {
        Levels.Load("title");
        Levels.Run(1);
        Assert.Equal("title", Application.loadedLevelName);
        // Holding the mouse for one frame on the title is enough to switch the loaded level.
        Engine.mouseButton = true;
        Levels.Run(1);
        Assert.Equal("gameplay", Application.loadedLevelName);
    }

    [Fact]
    public void QZoomsOutOneStepAndTheAxesPanSlowerWhenFar()
    {
        Gameplay();
        CameraControls cc = Camera.main.GetComponent<CameraControls>();
        Press(KeyCode.Q);
        Levels.Run(10);
        // One Q press raises the index from its starting step 1 to 2, and ten frames let z settle
        // at -80.
        Assert.Equal(2, cc.distanceIndex);
        Assert.Equal(-80, cc.transform.localPosition.z, 3);
        float x = cc.transform.position.x;
        Engine.axes["Horizontal"] = 1;
        Levels.Run(1);
        // With Horizontal at 1 for one frame, x moves by 0.02 * 10 / 81, about 0.00247, checked to
        // five places.
        Assert.Equal(x + 0.02f * 10 / 81, cc.transform.position.x, 5);
    }

    [Fact]
    public void ZoomClampsAtBothEndsKeepsARunningZoomAndDividesByPlanetSize()
    {
        Gameplay();
        CameraControls cc = Camera.main.GetComponent<CameraControls>();
        main.planetSize = 2;
        Press(KeyCode.Q);
        // E comes one frame after Q, while that zoom is still running, so it is ignored and the
        // index stays 2; at planet size 2 the -80 of the other test halves to -40.
        Press(KeyCode.E);
        Levels.Run(10);
        Assert.Equal(2, cc.distanceIndex);
        Assert.Equal(-40, cc.transform.localPosition.z, 3);
        Press(KeyCode.Q);
        // Q at step 2 starts no zoom, so 2 is the top step.
        Assert.False(cc.zooming);
        // From step 2, two E presses reach step 0 and the third checks the bottom clamp; z is then
        // -10, half of -20.
        for (int i = 0; i < 3; i++)
        {
            Press(KeyCode.E);
            Levels.Run(10);
        }
        Assert.Equal(0, cc.distanceIndex);
        Assert.Equal(-10, cc.transform.localPosition.z, 3);
        Press(KeyCode.Q);
        Levels.Run(10);
        Assert.Equal(1, cc.distanceIndex);
    }

    [Fact]
    public void ClickingAnotherPlanetSlidesTheCameraThere()
    {
        Gameplay();
        Collider mainSphere = main.GetComponentInChildren<PlanetClickSphere>().collider;
        Collider otherSphere = other.GetComponentInChildren<PlanetClickSphere>().collider;
        Assert.False(mainSphere.enabled);
        // With other at size 2, step 1's -40 halves to the -20 expected once the camera has moved
        // there.
        other.planetSize = 2;
        Levels.Click(otherSphere.gameObject);
        Levels.Run(70);
        Transform cam = Camera.main.transform;
        Assert.Equal(other.transform, cam.parent);
        Near(new Vector3(0, 0, -20), cam.localPosition);
        Assert.True(other.mainPlanet && !main.mainPlanet);
        // The click spheres swap, so only the planet that is not main can be clicked.
        Assert.True(mainSphere.enabled && !otherSphere.enabled);
        // Clicking the planet's own object, not its sphere, is enough to move the camera back.
        Levels.Click(main.gameObject);
        Levels.Run(70);
        Assert.Equal(main.transform, cam.parent);
        Assert.True(main.mainPlanet && !other.mainPlanet);
    }

    [Fact]
    public void ATilesMenuBuildsACopyForTheLabelsPriceAndHidesFiveStepsAfterTheHover()
    {
        Gameplay();
        Tile tile = tiles[0];
        Levels.Hover(tile.gameObject);
        Assert.Equal(tile.selectedMaterial, tile.renderer.material);
        // Hovering a tile selects its material and shows only the three top-level buttons; the
        // tower choices stay hidden until the tower button is clicked.
        Assert.True(Shown(tile.towerButton) && Shown(tile.cityButton) && Shown(tile.powerplantButton) && !Shown(tile.tower1Button));
        Levels.Click(tile.towerButton);
        Assert.True(Shown(tile.tower1Button) && Shown(tile.tower3Button) && Shown(tile.backButton) && !Shown(tile.cityButton));
        Levels.Click(tile.backButton);
        Assert.True(Shown(tile.cityButton) && !Shown(tile.tower1Button));
        int money = rm.money;
        Levels.Click(tile.cityButton);
        // The city's Start counts once at placement as if a pulse had arrived.
        Assert.Equal(money - Price(tile.cityButton) + 20, rm.money);
        // The placed entity is a new instance parented to the tile, not the prefab itself.
        Assert.NotEqual(tile.cityPrefab, tile.tileEntity.gameObject);
        Assert.Equal(tile.transform, tile.tileEntity.transform.parent);
        Assert.False(Shown(tile.cityButton));

        Levels.Hover(tiles[1].gameObject);
        // With the pointer cleared, the menu still shows after four frames and is gone after the
        // fifth.
        Engine.pointer = null;
        Levels.Run(4);
        Assert.True(Shown(tiles[1].cityButton));
        Levels.Run(1);
        Assert.False(Shown(tiles[1].cityButton));
    }

    [Fact]
    public void ShortMoneyBuysNothingAndShortPowerPowersNothing()
    {
        Gameplay();
        Levels.Build(tiles[0], tiles[0].towerButton, tiles[0].tower1Button);
        TileTowerBase tower = (TileTowerBase)tiles[0].tileEntity;
        Assert.False(tower.powered);
        // Five frames is the menu's hide delay from the tile-menu test, so the first build's menu
        // has closed before the tile is used again.
        Levels.Run(5);
        Levels.Build(tiles[0], tiles[0].powerButton);
        Assert.False(tower.powered);
        // With no power plant, available power is 0, so the power button cannot power the tower.
        Assert.Equal(0, rm.availablePower);

        rm.money = 99;
        Levels.Build(tiles[1], tiles[1].cityButton);
        Levels.Build(slots[0], slots[0].satellite2Button);
        Assert.True(tiles[1].IsEmpty() && slots[0].IsEmpty());
        // At 99 neither the city nor the second satellite is bought: both places stay empty and no
        // money is taken.
        Assert.Equal(99, rm.money);
    }

    [Fact]
    public void ThePowerButtonTogglesATowersPowerOverlayAndCost()
    {
        Gameplay();
        Levels.Build(tiles[0], tiles[0].powerplantButton);
        Levels.Build(tiles[1], tiles[1].towerButton, tiles[1].tower1Button);
        TileTowerBase tower = (TileTowerBase)tiles[1].tileEntity;
        Assert.True(tower.powered);
        // One plant gives 10 power and a powered tower takes 3, leaving 7.
        Assert.Equal(7, rm.availablePower);
        Assert.Contains(tower.poweredOverlay, tower.renderer.materials);
        Levels.Run(5);
        Levels.Build(tiles[1], tiles[1].powerButton);
        Assert.False(tower.powered);
        Assert.Equal(10, rm.availablePower);
        Assert.DoesNotContain(tower.poweredOverlay, tower.renderer.materials);
        // A plain click works here because the menu opened by the Build just before is still
        // shown.
        Levels.Click(tiles[1].powerButton);
        Assert.True(tower.powered);
        Assert.Equal(7, rm.availablePower);
    }

    [Fact]
    public void BuyingASatelliteTakesItsPriceAndTheOccupiedSlotSpins()
    {
        Gameplay();
        Levels.Hover(slots[0].gameObject);
        Assert.True(Shown(slots[0].satellite1Button) && Shown(slots[0].satellite3Button));
        int money = rm.money;
        Levels.Click(slots[0].satellite1Button);
        Assert.Equal(money - Price(slots[0].satellite1Button), rm.money);
        // The new satellite sits at the position of satellite2Button.
        Near(slots[0].satellite2Button.transform.position, slots[0].satellite.transform.position);
        Assert.False(Shown(slots[0].satellite1Button));
        Levels.Build(slots[1], slots[1].satellite1Button);
        float ring1 = slots[0].transform.localRotation.eulerAngles.z;
        float ring2 = slots[1].transform.localRotation.eulerAngles.z;
        Levels.Run(10);
        // Over ten frames the first ring turns +3 degrees (0.3 per frame) and the second -1.5
        // (0.15 per frame in the other direction).
        Assert.Equal(ring1 + 3, slots[0].transform.localRotation.eulerAngles.z, 2);
        Assert.Equal(ring2 - 1.5, slots[1].transform.localRotation.eulerAngles.z, 2);

        // A button without a price label still sends its click to the orbit slot.
        GameObject unlabelled = new GameObject("Satellite1Button");
        // Parenting under slots[2] is what routes the click to that slot; the button has no
        // TextMesh child, so no price label.
        unlabelled.transform.parent = slots[2].transform;
        unlabelled.AddComponent<TileButton>().buttonName = "Satellite1Button";
        unlabelled.AddComponent<Collider>();
        Levels.Click(unlabelled);
        Assert.False(slots[2].IsEmpty());
    }

    [Fact]
    public void ASatelliteSurvivesOneHitFewerThanItsHealthAndItsSlotTurnsBack()
    {
        Gameplay();
        Levels.Build(slots[0], slots[0].satellite1Button);
        Satellite satellite = slots[0].satellite;
        // With health 3, say, the loop drops meteors for hits 3 and 2, one per frame, and the
        // satellite survives both; the third drop destroys it.
        for (int hits = satellite.health; hits > 1; hits--)
        {
            Drop(satellite.transform.position);
            Levels.Run(1);
        }
        Assert.False(slots[0].IsEmpty());
        Drop(satellite.transform.position);
        Levels.Run(1);
        // satellite == null is true because Unity's equality treats a destroyed object as null;
        // the emptied slot's rotation returns to 0.
        Assert.True(slots[0].IsEmpty() && satellite == null);
        Assert.Equal(0, slots[0].transform.localRotation.eulerAngles.z, 3);
    }

    [Fact]
    public void APulsePaysOutChargesPoweredTowersStartsEffectsAndLightsTiles()
    {
        Gameplay();
        Levels.Build(tiles[0], tiles[0].cityButton);
        Levels.Build(tiles[1], tiles[1].powerplantButton);
        Levels.Build(tiles[2], tiles[2].towerButton, tiles[2].tower1Button);
        Levels.Build(slots[0], slots[0].satellite1Button);
        ParticleSystem pulse = ((TileTowerBase)tiles[2].tileEntity).pulse;
        ParticleSystem effect = slots[0].satellite.GetComponentInChildren<SatelliteEffect>().GetComponent<ParticleSystem>();
        int money = rm.money;
        int ore = main.oreMoney;
        // Waiting for the tower's pulse to play marks the moment the pulse arrives.
        RunUntil(() => pulse.isPlaying);
        Assert.Equal(money + 20, rm.money);
        // The city's pulse adds 20 money and takes 20 ore from main.
        Assert.Equal(ore - 20, main.oreMoney);
        Assert.Equal(7, rm.availablePower);
        Assert.Equal(10, rm.totalPower);
        Assert.True(effect.isPlaying);
        Assert.True(main.GetComponentInChildren<PlaySoundOnPulseStart>().audio.isPlaying);
        Assert.Equal(tiles[0].selectedBgMaterial, tiles[0].bgTile.renderer.material);
        // The money and power labels update one frame after the pulse.
        Levels.Run(1);
        Assert.Equal("Money: $" + rm.money, rm.moneyText.text);
        Assert.Equal("Power: 7/10", rm.powerText.text);
        RunUntil(() => !pulse.isPlaying);
        Assert.False(effect.isPlaying);
        // When the pulse ends, the satellite effect stops and the tile's background material
        // changes back.
        Assert.NotEqual(tiles[0].selectedBgMaterial, tiles[0].bgTile.renderer.material);
    }

    [Fact]
    public void APowerDeficitDepowersEachPoweredTowerItTakes()
    {
        Gameplay();
        Levels.Build(tiles[0], tiles[0].powerplantButton);
        Levels.Build(tiles[1], tiles[1].towerButton, tiles[1].tower1Button);
        Levels.Build(tiles[2], tiles[2].towerButton, tiles[2].tower1Button);
        TileTowerBase first = (TileTowerBase)tiles[1].tileEntity;
        TileTowerBase second = (TileTowerBase)tiles[2].tileEntity;
        Assert.True(first.powered && second.powered);
        // The meteor starts 1.5 units above the plant along the tile's up, so it falls onto the
        // plant.
        Drop(tiles[0].tileEntity.transform.position + tiles[0].transform.up * 1.5f);
        Levels.Run(100);
        Assert.True(tiles[0].IsEmpty());
        Assert.False(first.powered || second.powered);
        // Losing the plant leaves both towers unpowered, and available power stops at 0 instead of
        // going below it.
        Assert.Equal(0, rm.availablePower);
    }

    [Fact]
    public void MeteorsSpawnUnderTheCapWithAWarningAndFallTowardsThePlanets()
    {
        Gameplay();
        // A cap of 1 makes the first spawned meteor the only one in play.
        Object.FindObjectOfType<MeteorManager>().maxMeteors = 1;
        Meteor meteor = FirstMeteor();
        Assert.Equal(meteor, main.GetComponentInChildren<Warning>().meteor);
        meteor.transform.position = new Vector3(0, 30, 5);
        meteor.rigidbody.velocity = new Vector3(0, 0, 0);
        Levels.Run(50);
        Assert.True(meteor.transform.position.y < 29);
        // A meteor placed at z 5 is pulled to z exactly 0, and its facing follows its velocity.
        Assert.Equal(0, meteor.transform.position.z);
        Near(Vector3.Normalize(meteor.rigidbody.velocity), meteor.transform.forward);
        Levels.Run(300);
        Assert.True(GameObject.FindGameObjectsWithTag("Meteor").Length <= 1);
    }

    [Fact]
    public void AMeteorHittingABuildingDamagesThePlanetAndClearsTheTile()
    {
        Gameplay();
        Levels.Build(tiles[0], tiles[0].cityButton);
        GameObject city = tiles[0].tileEntity.gameObject;
        Meteor meteor = Drop(city.transform.position + tiles[0].transform.up * 1.5f);
        Levels.Run(1);
        Assert.True(meteor.dead);
        Assert.Equal(7, main.health);
        // 4980 is the ore left after the city's placement pulse, and 498 is a tenth of it; health
        // drops from 10 to 7.
        Assert.Equal(4980 - 498, main.oreMoney);
        Assert.True(tiles[0].IsEmpty() && city == null);
    }

    [Fact]
    public void ADeadMeteorSparesBuildingsOtherHitsJustExplodeAndOnlyMeteorsSound()
    {
        Gameplay();
        Levels.Build(tiles[0], tiles[0].cityButton);
        Meteor dead = Drop(tiles[0].tileEntity.transform.position + tiles[0].transform.up * 1.5f);
        // Die is called before any frame runs, so the meteor is already dead when it reaches the
        // city.
        dead.Die();
        Levels.Run(1);
        Assert.False(tiles[0].IsEmpty());
        Assert.Equal(10, main.health);

        // This meteor starts where it hits main with nothing built: it explodes and main plays its
        // sound, but health stays 10.
        Meteor bare = Drop(new Vector3(4.8f, 2.75f, 0));
        // A plain rigidbody reaching other is not a meteor, so other stays silent.
        GameObject ball = new GameObject("Ball");
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Collider>();
        ball.transform.position = other.transform.position;
        Levels.Run(1);
        Assert.True(bare.dead && main.audio.isPlaying);
        Assert.Equal(10, main.health);
        Assert.False(other.audio.isPlaying);
    }

    [Fact]
    public void DamageAddsAMaterialByHealthLostAndADyingMainPlanetHandsTheCameraOn()
    {
        Gameplay();
        // Damage of 0 adds no material, leaving only the base one.
        main.Damage(0);
        Assert.Single(main.renderer.materials);
        main.Damage(5);
        main.Damage(3);
        // After damage of 5 and then 3, the base material is followed by damageMaterials[2] and
        // [3].
        Assert.Equal(new[] { main.damageMaterials[2], main.damageMaterials[3] }, main.renderer.materials.Skip(1));
        main.DamageMoney(0.0003f);
        // A fraction this small still takes one ore, leaving 4999.
        Assert.Equal(4999, main.oreMoney);
        // These 2 bring the damage to 10, the full health seen in other tests: the camera moves to
        // other at once, and main is gone 30 frames later.
        main.Damage(2);
        Assert.Equal(other.transform, Camera.main.transform.parent);
        Assert.True(main.audio.isPlaying);
        Levels.Run(30);
        Assert.True(main == null && other.mainPlanet);
    }

    [Fact]
    public void WithNoPlanetLeftTheGameEnds()
    {
        Gameplay();
        other.Damage(10);
        Levels.Run(30);
        Assert.True(other == null && main.mainPlanet);
        main.Damage(10);
        // The game-over load comes after 400 frames and by 430, once both planets are gone.
        Levels.Run(400);
        Assert.Equal("gameplay", Application.loadedLevelName);
        Levels.Run(30);
        Assert.Equal("gameover", Application.loadedLevelName);
    }

    [Fact]
    public void APoweredTowersPulseAndSatelliteEffectsPushOrKillMeteors()
    {
        Gameplay();
        Levels.Build(tiles[0], tiles[0].powerplantButton);
        Levels.Build(tiles[4], tiles[4].towerButton, tiles[4].tower1Button);
        Levels.Build(slots[0], slots[0].satellite2Button);
        TileTowerBase tower = (TileTowerBase)tiles[4].tileEntity;
        RunUntil(() => tower.pulse.isPlaying);
        Vector3 up = tiles[4].transform.up;
        // This meteor starts 5 units above the tower along the tile's up, inside the pulse, and is
        // pushed outward faster than 10; the one 3 units beside the satellite is killed instead.
        Meteor pushed = Drop(tower.transform.position + up * 5);
        Meteor killed = Drop(slots[0].satellite.transform.position + new Vector3(3, 0, 0));
        Levels.Run(2);
        Assert.True(Vector3.Dot(pushed.rigidbody.velocity, up) > 10);
        Assert.True(tower.pulse.GetComponent<AudioSource>().isPlaying);
        Assert.True(killed.dead && !pushed.dead);
    }

    [Fact]
    public void ASatelliteEffectGoesOfflineAtItsLimitUntilTheNextPulse()
    {
        Gameplay();
        Levels.Build(slots[0], slots[0].satellite3Button);
        ParticleSystem effect = slots[0].satellite.GetComponentInChildren<SatelliteEffect>().GetComponent<ParticleSystem>();
        RunUntil(() => effect.isPlaying);
        // Two meteors in one frame are enough to take this effect offline.
        Drop(effect.transform.position + new Vector3(3, 0, 0));
        Drop(effect.transform.position + new Vector3(3, 0, 0));
        Levels.Run(1);
        Assert.False(effect.isPlaying);
        Meteor late = Drop(effect.transform.position + new Vector3(3, 0, 0));
        Levels.Run(2);
        // A meteor arriving while the effect is offline isn't pushed past 10 along x; after the
        // next pulse a new one is.
        Assert.True(late.rigidbody.velocity.x < 10);
        RunUntil(() => effect.isPlaying);
        Meteor next = Drop(effect.transform.position + new Vector3(3, 0, 0));
        Levels.Run(2);
        Assert.True(next.rigidbody.velocity.x > 10);
    }

    [Fact]
    public void AWarningFacesItsMeteorAndGoesWhenTheMeteorDies()
    {
        Gameplay();
        Meteor meteor = FirstMeteor();
        Warning warning = main.GetComponentInChildren<Warning>();
        Levels.Run(1);
        // After one frame the warning faces its meteor.
        Near(Vector3.Normalize(meteor.transform.position - warning.transform.position), warning.transform.forward);
        meteor.Die();
        Levels.Run(1);
        Assert.True(warning == null);
    }

    [Fact]
    public void AWarningsMaterialRisesAsItsMeteorNears()
    {
        Gameplay();
        Meteor meteor = FirstMeteor();
        Warning warning = main.GetComponentInChildren<Warning>();
        // Moving the meteor to y 100, 45 and 30 must switch the warning to its first, second and
        // third material in turn.
        foreach (var band in new[] { new { distance = 100f, level = warning.level1Warning }, new { distance = 45f, level = warning.level2Warning }, new { distance = 30f, level = warning.level3Warning } })
        {
            meteor.transform.position = new Vector3(0, band.distance, 0);
            Levels.Run(1);
            Assert.Equal(band.level, warning.renderer.material);
        }
    }

    [Fact]
    public void OrbitorsButtonsKeepUpAndLookAtHoldTheirMotion()
    {
        Gameplay();
        Transform sun = GameObject.FindGameObjectWithTag("Sun").transform;
        Vector3 before = other.transform.position - sun.position;
        Levels.Run(40);
        Vector3 after = other.transform.position - sun.position;
        // other stays 80 units from the sun, and in 40 frames its angle grows by 40 * 10 / 80 = 5
        // degrees, 0.125 per frame.
        Assert.Equal(80, Vector3.Distance(other.transform.position, sun.position), 2);
        double turned = System.Math.Atan2(after.y, after.x) - System.Math.Atan2(before.y, before.x);
        Assert.Equal(40 * 10.0 / 80, turned * 180 / System.Math.PI, 3);
        Near(Vector3.up, other.transform.up);
        // The city button keeps the fixed rotation Euler(90, 180, 0) however the planet moves.
        Quaternion fixedAngle = Quaternion.Euler(new Vector3(90, 180, 0));
        Near(fixedAngle * Vector3.up, tiles[1].cityButton.transform.up);
        Near(fixedAngle * new Vector3(0, 0, 1), tiles[1].cityButton.transform.forward);

        // Console output is captured so that a warning made on its own, outside the manager's
        // spawning, is checked to run one frame without logging an exception.
        System.IO.StringWriter log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        Object.Instantiate(main.GetComponentInChildren<WarningManager>().warningPrefab);
        Levels.Run(1);
        Assert.DoesNotContain("Exception", log.ToString());
    }
}
