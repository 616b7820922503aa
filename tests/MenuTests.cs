// The main menu, level select, and the Win and Lost screens.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives scenes through Play, whose Load runs two frames so scene scripts have started
/// before any assertion.
/// </summary>
public class MenuTests
{
    [Fact]
    public void MenuShowsBannerAndStartLoadsLevel01()
    {
        // Output captures console text only during the load, so both ad lines must appear in this
        // order, joined by a newline.
        string shown = Play.Output(() => Play.Load(Scenes.Menu));
        Assert.Contains("ads: initialised\nads: small banner, bottom centre", shown);
        Play.Click("Start");
        Assert.Equal("Level01", Application.loadedLevelName);
    }

    [Fact]
    public void MenuSelectLevelShowsInterstitialThenLoads()
    {
        Play.Load(Scenes.Menu);
        // Capturing only the click checks that the interstitial is printed before the switch to
        // SelectLevel.
        string shown = Play.Output(() => Play.Click("SelectLevel"));
        Assert.Contains("ads: interstitial\nscene: SelectLevel", shown);
    }

    [Fact]
    public void MenuSoldierFacesPlayerAndMusicOutlivesLoads()
    {
        Play.Load(Scenes.Menu);
        GameObject music = GameObject.Find("Music");
        Transform soldier = GameObject.Find("Sci-fi Soldier").transform;
        Vector3 player = GameObject.FindGameObjectWithTag(Tags.player).transform.position;
        // The target is the player's position dropped to y = 0, measured from the soldier and
        // compared with its facing within 1e-4.
        Vector3 toPlayer = new Vector3(player.x, 0, player.z) - soldier.position;
        Assert.True(Vector3.Distance(soldier.forward, toPlayer.normalized) < 1e-4f);
        // Standing higher, it still faces the player level, not a point on the ground.
        soldier.position = new Vector3(2, 3, 0);
        Application.Frame();
        Assert.Equal(0, soldier.forward.y, 4);
        Play.Load("Level01");
        Play.Load("Win");
        // Assert.Same passes only if the Music object found before both loads is still the one
        // found after them.
        Assert.Same(music, GameObject.Find("Music"));
    }

    [Fact]
    public void SelectLevelButtonsLoadTheirLevels()
    {
        // Button LevelN must load Level0N, so Level3 loads Level03, and each pass reloads
        // SelectLevel first.
        for (int level = 1; level <= 4; level++)
        {
            string shown = Play.Output(() => Play.Load("SelectLevel"));
            Assert.Contains("ads: small banner, bottom centre", shown);
            Play.Click("Level" + level);
            Assert.Equal("Level0" + level, Application.loadedLevelName);
        }
    }

    [Fact]
    public void RetryAndNextFollowTheRecordedLevel()
    {
        // With "Level3" recorded, Retry loads Level03 and Next loads Level04, from Win and Lost
        // alike.
        Tags.levelNames = "Level3";
        Play.Load("Win");
        Play.Click("Retry");
        Assert.Equal("Level03", Application.loadedLevelName);
        Play.Load("Lost");
        Play.Click("Next");
        Assert.Equal("Level04", Application.loadedLevelName);

        Tags.levelNames = "Level4";
        Play.Load("Win");
        // After Level4 there is no next level, so Next shows the interstitial and opens
        // SelectLevel.
        string shown = Play.Output(() => Play.Click("Next"));
        Assert.Contains("ads: interstitial\nscene: SelectLevel", shown);

        // With no recorded level, neither Retry nor Next loads a scene, so Lost stays loaded.
        Tags.levelNames = null;
        Play.Load("Lost");
        Play.Click("Retry");
        Play.Click("Next");
        Assert.Equal("Lost", Application.loadedLevelName);
    }
}
