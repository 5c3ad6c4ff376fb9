/*
 * Main loads the Splash scene, then turns each input line into one step of play: it sets the held
 * keys or delivers a contact or a menu click, runs the frames, and prints the player's position
 * and velocity whenever a Player object exists. Before every frame LoadActiveScene compares the
 * active scene's name with the last one built. On a change it clears the host and builds the new
 * scene, so a scene that a script loads during one frame is in place for the next. Level and Props
 * build the game scene, Solid gives each touchable object its collider, and Wave turns its objects
 * into prefabs.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/* This program does the host's part, as Unity and its scenes would: it builds each scene's
objects with the values an inspector would set, reads the keys held and the contacts from
standard input, and runs frames of 0.1 s. There is no art: clips are named placeholders.*/
public static class Program {

  private static string scene;

  public static void Main() {
    SceneManager.LoadScene("Splash");
    LoadActiveScene();
    string line;
    // Stops at the end of input, or once a script has called Application.Quit.
    while (!Host.hasQuit && (line = Console.ReadLine()) != null) {
      string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
      float seconds = 0.1f;
      // Releases every key first, so a hit, click or wait line runs with nothing held; any other
      // line is the whole list of keys to hold, such as "a w", and an empty line holds none.
      Host.Hold();
      if (words.Length == 3 && words[0] == "hit") {
        // An unknown name makes Find return null, and Contact then delivers nothing.
        Host.Contact(GameObject.Find(words[1]), GameObject.Find(words[2]));
      } else if (words.Length == 2 && words[0] == "click") {
        // int.Parse throws on an index that is not a whole number, and that ends the program.
        GameObject.Find("Menu").GetComponent<Menu>().NextLevelButton(int.Parse(words[1]));
      } else if (words.Length == 2 && words[0] == "wait") {
        seconds = float.Parse(words[1]);
      } else {
        Host.Hold(words);
      }
      // The frame count is seconds × 10 rounded to even: wait 0.25 runs 2 frames, wait 1 runs 10,
      // and every other line runs 1.
      for (int i = 0; i < Math.Round(seconds * 10) && !Host.hasQuit; i++) {
        // Builds any scene a script loaded during the previous frame before the next frame runs.
        LoadActiveScene();
        Host.RunFrame(0.1f);
      }
      // Makes the print below look in the scene the last frame switched to.
      LoadActiveScene();
      GameObject player = GameObject.Find("Player");
      if (player != null) {
        print("Player at " + player.transform.position + ", velocity " + player.GetComponent<Rigidbody2D>().velocity);
      }
    }
  }

  //Build the scene that became active, in place of the old one
  private static void LoadActiveScene() {
    // Nothing is rebuilt while the name is unchanged, and that includes the same scene being
    // loaded again.
    if (SceneManager.GetActiveScene().name == scene) {
      return;
    }
    scene = SceneManager.GetActiveScene().name;
    // Clear also drops the held keys and resets hasQuit, so a line whose frames change the scene
    // holds no keys for the frames it has left.
    Host.Clear();
    if (scene == "Splash") {
      SplashScreen splash = new GameObject("Splash").AddComponent<SplashScreen>();
      splash.splashImage = new GameObject("Splash Image").AddComponent<Image>();
      splash.loadLevel = "Menu";
    } else if (scene == "Menu") {
      new GameObject("Menu").AddComponent<Menu>();
    } else if (scene == "THE GAME") {
      Level();
      Props();
    }
  }

  private static void print(object message) {
    Console.WriteLine(message);
  }

  public static AudioClip Clip(string name) {
    // 44100 samples at 44100 Hz make a one-second mono clip; only its name shows in the printed
    // sounds.
    return AudioClip.Create(name, 44100, 1, 44100, false);
  }

  public static AudioClip[] Clips(string name) {
    // Two numbered variants, such as walk1 and walk2, fill each array field.
    return new AudioClip[] { Clip(name + "1"), Clip(name + "2") };
  }

  //An object with a collider, as everything the player or a wave can touch
  public static GameObject Solid(string name, string tag, float x, float y) {
    GameObject solid = new GameObject(name);
    solid.tag = tag;
    solid.transform.position = new Vector3(x, y, 0);
    // Host.Contact delivers nothing to an object without an enabled collider, so this box is what
    // lets the object be touched.
    solid.AddComponent<BoxCollider2D>();
    return solid;
  }

  //The player, the camera, the GameController with its wave prefabs, and the ground
  public static void Level() {
    GameObject player = Solid("Player", "Player", 0, 0);
    player.AddComponent<Animator>();
    player.AddComponent<AudioSource>();
    player.AddComponent<Rigidbody2D>();
    CharacterMovement movement = player.AddComponent<CharacterMovement>();
    movement.speed = 5;
    movement.jump = 8;
    movement.walkS = Clips("walk");
    movement.jumpS = Clips("jump");
    movement.groundS = Clips("ground");
    movement.barkS = Clips("bark");

    GameObject camera = new GameObject("Main Camera");
    // The camera starts 1 above and 10 behind the player, which stands at the origin.
    camera.transform.position = new Vector3(0, 1, -10);
    camera.AddComponent<AudioSource>();
    camera.AddComponent<CameraController>().player = player;

    GameController gameController = new GameObject("GameController").AddComponent<GameController>();
    gameController.wave0 = Wave("Sinusoidal");
    gameController.wave1 = Wave("Cubic");
    gameController.wave2 = Wave("Triangular");
    gameController.camera = camera.AddComponent<Camera>();
    gameController.enviriomentS = Clip("enviriomentS");
    gameController.w0sounds = Clips("sinusoidal");
    gameController.w1sounds = Clips("cubic");
    gameController.w2sounds = Clips("triangular");

    Solid("Ground", "Ground", 0, -1);
  }

  private static GameObject Wave(string tag) {
    GameObject wave = Solid(tag, tag, 0, 0);
    wave.AddComponent<AudioSource>();
    wave.AddComponent<WaveMovement>();
    // Prefab takes the object out of the host's list, so it gets no Start or Update and Find
    // cannot see it; only its Instantiate copies run.
    return Host.Prefab(wave);
  }

  //One of each thing the scripts meet in the level
  public static void Props() {
    // Carries only a collider and no script of its own.
    Solid("MUSIC", "Untagged", -5, 0);

    GameObject diamond = Solid("Diamond", "Diamond", 4, 0);
    diamond.AddComponent<Animator>();
    diamond.AddComponent<AudioSource>().clip = Clip("shatter");
    diamond.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
    diamond.AddComponent<Diamond>();

    GameObject glass = Solid("Glass", "Untagged", 8, 0);
    glass.AddComponent<AudioSource>();
    glass.AddComponent<Glass>().audioClip = Clip("crack");

    GameObject rope = Solid("Rope", "Untagged", 12, 0);
    GameObject ropeOut = Solid("RopeOut", "RopeOut", 20, 4);
    // RopeOut becomes one of the Rope transform's children, and that is the only link between the
    // two.
    ropeOut.transform.SetParent(rope.transform);
    rope.AddComponent<Rope>();

    GameObject amplifier = Solid("Amplifier", "Untagged", 16, 3);
    amplifier.AddComponent<AudioSource>().clip = Clip("amplifierFall");
    amplifier.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
    amplifier.AddComponent<EdgeCollider2D>();
    amplifier.AddComponent<Amplifier>();
    new GameObject("amplifierRope1");
    new GameObject("amplifierRope2");
    Solid("Boulder", "Boulder", 16, 5);

    GameObject pulley = new GameObject("Pulley");
    pulley.AddComponent<Rigidbody2D>();
    pulley.AddComponent<AudioSource>().clip = Clip("pulley");
    pulley.AddComponent<Pulley>();

    GameObject generator = new GameObject("WaveGenerator");
    generator.transform.position = new Vector3(30, 0, 0);
    generator.AddComponent<WaveGenerator>().type = "Triangular";
  }
}
