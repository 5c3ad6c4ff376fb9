/*
 * Drives the level's scripts through short scripted scenes and checks positions, animator flags,
 * body types, and the printed sounds, scene loads and quits. Each test starts from an empty host
 * and captures console output, and Run holds keys over a span of 0.1 s frames. Because the host is
 * static, the tests must not run in parallel.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scripts joined as the example's scene joins them; frames, keys and contacts go through the
// stand-in's host side.
public class SceneTests
{
	/// <summary>
	/// Every line that the scripts and the host print lands here, and Count matches its patterns
	/// against it.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// Clear removes the objects and timers left by the previous test; Time.time is not reset, so
	/// the tests go by elapsed frames.
	/// </summary>
	public SceneTests() {
		Host.Clear();
		Console.SetOut(output);
	}

	static void Run(float seconds, params string[] keys) {
		Host.Hold(keys);
		// Rounds seconds × 10, so Run(2.1f) runs 21 frames and Run(0.1f) runs one.
		for (int i = 0; i < Math.Round(seconds * 10); i++) {
			Host.RunFrame(0.1f);
		}
	}

	static GameObject Find(string name) => GameObject.Find(name);

	int Count(string pattern) => Regex.Matches(output.ToString(), pattern).Count;

	// A wave made by the GameController at the player, after its first frame.
	static GameObject MakeWave(string type) {
		Find("GameController").GetComponent<GameController>().CreateWave(Find("Player").transform, type, false);
		// One frame runs the new clone's Start before the test uses it.
		Run(0.1f);
		// Find returns the first clone in object order, so tests that make a second wave of one
		// type rename the first.
		return Find(type + "(Clone)");
	}

	// Counts the contacts that reach its object.
	class Contacts : MonoBehaviour
	{
		public int count;

		void OnCollisionEnter2D(Collision2D other) => count++;
	}

	[Fact]
	public void WalkMovesAndFacesThePlayer() {
		Program.Level();
		GameObject player = Find("Player");
		Run(0.1f, "a");
		// At speed 5, one 0.1 s frame holding a moves the player 0.5 left, and 0.2 s holding d
		// brings it from -0.5 to 0.5.
		Assert.Equal(-0.5f, player.transform.position.x, 3);
		// The sign of the x scale shows the facing: 0.33 after walking left, -0.33 after walking
		// right.
		Assert.Equal(0.33f, player.transform.localScale.x);
		Assert.True(player.GetComponent<Animator>().GetBool("WalkL"));
		Run(0.2f, "d");
		Assert.Equal(0.5f, player.transform.position.x, 3);
		Assert.Equal(-0.33f, player.transform.localScale.x);
		player.GetComponent<CharacterMovement>().Step(0);
		// The walk sound is placed at the player's position, printed with two decimals.
		Assert.Equal(1, Count(@"Sound walk[12] at \(0\.50, 0\.00, 0\.00\)"));
	}

	[Fact]
	public void JumpPushesUpAfterTheWindUpOnlyFromTheGround() {
		Program.Level();
		Rigidbody2D body = Find("Player").GetComponent<Rigidbody2D>();
		Animator animator = Find("Player").GetComponent<Animator>();
		Run(0.1f, "s");
		Assert.Equal(0f, body.velocity.y);
		// Pressed in a frame shorter than the 0.02 s physics step.
		Host.Hold("w");
		Host.RunFrame(0.01f);
		Host.RunFrame(0.09f);
		Run(0.2f, "w");
		Assert.Equal(1, Count("Sound jump[12] at Player"));
		Assert.False(animator.GetBool("isGround"));
		Assert.True(animator.GetBool("JumpL"));
		// After the wind-up the jump sound has played but no push has come yet; the upward 8
		// arrives in the next 0.1 s.
		Assert.Equal(0f, body.velocity.y);
		Run(0.1f);
		Assert.Equal(8f, body.velocity.y);
		Run(0.1f, "w");
		Run(0.4f);
		Assert.Equal(1, Count("Sound jump"));
		Assert.Equal(8f, body.velocity.y);
		Run(0.1f, "s");
		// Holding s sets the vertical velocity back to 0.
		Assert.Equal(0f, body.velocity.y);
	}

	[Fact]
	public void LandingOnGroundOrASinusoidalWaveAllowsTheNextJump() {
		Program.Level();
		GameObject player = Find("Player");
		Run(0.1f, "w");
		Host.Contact(player, Find("Ground"));
		Assert.Equal(1, Count("Sound ground[12] at Player"));
		Assert.True(player.GetComponent<Animator>().GetBool("isGround"));
		Run(0.1f);
		Run(0.1f, "w");
		Host.Contact(player, MakeWave("Sinusoidal"));
		Run(0.1f, "w");
		// The ground and a Sinusoidal wave both count as landing: three jumps, two landing sounds.
		Assert.Equal(3, Count("Sound jump"));
		Assert.Equal(2, Count("Sound ground"));
		Contacts cubic = MakeWave("Cubic").AddComponent<Contacts>();
		Host.Contact(player, cubic.gameObject);
		Host.Contact(player, cubic.gameObject);
		// The first contact must keep the second one from reaching the cubic wave.
		Assert.Equal(1, cubic.count);
	}

	[Fact]
	public void BarkMakesAWaveInFrontTravellingTheWayThePlayerFaces() {
		Program.Level();
		Run(2.1f);
		Run(0.3f, "h");
		Assert.True(Find("Player").GetComponent<Animator>().GetBool("Bark"));
		Assert.Null(Find("Sinusoidal(Clone)"));
		Run(0.1f);
		GameObject right = Find("Sinusoidal(Clone)");
		// With no key pressed the player faces right, so the wave appears half a unit in front of
		// it, one frame after the bark.
		Assert.Equal(0.5f, right.transform.position.x, 3);
		Assert.Equal(1, Count("Sound bark[12] at Player"));
		Assert.Equal(1, Count(@"Sound sinusoidal[12] at Sinusoidal\(Clone\)"));
		Run(2f, "a");
		Assert.True(right.transform.position.x > 5f);
		Run(0.4f, "j");
		GameObject left = Find("Cubic(Clone)");
		// Two seconds of walking left at speed 5 put the player at -10, so this wave starts half a
		// unit further left and keeps moving left.
		Assert.Equal(-10.5f, left.transform.position.x, 3);
		Run(0.1f);
		Assert.True(left.transform.position.x < -10.5f);
	}

	[Fact]
	public void BarksShareOneCooldown() {
		Program.Level();
		Run(2.1f);
		// The first frame of h comes 2.2 s into the test, j 1.9 s later and is refused, and k 2.1
		// s after h and is accepted, so all three keys share one wait.
		Run(0.1f, "h");
		Run(1.8f);
		Run(0.1f, "j");
		Run(0.1f);
		Run(0.4f, "k");
		Assert.Null(Find("Cubic(Clone)"));
		Assert.NotNull(Find("Triangular(Clone)"));
	}

	[Fact]
	public void AnUnknownWaveTypeIsReported() {
		Program.Level();
		MakeWave("Sinusoidal");
		MakeWave("Square");
		// Only the unknown type prints the message.
		Assert.Equal(1, Count("Incorrect waveType"));
	}

	[Fact]
	public void CubicWaveMeetingAnotherMergesAtTheirMidpoint() {
		Program.Level();
		GameObject cubic = MakeWave("Cubic");
		cubic.transform.position = new Vector3(2, 0, 0);
		GameObject sine = MakeWave("Sinusoidal");
		// Renamed so that the only Sinusoidal(Clone) left is the merged wave.
		sine.name = "Sine";
		Host.Contact(cubic, sine);
		GameObject merged = Find("Sinusoidal(Clone)");
		// The merged wave starts at the midpoint of the two, twice as wide and with its collider
		// off, and is gone after its fifth frame.
		Assert.Equal((cubic.transform.position.x + sine.transform.position.x) / 2, merged.transform.position.x, 3);
		Assert.Equal(2f, merged.transform.localScale.x);
		Assert.False(merged.GetComponent<Collider2D>().enabled);
		Run(0.4f);
		Assert.NotNull(Find("Sinusoidal(Clone)"));
		Run(0.1f);
		Assert.Null(Find("Sinusoidal(Clone)"));
	}

	[Fact]
	public void MusicStartsAndTheDiamondEndsTheGame() {
		Program.Level();
		Program.Props();
		Run(0.1f);
		// Touching MUSIC starts the camera's source on the environment clip.
		Host.Contact(Find("Player"), Find("MUSIC"));
		AudioSource music = Find("Main Camera").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.Equal("enviriomentS", music.clip.name);
		Assert.False(Host.hasQuit);
		Host.Contact(Find("Player"), Find("Diamond"));
		Assert.True(Host.hasQuit);
	}

	[Fact]
	public void SinusoidalWaveDropsTheDiamondWhichShattersOnTheGround() {
		Program.Level();
		Program.Props();
		GameObject diamond = Find("Diamond");
		Host.Contact(MakeWave("Sinusoidal"), diamond);
		// The wave that hits the diamond makes its body Dynamic and is itself removed at the end
		// of the next frame.
		Assert.Equal(RigidbodyType2D.Dynamic, diamond.GetComponent<Rigidbody2D>().bodyType);
		Run(0.1f);
		Assert.Null(Find("Sinusoidal(Clone)"));
		Host.Contact(diamond, Find("Ground"));
		Assert.True(diamond.GetComponent<Animator>().GetBool("crash"));
		Assert.Equal(1, Count("Sound shatter at Diamond"));
	}

	[Fact]
	public void BoulderFreesTheAmplifierWhichFreezesOnTheGround() {
		Program.Level();
		Program.Props();
		GameObject amplifier = Find("Amplifier");
		Host.Contact(Find("Boulder"), amplifier);
		Assert.Equal(1, Count("Sound amplifierFall at Amplifier"));
		// The boulder and both rope objects are gone one frame later; landing then turns both
		// colliders off and makes the body Static again.
		Assert.Equal(RigidbodyType2D.Dynamic, amplifier.GetComponent<Rigidbody2D>().bodyType);
		Run(0.1f);
		Assert.Null(Find("Boulder"));
		Assert.Null(Find("amplifierRope1"));
		Assert.Null(Find("amplifierRope2"));
		Host.Contact(amplifier, Find("Ground"));
		Assert.False(amplifier.GetComponent<BoxCollider2D>().enabled);
		Assert.False(amplifier.GetComponent<EdgeCollider2D>().enabled);
		Assert.Equal(RigidbodyType2D.Static, amplifier.GetComponent<Rigidbody2D>().bodyType);
	}

	[Fact]
	public void OnlyAnAmplifiedTriangularWaveShattersTheGlass() {
		Program.Level();
		Program.Props();
		GameObject glass = Find("Glass"), amplifier = Find("Amplifier");
		GameObject plain = MakeWave("Triangular");
		// Renamed so the later Find reaches the second wave; this unamplified wave's first touch
		// must keep even its later, amplified touch from cracking the glass.
		plain.name = "Plain";
		Host.Contact(plain, glass);
		Host.Contact(plain, amplifier);
		Host.Contact(plain, glass);
		Assert.Equal(0, Count("Sound crack"));
		GameObject wave = MakeWave("Triangular");
		Host.Contact(wave, amplifier);
		Host.Contact(wave, glass);
		Assert.Equal(1, Count("Sound crack at Glass"));
		// The cracking wave is removed a frame later; the glass lasts nine more frames and is gone
		// in the tenth.
		Run(0.1f);
		Assert.Null(Find("Triangular(Clone)"));
		Run(0.8f);
		Assert.NotNull(Find("Glass"));
		Run(0.1f);
		Assert.Null(Find("Glass"));
	}

	[Fact]
	public void RopeMovesAWaveToItsExit() {
		Program.Level();
		Program.Props();
		GameObject wave = MakeWave("Cubic");
		Host.Contact(wave, Find("Rope"));
		// The wave jumps straight to RopeOut's position, (20, 4).
		Assert.Equal(Find("RopeOut").transform.position, wave.transform.position);
	}

	[Fact]
	public void PulleySoundsWhileTheRigMoves() {
		Program.Level();
		Program.Props();
		GameObject pulley = Find("Pulley");
		pulley.GetComponent<Rigidbody2D>().velocity = new Vector2(0.5f, 0);
		Run(0.3f);
		Assert.True(pulley.GetComponent<AudioSource>().isPlaying);
		// The sound starts once and is not restarted while the pulley keeps moving, and at 0.01 it
		// stops.
		Assert.Equal(1, Count("Sound pulley"));
		pulley.GetComponent<Rigidbody2D>().velocity = new Vector2(0.01f, 0);
		Run(0.1f);
		Assert.False(pulley.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void WaveGeneratorMakesItsWaveEveryThreeSecondsAfterTwo() {
		Program.Level();
		Program.Props();
		Run(2f);
		// The first wave comes in frame 21 rather than 20, and the next one 30 frames later.
		Assert.Equal(0, Count("Instantiated Triangular"));
		Run(0.1f);
		Assert.Equal(1, Count("Instantiated Triangular"));
		Run(2.9f);
		Assert.Equal(1, Count("Instantiated Triangular"));
		Run(0.1f);
		Assert.Equal(2, Count("Instantiated Triangular"));
		// The wave starts near the generator at x = 30 and travels left.
		Assert.True(Find("Triangular(Clone)").transform.position.x < 29.5f);
	}

	[Fact]
	public void CameraKeepsItsOffsetFromThePlayer() {
		Program.Level();
		Run(0.3f, "d");
		Vector3 camera = Find("Main Camera").transform.position;
		// 0.3 s at speed 5 moves the player to 1.5, and the camera keeps its starting offset of
		// (0, 1, -10).
		Assert.Equal(new Vector3(1.5f, 1, -10), camera);
	}

	[Fact]
	public void MenuQuitsOnANegativeIndexAndElseLoadsTheGame() {
		Menu menu = new GameObject("Menu").AddComponent<Menu>();
		menu.NextLevelButton(2);
		Assert.Equal("THE GAME", SceneManager.GetActiveScene().name);
		Assert.False(Host.hasQuit);
		menu.NextLevelButton(-1);
		Assert.True(Host.hasQuit);
		// The index is printed before the load; a negative index prints Adios! and quits.
		Assert.Equal("2\nLoading scene THE GAME\nAdios!\nApplication.Quit\n", output.ToString());
	}

	[Fact]
	public void SplashFadesInAndOutThenLoadsItsLevel() {
		SplashScreen splash = new GameObject("Splash").AddComponent<SplashScreen>();
		splash.splashImage = new GameObject("Image").AddComponent<Image>();
		splash.loadLevel = "Menu";
		Run(0.1f);
		// The first frame makes the image fully transparent; it then fades in over about 1.5 s and
		// out over the next 4 s, and the next scene loads only in the final half second.
		Assert.Equal(0f, splash.splashImage.canvasRenderer.GetAlpha());
		Run(1.5f);
		Assert.Equal(1f, splash.splashImage.canvasRenderer.GetAlpha(), 3);
		Run(4f);
		Assert.Equal(0f, splash.splashImage.canvasRenderer.GetAlpha(), 3);
		Assert.Equal(0, Count("Loading scene"));
		Run(0.5f);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}
}
