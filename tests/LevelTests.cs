/*
 * These tests check level 1 play through the host: walking, jumping, hitting and digging, tool
 * choice, pickups, food and water running down, the day clock and sky, enemy spawning and attacks,
 * death, the camera, clouds, the screenshot key and the texture helpers. Positions are checked
 * against waits. Ten waits of walking move the player 0.9, the player stands at y -2, and 200
 * waits are the clouds' four seconds.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play
{
    [Fact]
    public void ButtonsWalkAndTurnThePlayerAndReleaseStopsIt()
    {
        NewGame();
        Run("down ButtonRight", "wait 10", "up ButtonRight", "wait 10");
        // Ten waits move the player 0.9, and the ten waits after release add nothing, so release
        // stops it at once.
        Assert.Equal(0.9f, Player.position.x, 3);
        Run("down ButtonLeft", "wait 10", "up ButtonLeft");
        Assert.Equal(0f, Player.position.x, 3);
        Assert.Equal(-1f, Player.localScale.x);
    }

    [Fact]
    public void JumpLiftsThePlayerFromTheGroundButNotInTheAir()
    {
        NewGame();
        Assert.True(Get<Grounded>("GroundSensor").isGrounded);
        // Five waits after jumping, the player is above -1.8, up from -2.
        Run("click Jump", "wait 5");
        Assert.True(Player.position.y > -1.8f);
        float rise = Player.GetComponent<Rigidbody2D>().velocity.y;
        // A second jump while airborne leaves the vertical speed as it was. Assert.Single then
        // requires exactly one "play jump" line in the log.
        Run("click Jump");
        Assert.Equal(rise, Player.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Single(log.ToString().Split('\n'), "play jump");
        Run("wait 100");
        Assert.Equal(-2f, Player.position.y, 3);
    }

    [Fact]
    public void HittingBreaksATreeWithTheAxeAndWoundsAndKillsAnEnemy()
    {
        NewGame();
        // The level's own environment is cleared so the only tree is the one placed 1.2 ahead.
        foreach (Transform t in Find("Enviropment").transform)
            Object.Destroy(t.gameObject);
        GameObject tree = Spawn(OnCamera<EnviropmentSpaun>().trees[0], 1.2f, -2.5f, "Enviropment");
        // Tool1 is the axe. Holding Hit for 150 waits fells the tree, adding wood above the
        // starting 2 and 1 experience.
        Run("click Tool1", "down Hit", "wait 150", "up Hit", "wait 25");
        Assert.True(tree == null);
        Assert.True(PlayerState.GetTree() > 2);
        Assert.Equal(1, PlayerState.GetExp());
        GameObject enemy = Spawn(OnCamera<BotsSpaun>().enemys[0], 1.2f, -2, "Enemies");
        // Fifteen waits of hitting with Tool0 leave the enemy at health 4. Thirty more kill it,
        // and the kill lifts experience from 1 to 11.
        Run("click Tool0", "down Hit", "wait 15", "up Hit");
        Assert.Equal(4, enemy.GetComponent<EnemyHealth>().health);
        Run("down Hit", "wait 30", "up Hit");
        Assert.Equal(11, PlayerState.GetExp());
        // The dead enemy stays for a while and is gone 60 waits later.
        Run("wait 60");
        Assert.True(enemy == null);
    }

    [Fact]
    public void SelectingAToolOutlinesItAndSetsDamageAndMaterial()
    {
        NewGame();
        Run("click Tool2");
        // Only the selected tool is outlined. Tool2 sets damage 3 and the Pickaxe material on the
        // hand.
        Assert.True(Get<Outline>("Tool2").enabled);
        Assert.False(Get<Outline>("Tool0").enabled);
        Assert.Equal(3, PlayerState.GetDamage());
        Assert.Equal("Pickaxe", Get<MeshRenderer>("HandMesh").material.name);
    }

    [Fact]
    public void DiggingRemovesABlockAndWhatStoodOnItAndBreaksABuiltBlock()
    {
        NewGame();
        NoEnemies();
        GameObject tree = Spawn(OnCamera<EnviropmentSpaun>().trees[0], 2, -2.5f, "Enviropment");
        // With the player at (1,-2), the mouse point 712,144 is taken to be ground child 32, below
        // the tree placed at x 2.
        Player.position = new Vector3(1, -2, 0);
        Transform block = Find("Ground").transform.GetChild(32);
        // A press of two waits leaves the block at health 4.
        Run("wait 2", "mouse 712 144", "wait 2", "mouseup", "wait 40");
        Assert.Equal(4, block.GetComponent<DigedObject>().health);
        int wood = PlayerState.GetTree();
        // Holding for 150 waits deactivates the block, not destroys it. The tree standing on it is
        // removed and its wood is added.
        Run("mouse 712 144", "wait 150", "mouseup");
        Assert.False(block.gameObject.activeSelf);
        Assert.True(tree == null);
        Assert.True(PlayerState.GetTree() > wood);
        // A block built from bag object 5 is destroyed outright when dug.
        GameObject built = Spawn(OnCamera<SaveGame>().bag.Objects[5], 0, -2, "Enviropment");
        Run("mouse 568 216", "wait 200", "mouseup");
        Assert.True(built == null);
    }

    [Fact]
    public void TouchingPickupsAddsThemAndRemovesThem()
    {
        NewGame();
        PlayerState.SetHealth(10);
        GameObject[] picked = OnCamera<EnviropmentSpaun>().pickedObjs;
        // The heart adds 2 health and 1 experience, the coal raises the coal count to 3, and both
        // are removed after two waits.
        GameObject heart = Spawn(picked[0], 0, -2, "Enviropment"), coal = Spawn(picked[4], 0.5f, -2, "Enviropment");
        Run("wait 2");
        Assert.Equal(12, PlayerState.GetHealth());
        Assert.Equal(1, PlayerState.GetExp());
        Assert.Equal(3, PlayerState.GetCoal());
        Assert.True(heart == null && coal == null);
    }

    [Fact]
    public void WaterAndFoodRunDownAndEmptyFoodKills()
    {
        NewGame();
        NoEnemies();
        // 3100 waits take food down 2 and water down 1 while health stays full.
        Run("wait 3100");
        Assert.Equal("20/20", TextOf("Health"));
        Assert.Equal("8/10", TextOf("Food"));
        Assert.Equal("9/10", TextOf("Water"));
        Assert.Equal("XP:0", TextOf("XP"));
        // With food at 1, the next 1600 waits take health to 0 and log "play death".
        PlayerState.SetFood(1);
        Run("wait 1600");
        Assert.Equal(0, PlayerState.GetHealth());
        Assert.Contains("play death", log.ToString());
    }

    [Fact]
    public void TheClockTurnsTheSkyAndTheDaysAndBringsPickups()
    {
        NewGame();
        NoEnemies();
        int things = Count("Enviropment");
        float blue = Camera.main.backgroundColor.b;
        // After 1010 waits the first day has one more environment object and a darker blue sky.
        Run("wait 1010");
        Assert.Equal(things + 1, Count("Enviropment"));
        Assert.True(Camera.main.backgroundColor.b < blue - 0.2f);
        Assert.True(RenderSettings.ambientSkyColor.r < 1);
        Assert.Equal("DAY:1", TextOf("Day"));
        // By the second day timeToSpaun is 14, and Enviropment has grown by 2 plus 7.
        Run("wait 1700");
        Assert.Equal("DAY:2", TextOf("Day"));
        Assert.Equal(14f, OnCamera<BotsSpaun>().timeToSpaun);
        Assert.Equal(things + 2 + 7, Count("Enviropment"));
    }

    [Fact]
    public void EnemiesSpawnBesideThePlayerUpToTheMaximum()
    {
        NewGame();
        // With a cap of one, the first enemy appears between 95 and 105 waits, about 14.4 to
        // either side of the player at x 0.
        OnCamera<BotsSpaun>().maxEnemySpawned = 1;
        Run("wait 95");
        Assert.Equal(0, Count("Enemies"));
        Run("wait 10");
        Transform enemy = Find("Enemies").transform.GetChild(0);
        Assert.InRange(System.Math.Abs(enemy.position.x), 14.3f, 14.5f);
        Run("wait 800");
        Assert.True(PlayerState.GetHealth() > 0);
        Assert.Equal(1, Count("Enemies"));
        // Raising the cap and clearing the timer spawns more within 9 waits, and at least one of
        // them is type 2.
        OnCamera<BotsSpaun>().maxEnemySpawned = 10;
        OnCamera<BotsSpaun>().timeToSpaun = 0;
        Run("wait 9");
        Assert.Contains(2, Find("Enemies").transform.Cast<Transform>().Select(t => t.GetComponent<EnemyController>().enemyType));
    }

    [Fact]
    public void AWalkerAndALittleOneComeAtThePlayerAndHurtIt()
    {
        NewGame();
        NoEnemies();
        GameObject[] kinds = OnCamera<BotsSpaun>().enemys;
        // The little enemy starts at x -3 and reaches -1 to 0 within 120 waits, lowering health
        // below 20.
        GameObject litle = Spawn(kinds[2], -3, -2.2f, "Enemies");
        Run("wait 120");
        int health = PlayerState.GetHealth();
        Assert.True(health < 20);
        Assert.InRange(litle.transform.position.x, -1f, 0f);
        Object.Destroy(litle);
        // The walker comes from x 3 to within 0 to 1 and deals further damage, leaving more than
        // one DamageText object.
        GameObject walker = Spawn(kinds[0], 3, -2, "Enemies");
        Run("wait 150");
        Assert.True(PlayerState.GetHealth() < health);
        Assert.InRange(walker.transform.position.x, 0f, 1f);
        Assert.True(Engine.objects.Count(o => o.name == "DamageText") > 1);
    }

    [Fact]
    public void DeathStopsTheCameraDropsThePlayerAndShowsTheDeathScreen()
    {
        NewGame();
        NoEnemies();
        // The camera position is taken before death, so the check below shows that it stops
        // following while the player falls below -7.
        Vector3 camera = Camera.main.transform.position;
        PlayerState.SetHealth(1);
        Spawn(OnCamera<BotsSpaun>().enemys[2], -0.8f, -2.2f, "Enemies");
        string before = log.ToString();
        Run("wait 100");
        Assert.True(camera == Camera.main.transform.position);
        Assert.True(Player.position.y < -7);
        string after = log.ToString().Substring(before.Length);
        Assert.Contains("play death", after);
        // The death screen shows Restart and Exit but not Continue or Save, logs a line that is
        // exactly "ad", and stops time.
        Assert.Contains("ad", after.Split('\n'));
        Assert.True(Shown("Restart") && Shown("Exit"));
        Assert.False(Shown("Continue") || Shown("Save"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void EndDeathShowsTheDeathScreenForThePlayerAndRemovesAnEnemy()
    {
        NewGame();
        GameObject enemy = Spawn(OnCamera<BotsSpaun>().enemys[0], 6, -2, "Enemies");
        foreach (Animator animator in new[] { Player.GetComponent<Animator>(), enemy.GetComponent<Animator>() })
        {
            // Each animator gets a Death state of 0.5 s that runs EndDeath. The 20 waits fall
            // short of it and the further 10 pass it.
            animator.AddState("Death", 0.5f, new EndDeath());
            animator.SetTrigger("Death");
        }
        Run("wait 20");
        Assert.False(Shown("Restart"));
        Run("wait 10");
        // EndDeath removes the enemy but shows the death screen for the player.
        Assert.True(enemy == null);
        Assert.True(Shown("Restart"));
        Assert.False(Shown("Continue"));
    }

    [Fact]
    public void TheCameraFollowsThePlayer()
    {
        NewGame();
        Run("down ButtonRight", "wait 30", "up ButtonRight", "wait 1");
        // Thirty waits walk the player to 2.7, and the camera takes that x and the player's y plus
        // 2.
        Assert.Equal(2.7f, Camera.main.transform.position.x, 3);
        Assert.Equal(Player.position.y + 2, Camera.main.transform.position.y, 3);
    }

    [Fact]
    public void CloudsComeEveryFourSecondsAndDriftAway()
    {
        NewGame();
        NoEnemies();
        // The first cloud appears after 205 waits and a second 200 later. The first drifts left
        // and is removed within the next 9000.
        Run("wait 205");
        Assert.Equal(1, Count("Clouds"));
        Transform cloud = Find("Clouds").transform.GetChild(0);
        float x = cloud.position.x;
        Run("wait 200");
        Assert.Equal(2, Count("Clouds"));
        Assert.True(cloud.position.x < x);
        Run("wait 9000");
        Assert.True(cloud == null);
    }

    [Fact]
    public void TabSavesAScreenshotNamedByTheTime()
    {
        NewGame();
        Run("key Tab", "wait 1", "keyup Tab");
        // The file is named by Time.time at the moment of the check. It is deleted after the
        // check.
        string file = Time.time + ".png";
        Assert.True(File.Exists(file));
        File.Delete(file);
    }

    [Fact]
    public void VisualHelpersPulseThePlayButtonAndSetTextures()
    {
        float scale = Find("Play").transform.localScale.x;
        // With time stopped, the Play button still changes scale over 5 waits. Scale 1 is set back
        // before NewGame so the level runs.
        Time.timeScale = 0;
        Run("wait 5");
        Assert.NotEqual(scale, Find("Play").transform.localScale.x);
        Time.timeScale = 1;
        NewGame();
        // Both helpers hand the very same texture objects to the materials.
        Assert.Same(Get<SetTextureFromSprite>("Background").sprite.texture, Get<MeshRenderer>("Background").sharedMaterial.mainTexture);
        SetMaterialTextures helper = OnCamera<SetMaterialTextures>();
        Assert.Same(helper.textures[1], helper.materials[1].mainTexture);
    }
}
