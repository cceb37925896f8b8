/*
 * Each test starts a fresh host on a level, types commands and checks the printed lines, mostly
 * with InOrder, so only their order counts and other lines may fall between. Most tests go through
 * Game, which skips the cutscene and sets the seed. One frame of 0.02 s follows every command, and
 * wait n adds n / 0.02 more frames, so the frame counts below add up from the command list.
 */
using Xunit;
using static Host;

public class JobTests
{
	/// <summary>
	/// Lists the public fields of every component on the player, its Transform included.
	/// </summary>
	const string Player = "show First Person Controller";

	[Fact]
	public void MenuButtonHoversBeepsThenLoadsOrQuits()
	{
		// The press is followed by 17 frames (0.34 s) with no load, while in the next run the
		// intro has loaded 22 frames (0.44 s) after the press, so the load delay lies between the
		// two.
		var early = Play("menu", "send Play OnMouseEnter", "send Play OnMouseDown", "wait 0.3");
		InOrder(early, "Play plays hover", "Play plays beep");
		Assert.DoesNotContain("level loaded: intro", early);
		InOrder(Play("menu", "send Play OnMouseDown", "wait 0.4"), "Play plays beep", "level loaded: intro");
		InOrder(Play("menu", "send Quit OnMouseDown", "wait 0.4"), "Quit plays beep", "quit");
	}

	[Fact]
	public void CursorStaysUnlockedAndShown()
	{
		var output = Play("menu", "set Screen lockCursor true", "set Screen showCursor false", "show Screen");
		// Each set takes effect, yet the frames after them must bring both values back, so the
		// show reads unlocked and shown.
		InOrder(output, "Screen.lockCursor = False", "Screen.showCursor = True");
	}

	[Fact]
	public void IntroLoadsTheGameAfterTenSeconds()
	{
		// The camera still exists at 9.82 s (491 frames, read by the show), and the game has
		// loaded by 10.16 s (508 frames).
		InOrder(Play("intro", "wait 9.8", "show Main Camera", "wait 0.3"), "Main Camera active=True", "level loaded: game");
	}

	[Fact]
	public void FisheyePulsesDownAndUp()
	{
		var output = Play("intro", "wait 0.02", "show Main Camera", "wait 1", "show Main Camera", "wait 1", "show Main Camera");
		// A trailing \n pins the whole value, so 0\n matches only an exact 0 and not, say, 0.5;
		// the later asserts ending in 1\n work the same way.
		InOrder(output, "Fisheye.strengthY = -0.02", "Fisheye.strengthY = 0\n", "Fisheye.strengthY = -0.02");
	}

	[Fact]
	public void CutsceneTurnsControlsOffPutsLightsOutAndGivesThemBack()
	{
		// Without Game the cutscene runs; the angles it sets at its start and its end bracket the
		// controls being turned off and back on.
		var output = Play("game", "wait 0.1", "press Cancel", Player, "wait 8", Player, "show Cutscene");
		InOrder(output, "Transform.eulerAngles = (90, 1, 0)", "undiggingTheDog.enabled = False", "fpsMouseLook.enabled = False", "pauseMenuScript.enabled = False",
			"RoomLight hidden", "RoomLight2 hidden", "BreakSound shown", "BreakSound plays break",
			"Transform.eulerAngles = (90, -30, 0)", "undiggingTheDog.enabled = True", "fpsMouseLook.enabled = True", "pauseMenuScript.enabled = True", "Cutscene active=True");
		// The Cancel press during the cutscene must not open the pause menu, and the shown
		// Cutscene object lists no startingCutscene fields afterwards, so that component is no
		// longer on it.
		Assert.DoesNotContain("PauseMenu shown", output);
		Assert.DoesNotContain("startingCutscene.", output);

		var skipped = Play("game", "set Cutscene skipCutscene true", "show Cutscene");
		InOrder(skipped, "RoomLight hidden", "RoomLight2 hidden", "Cutscene active=True");
		Assert.DoesNotContain("BreakSound", skipped);
		Assert.DoesNotContain("startingCutscene.", skipped);
	}

	[Fact]
	public void MouseLookTurnsTheCameraWhileEnabled()
	{
		// From zero angles after the skipped cutscene, Mouse X at 2 is held for two frames and
		// Mouse Y at 1 for one before the show, at sensitivity 5: y = 2 * 5 * 2 = 20, x = -1 * 5 =
		// -5.
		Assert.Contains("Transform.eulerAngles = (-5, 20, 0)", Game("hold Mouse X 2", "hold Mouse Y 1", Player));
		// While the cutscene runs the look script is off, so the held mouse leaves the cutscene's
		// (90, 1, 0).
		Assert.Contains("Transform.eulerAngles = (90, 1, 0)", Play("game", "hold Mouse X 2", "wait 0.5", Player));
	}

	[Fact]
	public void CrouchEasesToHalfHeightWithFeetKept()
	{
		// Height 2 to 1 and centre y 1 to 0.5 keep the bottom in place: 1 - 2 / 2 = 0.5 - 1 / 2 =
		// 0.
		InOrder(Game("hold Crouch", "wait 2", Player), "Transform.position = (0, 0.5, 0)", "CharacterController.height = 1\n");
	}

	[Fact]
	public void WalkingIntoAFreeBodyPushesItSideways()
	{
		// At x = -3.5 the controller's half width of 0.5 meets the box's half width at -4 while
		// moving along -x, so the box gets (-2, 0, 0); a kinematic box stays still.
		Assert.Contains("Rigidbody.velocity = (-2, 0, 0)", Game("move -3.5 0 0", "show Box"));
		Assert.Contains("Rigidbody.velocity = (0, 0, 0)", Game("set Box isKinematic true", "move -3.5 0 0", "show Box"));
		// At (-4, 3, 0) the gap of 2.5 exceeds 0.5 + 1, so nothing is touched; dropping by 1.5
		// then touches the box moving straight down, which gives no push.
		Assert.Contains("Rigidbody.velocity = (0, 0, 0)", Game("move -4 2 0", "move 0 -1.5 0", "show Box"));
	}

	[Fact]
	public void UseSwingsADoorOpenAndShut()
	{
		var output = Game("look Door", "press Use", "wait 1", "show Door", "press Use", "wait 1.1", "show Door");
		// Look turns the player to yaw 90 toward Door; a second after the first press the door
		// stands at 90, and after the second press it is back at 0.
		InOrder(output, "Door plays doorOpen", "Transform.eulerAngles = (0, 90, 0)", "Door plays doorClose", "Transform.eulerAngles = (0, 0, 0)");
	}

	/// <summary>
	/// Each digit is one string holding two lines, look then press, which Host's newline join turns
	/// into two commands.
	/// </summary>
	static string[] Keys(params int[] digits) => System.Array.ConvertAll(digits, d => "look Key" + d + "\npress Use");

	[Fact]
	public void KeypadOpensItsDoorOnTheRightCodeAndShowsErrorOnAWrongOne()
	{
		var output = Game([.. Keys(1, 2, 3, 4), "wait 1.1", "show KeypadDoor"]);
		InOrder(output, "Keypad plays press", "KeypadScreen text: 1234", "Keypad plays correct", "KeypadScreen colour: RGBA(0, 1, 0, 1)",
			"KeypadDoor plays doorOpen", "Transform.eulerAngles = (0, 90, 0)");

		// A wrong code turns the screen red, then shows ERROR, then goes back to white and an
		// empty text, which the trailing \n pins; the keypad door plays nothing.
		var wrong = Game([.. Keys(1, 2, 3, 5), "wait 0.5", "show Keypad", "wait 0.6"]);
		InOrder(wrong, "KeypadScreen text: 1235", "KeypadScreen colour: RGBA(1, 0, 0, 1)", "Keypad plays incorrect", "KeypadScreen text: ERROR",
			"Keypad active=True", "KeypadScreen colour: RGBA(1, 1, 1, 1)", "KeypadScreen text: \n");
		Assert.DoesNotContain("KeypadDoor plays", wrong);
	}

	[Fact]
	public void LightSwitchTogglesItsLampOnceTheFuseBoxIsFixed()
	{
		var output = Game("look LightKnob", "press Use", "look FuseBox", "press Use", "look LightKnob", "press Use", "wait 0.02");
		InOrder(output, "labels: Press  'E'  to  switch  the  lights", "LightSwitch animates LightSwitchOn", "LightSwitch plays switchOn",
			"FuseBox plays fuse", "Lamp shown", "LightSwitch animates LightSwitchOff", "LightSwitch plays switchOff", "Lamp hidden");
		// The first press animates the switch without the lamp; Lamp appears only after FuseBox
		// has played its fuse clip.
		Assert.True(output.IndexOf("Lamp") > output.IndexOf("FuseBox plays fuse"));
	}

	[Fact]
	public void RadioSwitchTogglesItsMusic()
	{
		InOrder(Game("look RadioKnob", "press Use", "press Use", "wait 0.02"), "labels: Press  'E'  to  switch the radio", "Radio animates radioSwitchOn", "Radio plays radioOn",
			"Music shown", "Music plays music", "Radio animates radioSwitchOff", "Radio plays radioOff", "Music hidden");
	}

	[Fact]
	public void DiggingNeedsTheShovelTaken()
	{
		var output = Game("look Dirt", "press Use", Player, "set Shovel active false", "press Use", "show Dirt", Player);
		// While the shovel is active the dig is refused; once it is hidden, the dirt drops from y
		// 0.1 to 0 while the player stays at (0, 1, 0).
		InOrder(output, "labels: You need something to dig.", "Transform.position = (0, 1, 0)", "undiggingTheDog.dig = False",
			"Shovel hidden", "labels: Press 'E' to dig", "First Person Controller plays dig", "Transform.position = (-1.5, 0, 1.5)",
			"Transform.position = (0, 1, 0)", "undiggingTheDog.dig = True");
	}

	[Fact]
	public void TvScareShowsTheScreenAndScaresOnlyTheFirstTime()
	{
		// Moving to (0, 1, -6) puts the player inside the TV's trigger box; leaving and coming
		// back must not scare again, so heavyBreathing appears once.
		var output = Game("move 0 0 -6", "wait 0.1", "show Heartbeat", "move 0 0 6", "move 0 0 -6", "wait 8", "show Heartbeat");
		InOrder(output, "TVScreen shown", "Breathing plays heavyBreathing", "AudioSource.pitch = 1.6", "Breathing plays normalBreathing", "AudioSource.pitch = 1\n");
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "heavyBreathing"));
	}

	[Fact]
	public void OverlayRevealsFadesScaresAndBeatsWhenIdle()
	{
		// Not Game: the cutscene runs, and only the seed is set, so the random idle picks come out
		// the same each run.
		var output = Play("game", "set Random seed 3", "send First Person Controller revealSecret", Player, "wait 3", Player,
			"send First Person Controller overlayShowupSmall 0.4", Player, "wait 0.5", "show Heartbeat", "wait 3", "show Heartbeat",
			"send First Person Controller IdleHearbeatEvents", "show Heartbeat", "wait 2", "show Heartbeat");
		InOrder(output, "SecretText shown", "First Person Controller plays secret", "ScreenOverlay.intensity = 0.29", "ScreenOverlay.enabled = True",
			"SecretText hidden", "ScreenOverlay.enabled = False",
			"ScreenOverlay.intensity = 0.39", "ScreenOverlay.enabled = True", "Fisheye.enabled = True", "AudioSource.pitch = 1.3", "AudioSource.pitch = 1\n",
			"First Person Controller plays ", "AudioSource.pitch = 1.2", "AudioSource.pitch = 1\n");
	}

	[Fact]
	public void MessageClearsThreeSecondsAfterItIsShown()
	{
		InOrder(Game("set Message text Hello", "set messageInfo hasText true", "wait 2.8", "show messageInfo", "wait 0.3"),
			"Message text: Hello", "messageInfo.hasText = False", "Message text: \n");
	}

	[Fact]
	public void PauseMenuOpensHoldsTimeAndServesItsButtons()
	{
		const string Send = "send First Person Controller ";
		var output = Game("press Cancel", "show Time", Send + "TurnShadows", "show QualitySettings", Send + "TurnShadows", "show QualitySettings",
			Send + "gotoAdvancedMenu", Send + "gotoPauseMenu", "press Cancel", "show Time", "press Cancel", Send + "LoadMenu", "wait 0.02", "show Time",
			"send Play OnMouseDown", "wait 0.4");
		// Time stops while the pause menu is open and returns to 1 both when it closes and when
		// LoadMenu leaves for the menu, where Play still loads the intro.
		InOrder(output, "PauseMenu shown", "Time.timeScale = 0", "ShadowsText text: SHADOWS : ON", "QualitySettings.shadowDistance = 100",
			"ShadowsText text: SHADOWS : OFF", "QualitySettings.shadowDistance = 0", "PauseMenu hidden", "AdvancedMenu shown", "PauseMenu shown",
			"AdvancedMenu hidden", "PauseMenu hidden", "Time.timeScale = 1", "PauseMenu shown", "level loaded: menu", "Time.timeScale = 1", "level loaded: intro");
		Assert.Contains("quit", Game(Send + "ExitGame"));
	}
}
