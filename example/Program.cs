/*
 * Runs the game's scenes without a player. Each pass of the loop reads the active build index,
 * builds the objects that scene needs by hand, runs Engine.Step and prints a line of state. On its
 * first visit the menu (scene 0) opens mission 1, and on its second visit it quits. In mission 1
 * the fire button is held and the engine steps until the scene changes. Any other index is printed
 * as a win or lose screen, which then returns to the menu. The loop ends when Application.quitting
 * fires.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

bool running = true;
// The stub Application.Quit only raises this event, so clearing this flag is what ends the loop,
// once the current pass finishes.
Application.quitting += () => running = false;
int menuVisits = 0;
while (running)
{
    int scene = SceneManager.GetActiveScene().buildIndex;
    if (scene == 0)
    {
        MissionUnlock menu = Program.BuildMenu();
        Engine.Step();
        Button[] buttons = { menu.b1, menu.b2, menu.b3, menu.b4 };
        // Range 1..4 are mission numbers, and i - 1 turns each into an index into buttons, so an
        // open second button prints 2.
        Console.WriteLine("scene 0, menu: missions open: " + string.Join(" ", Enumerable.Range(1, 4).Where(i => buttons[i - 1].interactable)));
        // This is a post-increment. The first visit compares 0 and loads mission 1, and the second
        // compares 1 and quits, so the menu line prints twice.
        if (menuVisits++ == 0)
        {
            menu.LoadLevel(1);
        }
        else
        {
            menu.Quit();
        }
    }
    else if (scene == 1)
    {
        (Movement player, AIMovement enemy) = Program.BuildMission();
        // The south button is the Shooting binding in MoveControl, and the value stays set across
        // steps until something overwrites it.
        InputSystem.Set("<Gamepad>/buttonSouth", 1f);
        // LoadScene destroys every object, but player and enemy stay readable as C# objects for
        // the line below.
        while (SceneManager.GetActiveScene().buildIndex == 1)
        {
            Engine.Step();
        }
        Console.WriteLine($"scene 1, mission 1: player health {player.health}, enemy health {enemy.health}, saved Mission {PlayerPrefs.GetInt("Mission")}");
    }
    else
    {
        // One Step gives the screen its Start and updates before BTM, which the tests expect to
        // lead back to scene 0.
        WinLoseManager screen = new GameObject().AddComponent<WinLoseManager>();
        Engine.Step();
        Console.WriteLine($"scene {scene}, {(scene == 6 ? "win" : "lose")} screen: back to the menu");
        screen.BTM();
    }
}

public partial class Program
{
    /// <summary>
    /// The world position is set first and the parent after it. The stub parent setter keeps world
    /// position, so x, y and z are world coordinates even for children.
    /// </summary>
    private static GameObject Place(float x, float y = 0, float z = 0, Transform parent = null)
    {
        GameObject go = new GameObject();
        go.transform.position = new Vector3(x, y, z);
        go.transform.parent = parent;
        return go;
    }

    private static GameObject[] Row(Transform ship, float x)
    {
        // Makes four children in a 2 by 2 grid at x = ship x + offset. For i = 0..3, (y, z) is
        // (-0.5,-0.5), (0.5,-0.5), (-0.5,0.5), (0.5,0.5), and y and z are not offset by the ship's
        // position.
        return Enumerable.Range(0, 4).Select(i => Place(ship.position.x + x, i % 2 - 0.5f, i / 2 - 0.5f, ship)).ToArray();
    }

    public static MissionUnlock BuildMenu()
    {
        GameObject ads = new GameObject();
        // The component is added while the object is inactive, so Awake does not run before
        // _androidGameId is set. SetActive(true) then runs Awake with the id in place.
        ads.SetActive(false);
        Engine.Set(ads.AddComponent<ADS>(), "_androidGameId", "5012345");
        ads.SetActive(true);
        MissionUnlock menu = new GameObject().AddComponent<MissionUnlock>();
        // Images and buttons each get their own row of four objects, assigned in order to the
        // numbered fields.
        Image[] images = Row(menu.transform, 0).Select(g => g.AddComponent<Image>()).ToArray();
        Button[] buttons = Row(menu.transform, 0).Select(g => g.AddComponent<Button>()).ToArray();
        (menu.img1, menu.img2, menu.img3, menu.img4) = (images[0], images[1], images[2], images[3]);
        (menu.b1, menu.b2, menu.b3, menu.b4) = (buttons[0], buttons[1], buttons[2], buttons[3]);
        (menu.s1, menu.s2, menu.s3, menu.s4) = (new Sprite(), new Sprite(), new Sprite(), new Sprite());
        return menu;
    }

    public static (Movement, AIMovement) BuildMission()
    {
        new GameObject().AddComponent<GlobalGameManager>();
        // At y 1000 the bean object is far beyond the 2-unit range in which Engine.Step reports
        // collisions, so it never touches the ships.
        GameObject bullet = Place(0, 1000);
        bullet.AddComponent<Bullet>();

        Movement player = Place(0).AddComponent<Movement>();
        player.gameObject.tag = "Player";
        // Engine.Set uses reflection, which also reaches non-public fields, filling them as a
        // scene file would.
        Engine.Set(player, "rb", player.gameObject.AddComponent<Rigidbody>());
        Engine.Set(player, "speed", 10f);
        player.Htext = new GameObject().AddComponent<TextMeshProUGUI>();
        player.bean = bullet;
        ParticleSystem[] boosters = Row(player.transform, 3).Select(g => g.AddComponent<ParticleSystem>()).ToArray();
        (player.mainBooster, player.sBooster1, player.sBooster2) = (boosters[0], boosters[1], boosters[2]);
        player.gunSpots = Row(player.transform, -3);

        AIMovement enemy = Place(-30).AddComponent<AIMovement>();
        enemy.gameObject.tag = "Enemy";
        // The ship is turned 90 degrees about y before its children are placed, and Place keeps
        // their world positions under that rotation.
        enemy.transform.rotation = Quaternion.Euler(0, 90, 0);
        // One Rigidbody serves as both rb and body.
        enemy.rb = enemy.body = enemy.gameObject.AddComponent<Rigidbody>();
        enemy.agent = enemy.gameObject.AddComponent<NavMeshAgent>();
        enemy.target = enemy.player = player.gameObject;
        enemy.bean = bullet;
        Engine.Set(enemy, "childCube", Place(-30, 10, 0, enemy.transform).transform);
        enemy.smoke = Place(-30, 0, 0, enemy.transform);
        boosters = Row(enemy.transform, -3).Select(g => g.AddComponent<ParticleSystem>()).ToArray();
        (enemy.mainBooster, enemy.sBooster1, enemy.sBooster2) = (boosters[0], boosters[1], boosters[2]);
        // The enemy's boosters and gun spots sit on the opposite sides from the player's: -3 and
        // +3, against the player's +3 and -3.
        enemy.gunSpots = Row(enemy.transform, 3);
        return (player, enemy);
    }
}
