/*
 * These tests check the main menu scene: panel switching, level locks that read per-level prefs,
 * New Game and Continue loading level 1 through the async loading slider, deleting a save, and
 * SaveController's serialized data and typed settings with their defaults.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A serializable type that is not one of the game's, used to show that LoadPrefData throws
/// SerializationException for it.
/// </summary>
[Serializable]
public class ForeignData
{
    public int x = 1;
}

public class MenuTests : Play
{
    [Fact]
    public void MenuStartsOnTheMainPanelAndPlayAndBackSwitchPanels()
    {
        Assert.True(Shown("Play"));
        Assert.False(Shown("Back"));
        Assert.False(Shown("LoadSlider"));
        // The menu schedules an ad and logs "ad after 3 s" on start.
        Assert.Contains("ad after 3 s", log.ToString());
        Run("click Play");
        Assert.False(Shown("Play"));
        Assert.True(Shown("Back"));
        Run("click Back");
        Assert.True(Shown("Play"));
        Assert.False(Shown("Back"));
    }

    [Fact]
    public void LevelOneIsOpenAndTheNextOpensAtAThousandXp()
    {
        Run("click Play");
        Assert.True(Shown("NewGame1"));
        Assert.False(Shown("Continue1"));
        Assert.False(Shown("NewGame2"));
        Assert.Equal("Locked", Get<Image>("Lock2").sprite.name);
        // These prefs are set after the constructor has started the menu, so Host.Start runs again
        // to read them. 1000 experience on level 1 opens level 2.
        PlayerPrefs.SetInt("1Exp", 1000);
        PlayerPrefs.SetInt("1IsSave", 1);
        Host.Start();
        Run("click Play");
        Assert.True(Shown("Continue1"));
        Assert.True(Shown("NewGame2"));
        Assert.False(Shown("Continue2"));
        Assert.Equal("Unlocked", Get<Image>("Lock2").sprite.name);
    }

    [Fact]
    public void NewGameLoadsTheLevelThroughTheLoadingSliderButNotALockedOne()
    {
        // Level 2 is locked, so NewGame(2) loads nothing and shows no slider.
        Get<ButtonEvents>("Menu").NewGame(2);
        Run("wait 4");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Shown("LoadSlider"));
        Run("click Play", "click NewGame1", "wait 2");
        // The loading slider follows the async load, whose progress rises by a half per frame end.
        // It is at 0.5 after two waits, and level 1 is active after two more.
        Assert.Equal(0.5f, Get<Slider>("LoadSlider").value);
        Run("wait 2");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Shown("Player"));
    }

    [Fact]
    public void ContinueLoadsTheLevelAndRestoresItsSaveAndWithoutOneDoesNothing()
    {
        // With no save, Continue(1) stays on the menu.
        Get<ButtonEvents>("Menu").Continue(1);
        Run("wait 4");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        NewGame();
        // Twenty waits right put the player at 1.8 before saving, and Continue1 must bring back
        // that x.
        Run("down ButtonRight", "wait 20", "up ButtonRight", "click PauseButton", "click Save", "click Exit", "wait 2");
        Run("click Play", "click Continue1", "wait 4");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1.8f, Player.position.x, 3);
    }

    [Fact]
    public void DeleteSaveClearsTheMarkAndHidesContinue()
    {
        PlayerPrefs.SetInt("1IsSave", 1);
        // The prefs file is deleted first, so the "i\t1IsSave\t0" line below can only come from a
        // save written after Delete1.
        File.Delete("playerprefs.txt");
        Host.Start();
        Run("click Play");
        Assert.True(Shown("Continue1"));
        // Host.Main reads its commands from standard input, here the two lines given.
        Console.SetIn(new StringReader("click Play\nclick Delete1\n"));
        Host.Main();
        Assert.False(Shown("Continue1"));
        Assert.Equal(0, PlayerPrefs.GetInt("1IsSave"));
        Assert.Contains("i\t1IsSave\t0", File.ReadAllLines("playerprefs.txt"));
    }

    [Fact]
    public void SaveControllerKeepsDataUnderAKeyAndRefusesForeignTypes()
    {
        PlayerSaveData data = new PlayerSaveData { PlayerPosition = new Vector3(1, 2, 3), PlayerHP = 7 };
        // Saving data makes HasSaveGame true, and after DeleteSaveGame loading the key gives null.
        Assert.True(SaveController.SavePrefData("Data", data));
        Assert.True(SaveController.HasSaveGame());
        PlayerSaveData back = SaveController.LoadPrefData<PlayerSaveData>("Data");
        Assert.Equal(7, back.PlayerHP);
        Assert.True(new Vector3(1, 2, 3) == back.PlayerPosition);
        SaveController.SavePrefData("Other", new ForeignData());
        Assert.Throws<SerializationException>(() => SaveController.LoadPrefData<ForeignData>("Other"));
        SaveController.DeleteSaveGame();
        Assert.False(SaveController.HasSaveGame());
        Assert.Null(SaveController.LoadPrefData<PlayerSaveData>("Data"));
    }

    [Fact]
    public void SaveControllerSettingsReadTheirDefaultsWhenUnsetOrUnparsable()
    {
        // IsFirstPlay is true only on its first read. IsShowedTutorial is false until set.
        Assert.True(SaveController.IsFirstPlay);
        Assert.False(SaveController.IsFirstPlay);
        Assert.False(SaveController.IsShowedTutorial);
        SaveController.IsShowedTutorial = true;
        Assert.True(SaveController.IsShowedTutorial);
        Assert.Equal(5, SaveController.GetInt("Level", 5));
        // A string under "Level" is not read as an int or a bool, so GetInt gives the default 5
        // and GetBool gives false.
        SaveController.SetString("Level", "high");
        Assert.Equal(5, SaveController.GetInt("Level", 5));
        Assert.False(SaveController.GetBool("Level", false));
        SaveController.SetFloat("Level", 0.5f);
        Assert.Equal(0.5f, SaveController.GetFloat("Level", 1));
        // With empty prefs the default sound is 0.
        Assert.Equal(0f, SaveController.GetDefaultSound);
    }
}
