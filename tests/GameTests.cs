// One short test a job, through the scenes as example/ sets them up, then the rules they rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each fact drives the game through command strings and then reads state the stubs expose: drawn
/// GUI items, audio sources, PlayerPrefs, Screen, QualitySettings and the scene objects.
/// </summary>
public class JobTests : Play
{
    [Fact]
    public void MainMenuFadesInThenShowsItsButtonsAndPlaysTheMusic()
    {
        Scenes.Setup();
        Do("wait 1");
        Assert.Empty(Drawn("button"));
        Assert.True(GUI.lastFrame.Single(d => d.kind == "texture").alpha < 1);
        Do("wait 3");
        Assert.Equal(new[] { "Start", "Options", "Credits", "Exit" }, Drawn("button"));
        AudioSource music = Find<AudioSource>("Music");
        // Assert.Same checks reference identity, so the source must hold the very first clip of
        // the Audio component's music list.
        Assert.Same(Find<Audio>("Music").music[0], music.clip);
        // isPlaying compares Engine.realTime with the end time set at Play, so it holds only while
        // the clip's length divided by pitch has not yet passed.
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void StartLoadsTheLevelWithItsModeButtons()
    {
        ToLevel();
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(new[] { "Campaign Mode", "Single Map Manual Seed", "Endless Mode" }, Drawn("button"));
    }

    [Fact]
    public void OptionsSaveAppliesAndStoresThemAndCancelDropsTheResolution()
    {
        ToMenu();
        // Cancel after + must drop the resolution step: on reopening, the selector reads Default
        // again.
        Do("click Options", "click +", "click Cancel", "click Options", "frames 1");
        Assert.Contains("Default", Drawn("label"));
        Do("slide 1 0.25", "slide 2 1", "toggle 0", "toggle 1", "click +", "click Save", "frames 1");
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.Equal(0.25f, Find<AudioSource>("SFX").volume);
        Assert.Equal(0.25f, Find<AudioSource>("Music").volume);
        Assert.Equal((640, 480, false), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.Equal((1, 0, 0, 640), (PlayerPrefs.GetInt("Quality Level"), PlayerPrefs.GetInt("Lights"), PlayerPrefs.GetInt("Full"), PlayerPrefs.GetInt("Width")));
        // PlayerPrefs gives 0 for a missing key or a value stored under another type, so these
        // equalities also prove each key was written with its own type.
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("Volume"));
        // GetInt gives 0 both for a stored 0 and for no key, so HasKey tells the two apart.
        Assert.True(PlayerPrefs.HasKey("Lights"));
        Assert.Contains("Start", Drawn("button"));
    }

    [Fact]
    public void SavedOptionsAreInForceAtTheNextLoad()
    {
        // Each Set rewrites the settings file, so these values are already stored when the menu
        // loads and reads them.
        PlayerPrefs.SetInt("Quality Level", 2);
        PlayerPrefs.SetFloat("Volume", 0.3f);
        PlayerPrefs.SetInt("Lights", 0);
        PlayerPrefs.SetInt("Full", 1);
        PlayerPrefs.SetInt("Width", 800);
        PlayerPrefs.SetInt("Height", 600);
        ToMenu();
        Assert.Equal((2, 0.3f, 0.3f), (QualitySettings.GetQualityLevel(), Find<AudioSource>("SFX").volume, Find<AudioSource>("Music").volume));
        Assert.Equal((800, 600), (Screen.width, Screen.height));
        Assert.False(Find<Menu>("Menu").toggleLights);
        StartLevel("Campaign Mode");
        myGUI gui = Find<myGUI>("Controller");
        Assert.Equal((0.3f, false, 2), (gui.masterVolume, gui.toggleLights, gui.qualityLevel));
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("floor"));
        // NotEmpty comes first because Assert.All passes on an empty array; with Lights stored as
        // 0, no floor tile carries a Light.
        Assert.All(GameObject.FindGameObjectsWithTag("floor"), floor => Assert.Null(floor.GetComponent<Light>()));
    }

    [Fact]
    public void CreditsCrawlUpStopPastTheirEndAndEscapePutsThemBack()
    {
        ToMenu();
        Transform text = GameObject.Find("Credits").transform;
        float start = text.position.y;
        Do("click Credits", "wait 1");
        Assert.Empty(Drawn("button"));
        // One second after Credits the text has risen between 0.15 and 0.25, about 0.2 a second.
        Assert.InRange(text.position.y, start + 0.15f, start + 0.25f);
        Do("wait 5");
        // Six seconds in, it rests near 0.8 rather than still climbing, so the crawl stops past
        // its end.
        Assert.InRange(text.position.y, 0.8f, 0.81f);
        Do("key Escape", "frames 1");
        // Exact equality: Escape restores the stored starting height, not one near it.
        Assert.Equal(start, text.position.y);
        Assert.Contains("Credits", Drawn("button"));
    }

    [Fact]
    public void ExitEndsTheRun()
    {
        ToMenu();
        Do("click Exit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void WithThePromptOffTheCampaignStartsAtOnce()
    {
        ToMenu();
        Do("click Start");
        // The prompt is turned off before the two frames that follow Start, so the level scene
        // starts the campaign's first level, mode 1 with counter 1, with no prompt.
        Controller.turnOnPrompt = false;
        Do("frames 2");
        Assert.Equal((1, 1), (Controller.mode, Controller.LevelCounter));
        Assert.NotNull(Player);
    }

    [Fact]
    public void CampaignTitlesTheLevelAndTheHoleBringsTheNext()
    {
        ToLevel();
        Do("click Campaign Mode", "frames 30");
        // The first label drawn is the title; thirty frames in, an alpha between 0.1 and 0.3 shows
        // it is still fading in.
        GUIDrawn title = GUI.lastFrame.First(d => d.kind == "label");
        Assert.Equal("Level 1", title.text);
        Assert.InRange(title.alpha, 0.1f, 0.3f);
        Do("wait 5");
        Assert.Empty(Drawn("label"));
        // Landing on the hole plays the first sound clip while the counter still reads 1; only a
        // second later does it read 2, so the next level comes after a delay.
        Do("walk " + WalkToHole(), "wait 1");
        AudioSource sfx = Find<AudioSource>("SFX");
        Assert.Same(Find<Audio>("SFX").sound[0], sfx.clip);
        Assert.True(sfx.isPlaying);
        Assert.Equal(1, Controller.LevelCounter);
        Do("wait 1");
        Assert.Equal(2, Controller.LevelCounter);
        Assert.Contains("Level 2", Drawn("label"));
    }

    [Fact]
    public void ManualSeedBuildsTheSameMapFromTheSameText()
    {
        ToLevel("Single Map Manual Seed");
        Assert.Equal(new[] { "1", "Type seed here" }, Drawn("field"));
        ManualLevel("1", "carrot");
        string map = Host.Map();
        BackToManualSeed();
        ManualLevel("1", "carrot");
        // Equal map texts show the same seed text builds the same layout.
        Assert.Equal(map, Host.Map());
        BackToManualSeed();
        ManualLevel("1", "thistle");
        Assert.NotEqual(map, Host.Map());
        // Both texts give digit strings past the int range.
        BackToManualSeed();
        ManualLevel("1", "seed2");
        map = Host.Map();
        BackToManualSeed();
        ManualLevel("1", "seed19");
        // Differing maps here show the two overlong seeds still build different layouts.
        Assert.NotEqual(map, Host.Map());
    }

    [Fact]
    public void EndlessModeBuildsANewLevelAfterTheHole()
    {
        ToLevel("Endless Mode");
        GameObject first = Player;
        Do("walk " + WalkToHole(), "wait 2");
        // The implicit bool operator is false once an object is destroyed, so this proves the old
        // player was removed though the reference remains.
        Assert.False(first);
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
        Assert.Single(Engine.Objects, o => o.GetComponent<EndTrigger>() != null);
        Assert.Equal((3, 0), (Controller.mode, Controller.LevelCounter));
        Assert.Empty(Drawn("button"));
    }

    [Fact]
    public void ABuiltLevelHasOnePlayerOnTheSpawnAHoleRingedByEndBlocksAndBorderWalls()
    {
        ToLevel("Single Map Manual Seed");
        ManualLevel("1", "carrot");
        // Assert.Single returns the one match, so this both checks there is exactly one player and
        // takes its position.
        Vector3 player = Assert.Single(GameObject.FindGameObjectsWithTag("Player")).transform.position;
        // Only x and z are matched, so the player's height above the floor plays no part.
        Assert.Contains(GameObject.FindGameObjectsWithTag("floor"), f => f.transform.position.x == player.x && f.transform.position.z == player.z);
        Vector3 hole = Engine.Objects.Single(o => o.GetComponent<EndTrigger>() != null).transform.position;
        Vector3[] ends = GameObject.FindGameObjectsWithTag("EndWall").Select(e => e.transform.position).ToArray();
        Assert.Equal(8, ends.Length);
        // Eight blocks each within one tile of the hole on x and z ring its three-by-three square.
        Assert.All(ends, e => Assert.True(Math.Abs(e.x - hole.x) <= 1 && Math.Abs(e.z - hole.z) <= 1));
        // Keeping y equal to 0 leaves only the ground row of walls.
        var walls = GameObject.FindGameObjectsWithTag("wall").Select(w => w.transform.position).Where(p => p.y == 0)
            .Select(p => ((int)p.x, (int)p.z)).ToHashSet();
        // A 15-tile map has its border walls at -1 and 15; i runs from -1 to 14, so each edge is
        // checked from its corner onward.
        for (int i = -1; i < 15; i++)
            Assert.True(walls.Contains((i, -1)) && walls.Contains((i, 15)) && walls.Contains((-1, i)) && walls.Contains((15, i)));
        // A room's trigger tile adds a ninth end block here.
        BackToManualSeed();
        ManualLevel("2", "s52");
        Assert.Equal(9, GameObject.FindGameObjectsWithTag("EndWall").Length);
    }

    [Fact]
    public void FloorTilesStartDarkAndLightUpUnderThePlayer()
    {
        ToLevel("Single Map Manual Seed");
        ManualLevel("1", "carrot");
        // Each floor tile's CubeInteract is found among its children; its parent transform holds
        // the renderer and Light checked below.
        CubeInteract[] tiles = Engine.Objects.Where(o => o.tag == "floor").Select(o => o.GetComponentInChildren<CubeInteract>()).ToArray();
        Vector3 spawn = Player.transform.position;
        Func<CubeInteract, Vector3, bool> under = (t, p) => t.transform.position.x == p.x && t.transform.position.z == p.z;
        // A tile counts as lit when its red and green add up to more than 0.05.
        Func<CubeInteract, bool> lit = t => t.transform.parent.renderer.material.color.r + t.transform.parent.renderer.material.color.g > 0.05f;
        Assert.All(tiles.Where(t => !under(t, spawn)), t => Assert.False(lit(t)));
        Assert.All(tiles.Where(t => !under(t, spawn)), t => Assert.Equal(0, t.transform.parent.GetComponent<Light>().intensity));
        Do("walk " + PathToHole()[0]);
        CubeInteract stepped = tiles.Single(t => under(t, Player.transform.position));
        Assert.True(lit(stepped));
        Light light = stepped.transform.parent.GetComponent<Light>();
        Assert.Equal(0.5f, light.intensity);
        Assert.True(light.color.r + light.color.g + light.color.b > 0);
        Assert.Equal(2, tiles.Count(lit));
        Do("wait 15");
        // Color equality allows a squared difference below 1e-10, so after fifteen seconds the
        // tile must have faded back almost exactly to prevColor.
        Assert.True(stepped.transform.parent.renderer.material.color == stepped.prevColor);
    }

    [Fact]
    public void EndBlocksFlipOnEachTouchAndPuzzleBoolsFollow()
    {
        ToLevel("Single Map Manual Seed");
        ManualLevel("1", "carrot");
        GameObject block = GameObject.FindGameObjectsWithTag("EndWall").Single(e => e.GetComponent<EndID>().ID == 0);
        List<string> path = PathTo(block.transform.position);
        // off is the reverse of onto: onto "n" sits at index 1 in "snwe", and "nsew"[1] is "s".
        string onto = path.Last(), off = "nsew"["snwe".IndexOf(onto)].ToString();
        foreach (string step in path) Do("walk " + step);
        EndID id = block.GetComponent<EndID>();
        string first = block.renderer.material.name;
        Assert.Equal((1, false), (id.state, id.Unlocked));
        // Stepping off and back on makes a new touch, since the physics step sends OnTriggerEnter
        // only for a pair that was not touching on the step before.
        Do("walk " + off, "walk " + onto);
        Assert.Equal((0, true, true), (id.state, id.Unlocked, Controller.PuzzleBools[id.ID]));
        Assert.NotEqual(first, block.renderer.material.name);
        Do("walk " + off, "walk " + onto);
        // The second touch flips the block back: state 1, its puzzle flag false and the first
        // material again.
        Assert.Equal((1, false), (id.state, Controller.PuzzleBools[id.ID]));
        Assert.Equal(first, block.renderer.material.name);
    }

    [Fact]
    public void EscapePausesTimeUntilResumeAndMainMenuResetsTheLevelCount()
    {
        ToLevel("Campaign Mode");
        Do("key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Paused", Drawn("label"));
        Do("click Resume");
        Assert.Equal(1, Time.timeScale);
        // The controller is held before leaving so its counter can still be read after the menu
        // loads.
        DunGen dunGen = Controller;
        Do("key Escape", "click Main Menu", "frames 1");
        Assert.Equal((1, 0, 1f), (Application.loadedLevel, dunGen.LevelCounter, Time.timeScale));
    }

    [Fact]
    public void InLevelOptionsSaveStoresAndReturnsToPaused()
    {
        ToLevel("Campaign Mode");
        // Options opened from the pause menu save and then return to Paused, with time still
        // stopped.
        Do("key Escape", "click Options", "slide 1 0.7", "toggle 1", "click Save", "frames 1");
        Assert.Equal((0.7f, 0), (PlayerPrefs.GetFloat("Volume"), PlayerPrefs.GetInt("Lights")));
        Assert.Equal(0.7f, Find<AudioSource>("Music").volume);
        Assert.Contains("Paused", Drawn("label"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void FootstepsPlayTheSeasonsClipsAtItsPitchOnlyInTheLevelAndNotWhilePaused()
    {
        ToMenu();
        Input.HoldButton("Vertical", true);
        Do("frames 30");
        Input.HoldButton("Vertical", false);
        // AudioSource.Play prints lines starting "[audio]" and the source's name, so this prefix
        // catches any sound from the SFX source.
        Assert.DoesNotContain(printed, line => line.StartsWith("[audio] SFX"));
        StartLevel();
        ManualLevel("1", "carrot");
        Audio audio = Find<Audio>("SFX");
        Do("walk " + WalkToHole().Replace("n", "s"));
        Assert.Equal(Audio.Seasons.Summer, audio.currentSeason);
        Assert.Contains(audio.audio.clip, audio.SummerWalk);
        Assert.Equal(1.1f, audio.audio.pitch);
        Do("key Escape", "wait 1");
        // printed is cleared once paused, so only lines from the walk during the pause are
        // checked.
        printed.Clear();
        Do("walk n");
        Assert.DoesNotContain(printed, line => line.StartsWith("[audio] SFX"));
    }

    [Fact]
    public void WallsNearThePlayerShowAndWallsLeftBehindHide()
    {
        ToLevel("Single Map Manual Seed");
        ManualLevel("1", "carrot");
        Vector3 start = Player.transform.position;
        Do("walk " + WalkToHole());
        Vector3 p = Player.transform.position;
        // Near means within three tiles on both x and z.
        Func<Vector3, Vector3, bool> near = (a, b) => Math.Abs(a.x - b.x) < 3 && Math.Abs(a.z - b.z) < 3;
        var walls = GameObject.FindGameObjectsWithTag("wall").Where(w => w.transform.position.y == 0).ToArray();
        Assert.All(walls.Where(w => near(w.transform.position, p)), w => Assert.True(w.renderer.enabled));
        var left = walls.Where(w => near(w.transform.position, start) && !near(w.transform.position, p)).ToArray();
        // NotEmpty keeps the next Assert.All from passing on nothing.
        Assert.NotEmpty(left);
        Assert.All(left, w => Assert.False(w.renderer.enabled));
    }

    [Fact]
    public void SoundAndMusicOutliveEachSceneLoad()
    {
        Scenes.Setup();
        GameObject sfx = GameObject.Find("SFX"), music = GameObject.Find("Music");
        Do("wait 4", "click Start", "frames 1", "key Escape", "click Main Menu", "frames 1");
        // Single returns the one object named SFX, and Same proves it is the object found before
        // both loads, not a fresh one.
        Assert.Same(sfx, Assert.Single(Engine.Objects, o => o.name == "SFX"));
        Assert.Same(music, Assert.Single(Engine.Objects, o => o.name == "Music"));
    }
}

public class RuleTests : Play
{
    /// <summary>
    /// The largest wall x is the far border column, which stands at the map size: 15 for a 15-tile
    /// map, matching the border check above.
    /// </summary>
    static int MapSize() { return GameObject.FindGameObjectsWithTag("wall").Max(w => (int)w.transform.position.x); }

    [Fact]
    public void TheSizeBoxGivesTheSmallestMapForEmptyNonNumberAndZeroAndTheLargestForFive()
    {
        ToLevel("Single Map Manual Seed");
        // Empty text, text that is not a number, and 0 all give the smallest map, 15; "5" gives
        // 45.
        foreach (var (size, tiles) in new[] { ("", 15), ("big", 15), ("0", 15), ("5", 45) })
        {
            ManualLevel(size, "carrot");
            Assert.Equal(tiles, MapSize());
            BackToManualSeed();
        }
    }

    [Fact]
    public void TheCampaignRunsThreeMoreSmallLevelsThenThreeMediumOnesThenTheModeMenu()
    {
        ToLevel("Campaign Mode");
        // The campaign starts on level 1, so three more holes give 15-tile maps, the next three
        // 30-tile maps, and the seventh hole brings back the mode menu with the counter at 7.
        foreach (int size in new[] { 15, 15, 15, 30, 30, 30 })
        {
            Do("walk " + WalkToHole(), "wait 2");
            Assert.Equal(size, MapSize());
        }
        Do("walk " + WalkToHole(), "wait 2");
        Assert.Equal(new[] { "Campaign Mode", "Single Map Manual Seed", "Endless Mode" }, Drawn("button"));
        Assert.Equal(7, Controller.LevelCounter);
    }

    [Fact]
    public void TheResolutionSelectorWrapsBothWays()
    {
        ToMenu();
        // The selector is tried from the main menu and from the pause menu; from Default, - wraps
        // to 1920x1080 and + goes on to 640x480, so Default sits between the largest and the
        // smallest.
        foreach (string[] open in new[] { new[] { "click Options" }, new[] { "click Start", "frames 1", "key Escape", "click Options" } })
        {
            Do(open);
            Do("click -", "frames 1");
            Assert.Contains("1920x1080", Drawn("label"));
            Do("click +", "frames 1");
            Assert.Contains("Default", Drawn("label"));
            Do("click +", "frames 1");
            Assert.Contains("640x480", Drawn("label"));
            Do("click Cancel");
        }
    }

    [Fact]
    public void EscapeStepsFromGameToPausedAndFromOptionsBackToPaused()
    {
        ToLevel("Campaign Mode");
        Do("key Escape", "click Options", "frames 1");
        Assert.Contains("Options", Drawn("label"));
        // Escape in Options goes back to Paused with time still stopped; a second Escape resumes
        // the game.
        Do("key Escape", "frames 1");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Paused", Drawn("label"));
        Do("key Escape", "frames 1");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("Paused", Drawn("label"));
    }
}
