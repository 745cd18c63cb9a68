/*
 * xUnit tests that run the game's components on the stub engine and check the results by scene
 * index, saved PlayerPrefs values, health and positions. Each test builds its objects by hand,
 * often through Program's builders, and advances time with Engine.Step at 0.02 seconds per call.
 * The stubs keep their state in statics (the object list, prefs, input values and the console), so
 * the assembly turns off parallel runs. Before each test, the constructor resets the scene and
 * prefs and captures console output.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Advertisements;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    private readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        // Loading scene 0 destroys whatever an earlier test left in the scene list.
        SceneManager.LoadScene(0);
        PlayerPrefs.DeleteAll();
        Console.SetOut(log);
    }

    private static int Scene => SceneManager.GetActiveScene().buildIndex;

    private static void Steps(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Step();
        }
    }

    private static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"{expected} != {actual}");
    }

    /// <summary>
    /// Only _androidGameId is set. The expected failure on iPhone means the id ADS passes there is
    /// null or empty, the only case in which the stub Advertisement fails.
    /// </summary>
    [Theory]
    [InlineData(RuntimePlatform.Android, "complete.")]
    [InlineData(RuntimePlatform.IPhonePlayer, "Failed: INVALID_ARGUMENT - ")]
    public void AdsStartUpInitializesWithThePlatformsIdInTestMode(RuntimePlatform platform, string logged)
    {
        Application.platform = platform;
        GameObject go = new GameObject();
        go.SetActive(false);
        Engine.Set(go.AddComponent<ADS>(), "_androidGameId", "5012345");
        go.SetActive(true);
        Assert.Contains("Unity Ads initialization " + logged, log.ToString(), StringComparison.OrdinalIgnoreCase);
        Assert.True(Advertisement.testMode);
    }

    [Fact]
    public void MissionOneIsWonByShootingTheEnemyFromTheMenu()
    {
        MissionUnlock menu = Program.BuildMenu();
        Steps(1);
        // Loading the level destroys the menu, so the mission is built afterwards.
        menu.LoadLevel(1);
        (Movement player, AIMovement enemy) = Program.BuildMission();
        InputSystem.Set("<Gamepad>/buttonSouth", 1f);
        Steps(100);
        // Input values are static and outlive the test, so the button is released here.
        InputSystem.Set("<Gamepad>/buttonSouth", 0f);
        // After 100 steps (2 seconds) the enemy is beaten: the scene is 6, Mission is unlocked to
        // 2, and the player's health is still 400.
        Assert.Equal((6, 2, 400f), (Scene, PlayerPrefs.GetInt("Mission"), player.health));
        Assert.True(enemy.health <= 0);
    }

    [Fact]
    public void EnemyHeadsForThePlayerFacesItSmokesAndFiresEveryFourHundredSteps()
    {
        (Movement player, AIMovement enemy) = Program.BuildMission();
        Transform body = enemy.transform.GetChild(0);
        // Agent speed 3.5 at 0.02 s per step moves 0.07 per step, so two steps bring the enemy
        // from x -30 to -29.86, toward the player at the origin.
        Steps(2);
        Assert.Equal((false, 100f, 3.5f), (enemy.smoke.activeSelf, enemy.health, MathF.Round(enemy.mainBooster.startLifetime, 2)));
        Near(new Vector3(-29.86f, 0, 0), enemy.transform.position);
        Assert.Equal(9.604f, body.position.y, 3);
        // The body's -right must be the unit vector pointing toward the player.
        Near((player.transform.position - body.position) * (1 / Vector3.Distance(player.transform.position, body.position)), -body.right);
        // The test expects the later -40 to destroy the ship, which fits health being held at 100
        // before the -60 takes it to 40.
        enemy.ChangeHealth(1000);
        enemy.ChangeHealth(-60);
        // After 2 + 397 steps the player is still at 400. The 400th step fires and takes 40,
        // leaving 360.
        Steps(397);
        Assert.Equal((true, 400f), (enemy.smoke.activeSelf, player.health));
        Steps(1);
        Assert.Equal(360, player.health);
        enemy.ChangeHealth(-40);
        Steps(1);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
    }

    [Fact]
    public void PlayerShipMovesTurnsShowsHealthAndLosesAtZero()
    {
        PlayerPrefs.SetInt("Mission", 1);
        SceneManager.LoadScene(1);
        Movement player = Program.BuildMission().Item1;
        // Left stick x 1 at speed 10 for one 0.02 s step moves the ship 0.2, which the test
        // expects along -y.
        InputSystem.Set("<Gamepad>/leftStick", new Vector2 { x = 1 });
        InputSystem.Set("<Gamepad>/rightStick", new Vector2 { x = 45 });
        InputSystem.Set("<Gamepad>/rightTrigger", 45f);
        Steps(1);
        InputSystem.Set("<Gamepad>/leftStick", new Vector2());
        InputSystem.Set("<Gamepad>/rightStick", new Vector2());
        InputSystem.Set("<Gamepad>/rightTrigger", 0f);
        Near(new Vector3(0, -0.2f, 0), player.transform.position);
        // right turning from (1,0,0) to (0,0,-1) is a 90 degree turn about y.
        Near(new Vector3(0, 0, -1), player.transform.right);
        Assert.Equal(10, player.mainBooster.startLifetime, 3);
        // The text still reads 400 after +50, so health is held at 400.
        player.ChangeHealth(50);
        Steps(1);
        Assert.Equal("400", player.Htext.text);
        player.ChangeHealth(-400);
        Steps(1);
        // Losing sends the game to scene 5 and saves the lost scene, 1, as CurrLevelIndex.
        Assert.Equal((5, 1), (Scene, PlayerPrefs.GetInt("CurrLevelIndex")));
    }

    [Fact]
    public void VoiceOverDucksTheMusicAndStoppingRestoresIt()
    {
        AudioMenuPlay menu = new GameObject().AddComponent<AudioMenuPlay>();
        (menu.music, menu.VA) = (menu.gameObject.AddComponent<AudioSource>(), menu.gameObject.AddComponent<AudioSource>());
        AudioClip clip = new AudioClip();
        menu.VAPlay(clip);
        // Playing the voice-over lowers the music to 0.1, and stopping it restores 1.
        Assert.Equal((0.1f, clip, true), (menu.music.volume, menu.VA.clip, menu.VA.isPlaying));
        menu.StopVA();
        Assert.Equal((1f, false), (menu.music.volume, menu.VA.isPlaying));
    }

    [Fact]
    public void BulletFliesItsWayAndItsHitOnAMotherShipsChildTakesTenAndOnBallWins()
    {
        Bullet bullet = new GameObject().AddComponent<Bullet>();
        bullet.SetDirection(new Vector3(0, 0, 1));
        Steps(1);
        // One 0.02 s step moves the bullet 2 units along its direction.
        Near(new Vector3(0, 0, 2), bullet.transform.position);
        MotherShip mother = new GameObject().AddComponent<MotherShip>();
        GameObject hull = new GameObject { tag = "MotherShip" };
        hull.transform.parent = mother.transform;
        new GameObject().AddComponent<GlobalGameManager>();
        // The hull has no MotherShip component, so the 10 damage lands on its parent, and the
        // bullet is gone afterwards.
        bullet.gameObject.SendMessage("OnCollisionEnter", new Collision(hull));
        Assert.Equal((-10f, null), (mother.health, UnityEngine.Object.FindObjectOfType<Bullet>()));
        // A hit on an object tagged Ball leads to scene 6.
        new GameObject().AddComponent<Bullet>().gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject { tag = "Ball" }));
        Assert.Equal(6, Scene);
    }

    [Fact]
    public void DropdownShowsBothValuesOrAsksForASelection()
    {
        DropdownSample sample = new GameObject().AddComponent<DropdownSample>();
        (TextMeshProUGUI text, TMP_Dropdown with) = (new TextMeshProUGUI(), new TMP_Dropdown());
        Engine.Set(sample, "text", text);
        Engine.Set(sample, "dropdownWithoutPlaceholder", new TMP_Dropdown { value = 2 });
        Engine.Set(sample, "dropdownWithPlaceholder", with);
        sample.OnButtonClick();
        // The placeholder dropdown starts at -1 in the stub, which counts as no selection.
        Assert.Equal("Error: Please make a selection", text.text);
        with.value = 0;
        sample.OnButtonClick();
        // The values appear in order: without placeholder first, then with placeholder.
        Assert.Equal("Selected values:\n2 - 0", text.text);
    }

    [Fact]
    public void GemTimerShowsSecondsThenTheGemOnceAndStops()
    {
        Gem gem = new GameObject().AddComponent<Gem>();
        (gem.text, gem.gem) = (new TextMeshProUGUI(), new GameObject());
        gem.gem.SetActive(false);
        Steps(101);
        // 101 steps are 2.02 s, shown as 2. 3001 steps are 60.02 s, by which time the gem is
        // shown.
        Assert.Equal(("2", false), (gem.text.text, gem.gem.activeSelf));
        Steps(2900);
        Assert.True(gem.gem.activeSelf);
        gem.gem.SetActive(false);
        // 100 more steps would make 62 s, yet the text stays 60 and the hidden gem stays hidden,
        // so the timer has stopped.
        Steps(100);
        Assert.Equal(("60", false), (gem.text.text, gem.gem.activeSelf));
    }

    [Fact]
    public void MissionFlowSavesLossesUnlocksOnlyFromTheNewestAndSkipsSceneFour()
    {
        GlobalGameManager manager = new GameObject().AddComponent<GlobalGameManager>();
        SceneManager.LoadScene(3);
        manager.Lose();
        // Losing scene 3 goes to scene 5 and saves 3.
        Assert.Equal((5, 3), (Scene, PlayerPrefs.GetInt("CurrLevelIndex")));
        PlayerPrefs.SetInt("Mission", 2);
        foreach (int mission in new[] { 1, 2 })
        {
            SceneManager.LoadScene(mission);
            // With Mission 2 saved, winning mission 1 leaves it at 2, and winning mission 2 raises
            // it to 3.
            manager.Win();
        }
        Assert.Equal((6, 3), (Scene, PlayerPrefs.GetInt("Mission")));
        SceneManager.LoadScene(4);
        new GameObject().AddComponent<GlobalGameManager>();
        Steps(1);
        // In scene 4, a fresh manager's first step leaves the scene as it is.
        Assert.Equal(4, Scene);
    }

    [Fact]
    public void MissionMenuUnlocksUpToTheSavedMissionLoadsAndQuits()
    {
        PlayerPrefs.SetInt("Mission", 3);
        MissionUnlock menu = Program.BuildMenu();
        Steps(1);
        // Mission 3 opens buttons 1 to 3 with their sprites, while button 4 stays closed with no
        // sprite.
        Assert.Equal((true, false, menu.s3, (Sprite)null), (menu.b3.interactable, menu.b4.interactable, menu.img3.sprite, menu.img4.sprite));
        bool quit = false;
        Application.quitting += () => quit = true;
        menu.LoadLevel(3);
        menu.Quit();
        Assert.Equal((3, true), (Scene, quit));
    }

    private static MotherShip Mother(GameObject target)
    {
        // The ship sits at the origin with one child 10 units up, which GetChild(0) reads later.
        MotherShip mother = new GameObject { tag = "MotherShip" }.AddComponent<MotherShip>();
        GameObject body = new GameObject();
        body.transform.position = new Vector3(0, 10, 0);
        body.transform.parent = mother.transform;
        (mother.agent, mother.target) = (mother.gameObject.AddComponent<NavMeshAgent>(), target);
        return mother;
    }

    [Fact]
    public void MotherShipHeadsOnceForItsTargetIsDestroyedAtZeroAndLosesWithinForty()
    {
        SceneManager.LoadScene(4);
        new GameObject().AddComponent<GlobalGameManager>();
        GameObject target = new GameObject();
        target.transform.position = new Vector3(100, 0, 0);
        (MotherShip mother, MotherShip doomed) = (Mother(target), Mother(target));
        Steps(1);
        // The target moves after the first step, yet the destination stays (100, 0, 0), so the
        // course is set once.
        target.transform.position = new Vector3(100, 0, 1);
        mother.ChangeHealth(100);
        doomed.ChangeHealth(-2000);
        // Health reads 2000 after +100, while -2000 destroys the second ship.
        Assert.Equal((2000f, 9.8f), (mother.health, MathF.Round(mother.transform.GetChild(0).position.y, 3)));
        // At 0.07 per step, 850 steps put the ship near x 59.5, 40.5 from the target, and it comes
        // within 40 around step 858. The test expects the loss, scene 5 with CurrLevelIndex 4, by
        // step 870.
        Steps(849);
        Assert.Equal((4, 1), (Scene, GameObject.FindGameObjectsWithTag("MotherShip").Length));
        Near(new Vector3(100, 0, 0), mother.agent.destination);
        Steps(20);
        Assert.Equal((5, 4), (Scene, PlayerPrefs.GetInt("CurrLevelIndex")));
    }

    [Fact]
    public void WinLoseScreenGoesToTheMenuOrReplaysTheSavedMission()
    {
        WinLoseManager screen = new GameObject().AddComponent<WinLoseManager>();
        SceneManager.LoadScene(5);
        // With no CurrLevelIndex saved, GetInt gives 0, so Replay goes to scene 0.
        screen.Replay();
        Assert.Equal(0, Scene);
        PlayerPrefs.SetInt("CurrLevelIndex", 3);
        screen.Replay();
        Assert.Equal(3, Scene);
        screen.BTM();
        Assert.Equal(0, Scene);
    }
}
