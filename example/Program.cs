// Starts the game: builds each scene in code, as a scene file would hold it, loads the scene named
// by the first argument (MainMenu when there is none), then runs one frame for each line of
// standard input with the buttons named on it held, until the game quits or the input ends.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

Engine.scenes["MainMenu"] = () =>
{
    AudioManager();
    new GameObject("MainMenu").AddComponent<MainMenuScript>();
};
Engine.scenes["Level"] = Level;
Engine.scenes["Win"] = () =>
{
    AudioManager();
    new GameObject("WinScene").AddComponent<WinSceneScript>();
};
Engine.scenes[args.Length > 0 ? args[0] : "MainMenu"]();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    Engine.Frame(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
}

static void AudioManager()
{
    AudioManagerScript audio = new GameObject("AudioManager").AddComponent<AudioManagerScript>();
    audio.clips = new[] { Sound("ButtonClick"), Sound("PlayerDeath"), Sound("DDOSEnemySound") };
}

static SoundClass Sound(string name)
{
    return new SoundClass { name = name, clip = new AudioClip { name = name }, volume = 1, pitch = 1 };
}

// The player stands at the origin of room 0, the DDOS comes from the left and the FireGooGoo
// shoots from the right; the attack sits above, off their path.
static void Level()
{
    AudioManager();
    GameObject player = new GameObject("Player") { tag = "Player" };
    player.AddComponent<BoxCollider2D>();
    PlayerControllerScript playerScript = player.AddComponent<PlayerControllerScript>();
    GameObject attack = new GameObject("PlayerAttack");
    attack.transform.position = new Vector3(0, 5);
    attack.AddComponent<BoxCollider2D>().isTrigger = true;
    attack.AddComponent<PlayerAttackScript>();

    GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
    manager.playerScript = playerScript;
    manager.heart1 = new GameObject("heart1");
    manager.heart2 = new GameObject("heart2");
    manager.heart3 = new GameObject("heart3");
    manager.healthUI = new List<GameObject> { manager.heart1, manager.heart2, manager.heart3 };
    manager.retry = new GameObject("Retry").AddComponent<Button>();
    GameObject pauseMenu = new GameObject("PauseMenu");
    GameObject gameOver = new GameObject("GameOver");
    pauseMenu.SetActive(false);
    gameOver.SetActive(false);
    Engine.Set(manager, "pauseMenu", pauseMenu);
    Engine.Set(manager, "gameOver", gameOver);

    GameObject bullet = new GameObject("Bullet");
    bullet.AddComponent<Bullet>();
    Engine.Prefab(bullet);
    Spawn("ddos", Enemy.typeOfEnemy.DDOS, new Vector3(-3, 0), player, null);
    Spawn("FireGooGoo", Enemy.typeOfEnemy.FireGooGoo, new Vector3(3, 0), player, bullet);

    new GameObject("Switches").AddComponent<Switches>().doors = new List<GameObject> { new GameObject("Door") };
    GameObject camera = new GameObject("Camera");
    camera.AddComponent<CameraControllerScript>();
    camera.AddComponent<CameraPositions>();
}

static void Spawn(string name, Enemy.typeOfEnemy type, Vector3 position, GameObject player, GameObject bulletPrefab)
{
    GameObject enemy = new GameObject(name) { tag = "Enemy" };
    enemy.transform.position = position;
    enemy.AddComponent<BoxCollider2D>();
    Enemy script = enemy.AddComponent<Enemy>();
    Engine.Set(script, "player", player);
    Engine.Set(script, "playerScript", player.GetComponent<PlayerControllerScript>());
    Engine.Set(script, "speed", 0.05f);
    Engine.Set(script, "enemy", type);
    Engine.Set(script, "bulletPrefab", bulletPrefab);
}
