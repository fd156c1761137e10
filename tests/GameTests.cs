/*
 * Drives the game's scripts through Engine one frame at a time and checks what they do. The
 * constructor resets Engine's static scene, time, input and coroutines and captures console
 * output, so each test starts empty and reads only its own log lines, each prefixed with its frame
 * number. Helpers build bodies, enemies, bullets and an audio manager as the game's scene setup
 * does. Destroyed objects are checked with == null, which Object overloads to count a destroyed
 * object as null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds a small scene with the game's scripts and runs it frame by frame, as the game
/// would. What a player sees or hears is read from the engine's output.
/// </summary>
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Reset runs before output is captured, so the destroy lines for the previous test's
        // objects go to the old writer and not into this test's output.
        Engine.Reset();
        Console.SetOut(output);
    }

    /// <summary>
    /// Each frame is 0.02 s of game time at timeScale 1, so 50 frames make one second.
    /// </summary>
    static void Frames(int count, params string[] buttons)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(buttons);
        }
    }

    /// <summary>
    /// The collider lets Engine's contact check see the body, and two bodies touch while their
    /// positions are less than 1 apart on both axes.
    /// </summary>
    static GameObject Body(string name, string tag, Vector3 position)
    {
        GameObject body = new GameObject(name) { tag = tag };
        body.transform.position = position;
        body.AddComponent<BoxCollider2D>();
        return body;
    }

    static PlayerControllerScript Player()
    {
        return Body("Player", "Player", new Vector3(0, 0)).AddComponent<PlayerControllerScript>();
    }

    /// <summary>
    /// The clip order matters, because tests read clips[1] as PlayerDeath, and volume and pitch
    /// stay 0 here.
    /// </summary>
    static AudioManagerScript AudioManager()
    {
        AudioManagerScript audio = new GameObject("AudioManager").AddComponent<AudioManagerScript>();
        string[] names = { "ButtonClick", "PlayerDeath", "DDOSEnemySound" };
        audio.clips = Array.ConvertAll(names, name => new SoundClass { name = name, clip = new AudioClip { name = name } });
        return audio;
    }

    static Bullet Shot(Vector3 position, Vector3 steering)
    {
        Bullet bullet = new GameObject("Bullet").AddComponent<Bullet>();
        bullet.transform.position = position;
        bullet.steering = steering;
        return bullet;
    }

    static Enemy Spawn(Enemy.typeOfEnemy type, Vector3 position, PlayerControllerScript player, GameObject bulletPrefab)
    {
        Enemy enemy = Body("Enemy", "Enemy", position).AddComponent<Enemy>();
        Engine.Set(enemy, "player", player.gameObject);
        Engine.Set(enemy, "playerScript", player);
        Engine.Set(enemy, "speed", 0.05f);
        Engine.Set(enemy, "enemy", type);
        Engine.Set(enemy, "bulletPrefab", bulletPrefab);
        return enemy;
    }

    [Fact]
    public void AudioManagerKeepsTheFirstInstanceAndPlaysItsClips()
    {
        AudioManagerScript first = AudioManager();
        AudioManagerScript duplicate = null;
        Engine.scenes["Next"] = () => duplicate = AudioManager();
        // The first frame runs Awake and Start, which are expected to give each sound its own
        // source.
        Engine.Frame();
        Assert.NotNull(first.clips[1].source);
        Assert.NotSame(first.clips[0].source, first.clips[1].source);

        UnityEngine.SceneManagement.SceneManager.LoadScene("Next");
        // The load happens at the end of the first of these frames, and the second frame starts
        // the new scene's behaviours.
        Frames(2);
        Assert.True(first != null);
        // A destroyed object compares equal to null yet still holds its fields, so duplicate.clips
        // can still be read on the next line.
        Assert.True(duplicate == null);
        Assert.Null(duplicate.clips[0].source);

        first.PlayClip("PlayerDeath");
        first.PlayClip("Missing");
        Assert.Contains("play PlayerDeath", output.ToString());
        Assert.Contains("Sound: Missingnot found", output.ToString());
    }

    [Fact]
    public void BulletMovesHitsThePlayerOrExpiresAfterThreeSeconds()
    {
        PlayerControllerScript player = Player();
        Bullet hit = Shot(new Vector3(3, 0), Vector3.left);
        Bullet miss = Shot(new Vector3(0, 5), Vector3.up);
        Engine.Frame();
        // One frame moves the bullet from x 3 to 2.98, so it travels 0.02 units a frame, or 1 unit
        // a second.
        Assert.Equal(2.98f, hit.transform.position.x, 4);

        // At that rate the bullet comes within 1 unit of the player after about 100 frames, so 110
        // frames are enough for one hit, which takes one health and removes the bullet.
        Frames(110);
        Assert.Equal(2, player.health);
        Assert.True(hit == null);
        Assert.True(miss != null);
        // The missed bullet has lived 111 frames, or 2.22 s, and 45 more frames bring it to 156
        // frames, or 3.12 s, past its three-second life.
        Frames(45);
        Assert.True(miss == null);
        Assert.Equal(2, player.health);
    }

    [Fact]
    public void DdosWaitsForThePlayerChasesAndHitsOnce()
    {
        AudioManager();
        PlayerControllerScript player = Player();
        player.roomNum = 1;
        Enemy ddos = Spawn(Enemy.typeOfEnemy.DDOS, new Vector3(-3, 0), player, null);
        Frames(3);
        player.roomNum = 0;
        Engine.Frame();
        Assert.Equal(Enemy.states.idle, ddos.currentState);
        Frames(2);
        // Over these two frames it takes one step of 0.05 from x -3.
        Assert.Equal(-2.95f, ddos.transform.position.x, 4);

        // Leaving the room sends it back to idle, and it stops.
        player.roomNum = 1;
        Frames(5);
        Assert.Equal(Enemy.states.idle, ddos.currentState);
        Assert.Equal(-2.9f, ddos.transform.position.x, 4);

        player.roomNum = 0;
        // From -2.9 at 0.05 a step, it needs about 39 steps to come within 1 unit of the player,
        // well inside 45 frames, and the hit costs one health.
        Frames(45);
        Assert.Equal(2, player.health);
        Assert.True(ddos == null);
        Assert.Contains("play DDOSEnemySound", output.ToString());
    }

    [Fact]
    public void DdosDealsNoDamageWhileThePlayerIsInvincible()
    {
        AudioManager();
        PlayerControllerScript player = Player();
        player.invincible = true;
        // At half a unit from the player, the DDOS overlaps the player from the first frame.
        Enemy ddos = Spawn(Enemy.typeOfEnemy.DDOS, new Vector3(-0.5f, 0), player, null);
        Frames(10);
        Assert.Equal(3, player.health);
        Assert.True(ddos != null);

        player.invincible = false;
        Engine.Frame();
        Assert.Equal(2, player.health);
    }

    [Fact]
    public void FireGooGooAlternatesAndShootsAtMostOncePerThreeSeconds()
    {
        PlayerControllerScript player = Player();
        GameObject prefab = new GameObject("Bullet");
        prefab.AddComponent<Bullet>();
        // Once taken out of the scene, the prefab never runs and FindObjectOfType can't find it,
        // so only its copies show up.
        Engine.Prefab(prefab);
        Enemy goo = Spawn(Enemy.typeOfEnemy.FireGooGoo, new Vector3(3, 2), player, prefab);
        Frames(3);
        Assert.Equal(Enemy.states.attack, goo.currentState);
        Assert.True(UnityEngine.Object.FindObjectOfType<Bullet>() == null);

        Engine.Frame();
        Assert.Equal(Enemy.states.followPlayer, goo.currentState);
        Bullet bullet = UnityEngine.Object.FindObjectOfType<Bullet>();
        Assert.Equal(new Vector3(3, 2), bullet.transform.position);
        // The shot starts at the enemy's position and is steered (-1, -1), down and left toward
        // the player at the origin.
        Assert.Equal(new Vector3(-1, -1), bullet.steering);

        UnityEngine.Object.Destroy(bullet.gameObject);
        // 141 frames after the first shot, or 2.82 s, no second bullet has appeared, and 20 frames
        // later, at 3.22 s, one has.
        Frames(140);
        Assert.True(UnityEngine.Object.FindObjectOfType<Bullet>() == null);
        Frames(20);
        Assert.True(UnityEngine.Object.FindObjectOfType<Bullet>() != null);
    }

    [Fact]
    public void GameManagerDrawsHeartsPausesAndEndsTheGame()
    {
        AudioManager();
        PlayerControllerScript player = Player();
        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.playerScript = player;
        manager.heart1 = new GameObject("heart1");
        manager.heart2 = new GameObject("heart2");
        manager.heart3 = new GameObject("heart3");
        manager.healthUI = new List<GameObject> { manager.heart1, manager.heart2, manager.heart3 };
        GameObject pauseMenu = new GameObject("PauseMenu");
        GameObject gameOver = new GameObject("GameOver");
        pauseMenu.SetActive(false);
        gameOver.SetActive(false);
        Engine.Set(manager, "pauseMenu", pauseMenu);
        Engine.Set(manager, "gameOver", gameOver);
        Bullet bullet = Shot(new Vector3(0, 5), Vector3.up);

        // 2.5 health shows two hearts, and 1 health shows one.
        player.health = 2.5f;
        Engine.Frame();
        Assert.True(manager.heart2.activeSelf);
        Assert.False(manager.heart3.activeSelf);
        player.health = 1;
        Engine.Frame();
        Assert.True(manager.heart1.activeSelf);
        Assert.False(manager.heart2.activeSelf);

        // Menu is held for this frame only, and the five empty frames release it, so the next Menu
        // counts as a new press for GetButtonDown.
        Engine.Frame("Menu");
        Vector3 frozen = bullet.transform.position;
        Frames(5);
        Assert.Equal(0, Time.timeScale);
        Assert.True(pauseMenu.activeSelf);
        // With timeScale 0, Engine skips FixedUpdate and deltaTime is 0, so the bullet can't move.
        Assert.Equal(frozen, bullet.transform.position);
        Engine.Frame("Menu");
        Assert.Equal(1, Time.timeScale);
        Assert.False(pauseMenu.activeSelf);

        player.health = 0;
        Frames(140);
        // Splitting on the text gives two parts, so the death sound played exactly once over 140
        // frames.
        Assert.Equal(2, output.ToString().Split("play PlayerDeath").Length);
        Assert.False(manager.heart1.activeSelf);
        Assert.True(gameOver.activeSelf);
        Assert.False(Engine.quit);
        Frames(20);
        // The game quits between 140 and 160 frames after death, that is, between 2.8 and 3.2 s.
        Assert.True(Engine.quit);

        // Loading a name missing from Engine.scenes would throw, so MainMenu is given an empty
        // scene.
        Engine.scenes["MainMenu"] = () => { };
        manager.LoadMainMenu();
        Engine.Frame();
        Assert.Contains("load MainMenu", output.ToString());
    }

    [Fact]
    public void MainMenuButtonsClickThenQuitOrLoadTheLevel()
    {
        AudioManager();
        new GameObject("MainMenu").AddComponent<MainMenuScript>();
        Engine.scenes["Level"] = () => { };
        Engine.Frame("Fire3");
        Assert.True(Engine.quit);
        Assert.Contains("1 play ButtonClick", output.ToString());
        Engine.Frame("Fire2");
        Assert.Contains("2 play ButtonClick", output.ToString());
        // The frame-number prefix ties both the click and the load of Level to frame 2, and the
        // load comes at that frame's end.
        Assert.Contains("2 load Level", output.ToString());
    }

    [Fact]
    public void PlayerAttackDestroysOnlyEnemies()
    {
        GameObject attack = new GameObject("Attack");
        attack.AddComponent<BoxCollider2D>().isTrigger = true;
        attack.AddComponent<PlayerAttackScript>();
        GameObject enemy = Body("Enemy", "Enemy", new Vector3(0.5f, 0));
        // The enemy and the player are each 0.5 from the attack, so both touch it, but they are
        // exactly 1 apart, so they don't touch each other.
        GameObject player = Body("Player", "Player", new Vector3(-0.5f, 0));
        Engine.Frame();
        Assert.True(enemy == null);
        Assert.True(player != null);
    }

    [Fact]
    public void SwitchesToggleTheDoorAtTheIndex()
    {
        Switches switches = new GameObject("Switches").AddComponent<Switches>();
        switches.doors = new List<GameObject> { new GameObject("Door0"), new GameObject("Door1") };
        switches.UseDoor(1);
        Assert.True(switches.doors[0].activeSelf);
        Assert.False(switches.doors[1].activeSelf);
        switches.UseDoor(1);
        Assert.True(switches.doors[1].activeSelf);
    }

    [Fact]
    public void WinSceneQuitsAfterSixSeconds()
    {
        new GameObject("WinScene").AddComponent<WinSceneScript>();
        // 295 frames are 5.9 s and 305 frames are 6.1 s, which brackets the six-second wait.
        Frames(295);
        Assert.False(Engine.quit);
        Frames(10);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void CameraMovesToTheSetPositionOfItsDirection()
    {
        GameObject camera = new GameObject("Camera");
        CameraControllerScript controller = camera.AddComponent<CameraControllerScript>();
        CameraPositions positions = camera.AddComponent<CameraPositions>();
        positions.rightB = true;
        positions.right = new Vector3(16, 0);
        positions.downB = true;
        positions.down = new Vector3(0, -9);
        positions.up = new Vector3(0, 9);

        controller.dir = CameraControllerScript.direction.right;
        controller.MoveCamera();
        Assert.Equal(new Vector3(16, 0), camera.transform.position);
        controller.dir = CameraControllerScript.direction.down;
        controller.MoveCamera();
        Assert.Equal(new Vector3(0, -9), camera.transform.position);
        controller.dir = CameraControllerScript.direction.up;
        controller.MoveCamera();
        // Up was given a position but not switched on, so the camera is expected to stay at the
        // down position.
        Assert.Equal(new Vector3(0, -9), camera.transform.position);
    }
}
