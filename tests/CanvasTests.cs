/*
 * These tests play level 1 through the host by clicking buttons, pressing and releasing them,
 * moving the mouse and waiting. They then check PlayerState, the children of the Enemies and
 * Enviropment containers, and which UI objects are shown. They cover the pause menu, save and
 * load, the bag, building, crafting, the torch and rewarded ads. Each test starts from the menu
 * with empty prefs, and NewGame takes it to the level's first frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The level's canvases: pause menu, save, bag, build, craft, torch and rewarded ads.</summary>
public class CanvasTests : Play
{
    [Fact]
    public void PauseFreezesTimeAndTheMenuContinuesRestartsExitsAndLoadsOnlyASave()
    {
        NewGame();
        GameObject player = Find("Player");
        // While paused, the 20 waits pass at time scale 0, so holding ButtonRight must leave the
        // player at x 0.
        Run("click PauseButton", "down ButtonRight", "wait 20", "up ButtonRight");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0f, Player.position.x);
        Assert.False(Shown("Load"));
        // Load is called on the camera's Menu while nothing is saved, and the player found before
        // is still there afterwards, so without a save it reloads nothing.
        OnCamera<Menu>().Load();
        Run("click Continue", "wait 2");
        Assert.True(player != null);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("Continue"));
        // Restart reloads build index 1, which removes the player object found before it, and time
        // runs again at scale 1.
        Run("click PauseButton", "click Restart", "wait 2");
        Assert.True(player == null);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Run("click PauseButton", "click Exit", "wait 2");
        Assert.True(Shown("Play"));
    }

    [Fact]
    public void SaveKeepsTheGameAndLoadBringsItBack()
    {
        NewGame();
        NoEnemies();
        // NoEnemies has stopped spawning, so this one kind-1 enemy at x 8 is the only one, and the
        // load must bring back exactly it.
        Spawn(OnCamera<BotsSpaun>().enemys[1], 8, 0, "Enemies");
        PlayerState.AddExp(7);
        // The ground block removed here must still be inactive after loading (checked below).
        OnCamera<EnviropmentSpaun>().SetGroundDelete(Find("Ground").transform.GetChild(5).position);
        // Ten waits left put the player at x -0.9 facing left. A torch and a plank are crafted
        // before saving.
        Run("down ButtonLeft", "wait 10", "up ButtonLeft", "click CraftButton", "click TorchRecipe", "click PlankRecipe", "click CloseCraft");
        Run("click Tool2", "wait 50", "click PauseButton", "click Save");
        float time = OnCamera<Timer>().GetTime();
        (int, int) saved = (PlayerState.GetTree(), PlayerState.GetCoal());
        int things = Count("Enviropment");
        // Wood, experience, position and tool all change after the save, so each assert below
        // shows that Load undid the change: experience goes back to 7, not 10.
        PlayerState.AddTree(5);
        PlayerState.AddExp(3);
        Run("click Continue", "click Tool0", "down ButtonRight", "wait 30", "up ButtonRight", "click PauseButton", "click Load", "wait 2");
        Assert.Equal(-0.9f, Player.position.x, 3);
        Assert.Equal(-1f, Player.localScale.x);
        Assert.Equal(7, PlayerState.GetExp());
        Assert.Equal(saved, (PlayerState.GetTree(), PlayerState.GetCoal()));
        Assert.Equal(2, PlayerState.GetInstrument());
        Assert.Equal(time, OnCamera<Timer>().GetTime());
        Assert.Equal(1, Count("Enemies"));
        Assert.Equal(things, Count("Enviropment"));
        Assert.False(Find("Ground").transform.GetChild(5).gameObject.activeSelf);
        // The torch crafted before saving brings back its Tool3 slot.
        Assert.True(Shown("Tool3"));
        Run("click BagButton");
        Assert.Equal("1", CountOf("Plank"));
        // A cap of one makes the restored enemy fill it, so 110 waits (past the roughly 100 after
        // which the spawn test sees its first enemy) add none.
        OnCamera<BotsSpaun>().maxEnemySpawned = 1;
        Run("click CloseBag", "wait 110");
        Assert.Equal(1, Count("Enemies"));
    }

    [Fact]
    public void TheBagSyncsSelectsDropsAndTurnsCraftRedWhenFull()
    {
        NewGame();
        // A new game starts with 2 wood, so after adding 3 the Wood slot shows 5.
        PlayerState.AddTree(3);
        int things = Count("Enviropment");
        // Drop with no slot selected changes nothing: the count stays 5 and nothing is added to
        // Enviropment.
        Run("click BagButton", "click Drop");
        Assert.Equal("5", CountOf("Wood"));
        Assert.Equal(things, Count("Enviropment"));
        // After selecting slot 0, each Drop takes one wood from PlayerState and the bag, and adds
        // a Wood object as Enviropment's new last child at x 1.
        Run("click Slot0", "click Drop");
        Assert.Equal("Wood", TextOf("InfoText"));
        Assert.Equal("Wood", Get<Image>("InfoImage").sprite.name);
        Assert.Equal("4", CountOf("Wood"));
        Assert.Equal(4, PlayerState.GetTree());
        Transform dropped = Find("Enviropment").transform.GetChild(things);
        Assert.Equal("Wood", dropped.name);
        Assert.Equal(1f, dropped.position.x, 3);
        // The four further drops use up the remaining wood. The 3 added next must reappear as "3"
        // after the metal recipe clicks.
        Run("click Drop", "click Drop", "click Drop", "click Drop", "click CloseBag");
        PlayerState.AddTree(3);
        Run("click BagButton", "click CloseBag", "click CraftButton", "click MetalRecipe", "click MetalRecipe", "click CloseCraft", "click BagButton");
        Assert.Equal("3", CountOf("Wood"));
        Run("click CloseBag", "click CraftButton", "click PlankRecipe", "click CloseCraft", "click BagButton");
        Assert.Equal("Plank", Find("Slot4").transform.GetChild(1).GetComponent<Image>().sprite.name);
        // Adding every bag object again fills the bag, and a full bag turns CraftButton red.
        Bag bag = OnCamera<SaveGame>().bag;
        foreach (GameObject item in bag.Objects)
            bag.AddToBag(item);
        Assert.Equal(Color.red, Get<Image>("CraftButton").color);
    }

    [Fact]
    public void BuildPlacesTheChosenBlockOnFreeCellsInReachAndReturnsTheRest()
    {
        NewGame();
        NoEnemies();
        // 2 starting wood plus 2 pay for the two planks.
        PlayerState.AddTree(2);
        Run("click CraftButton", "click PlankRecipe", "click PlankRecipe", "click CloseCraft");
        // Build with the Wood slot selected does not start building, so StopBuild stays hidden.
        Run("click BagButton", "click Slot0", "click Build");
        Assert.False(Shown("StopBuild"));
        // Holding the mouse at 784,288 places one plank in cell (2,-1). The next 30 waits add none
        // there, leaving BuildCount at 1.
        Run("click Slot4", "click Build", "mouse 784 288", "wait 30");
        Assert.True(Shown("StopBuild"));
        Assert.Equal(1, Find("Enviropment").transform.Cast<Transform>().Count(t => t.name == "Plank" && t.position.x == 2 && t.position.y == -1));
        Run("wait 30");
        Assert.Equal("1", TextOf("BuildCount"));
        // Stopping the build returns the unplaced plank to the bag.
        Run("mouseup", "click StopBuild", "click BagButton");
        Assert.False(Shown("StopBuild"));
        Assert.Equal("1", CountOf("Plank"));
    }

    [Fact]
    public void CraftingTakesTheCostAndFillsTheBagOnlyWhenItCan()
    {
        NewGame();
        Run("click CraftButton");
        // An affordable recipe is white and one that cannot be paid for is not.
        Assert.Equal(Color.white, Get<Image>("PlankRecipe").color);
        Assert.NotEqual(Color.white, Get<Image>("CrystalRecipe").color);
        // The crystal click takes nothing because there is no abstract resource. The plank costs 1
        // of the 2 starting wood.
        Run("click CrystalRecipe", "click PlankRecipe", "click CloseCraft", "click BagButton");
        Assert.Equal((1, 0), (PlayerState.GetTree(), PlayerState.GetAbstractRes()));
        Assert.Equal("1", CountOf("Plank"));
        Bag bag = OnCamera<SaveGame>().bag;
        foreach (GameObject item in bag.Objects)
            bag.AddToBag(item);
        // With the bag filled, crafting stone is still expected to leave the rock count at 2.
        Run("click CloseBag", "click CraftButton", "click StoneRecipe");
        Assert.Equal(2, PlayerState.GetRock());
    }

    [Fact]
    public void TheCraftedTorchBurnsNinetySecondsThenItsRecipeReturns()
    {
        NewGame();
        NoEnemies();
        Run("click CraftButton");
        GameObject recipe = Find("TorchRecipe");
        // 0.55 to 0.56 of the bar left matches 40 of 90 seconds gone, so the 2000 waits stand for
        // 40 s. The further 2550 waits carry the total past 90 s.
        Run("click TorchRecipe", "click CloseCraft", "click Tool3", "wait 2000");
        Assert.False(recipe.activeSelf);
        Assert.True(Shown("Torch"));
        Assert.InRange(Get<Slider>("TorchSlider").value, 0.55f, 0.56f);
        Run("wait 2550");
        Assert.False(Shown("Torch"));
        Assert.False(Shown("Tool3"));
        Assert.True(recipe.activeSelf);
    }

    [Fact]
    public void RewardedAdsRefillHealthFoodAndWater()
    {
        NewGame();
        PlayerState.SetHealth(3);
        PlayerState.SetFood(2);
        PlayerState.SetWater(1);
        Run("click AddHealth", "click AddFood", "click AddWater");
        // Each ad refills its stat to the maximum shown in the HUD: health 20, food 10 and water
        // 10.
        Assert.Equal((20, 10, 10), (PlayerState.GetHealth(), PlayerState.GetFood(), PlayerState.GetWater()));
        Assert.Contains("rewarded ad", log.ToString());
    }
}
