/*
 * The scenes, as the editor's scene files would hold them: the menu (build index 0) and one
 * builder for both levels (1 and 2). Sprites, textures, materials and sounds are blank
 * placeholders that carry only a name.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Ground grid in blocks, 60 columns by 10 rows; the level's spawners and clouds get the same
    /// width.
    /// </summary>
    public const int Width = 60, Depth = 10;

    /// <summary>
    /// With ui true, the RectTransform is passed to the constructor, so it becomes the object's
    /// transform instead of a plain Transform; a null parent leaves the object at the root, and z
    /// is always 0.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, bool ui = false)
    {
        GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// UI objects all sit at local (0, 0).
    /// </summary>
    static GameObject Ui(string name, GameObject parent) => Obj(name, parent, ui: true);

    static Text Label(string name, GameObject parent, string text)
    {
        Text t = Ui(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>A pressable UI object: an Image with a Text child holding its label.</summary>
    static GameObject Pad(string name, GameObject parent, string label)
    {
        GameObject go = Ui(name, parent);
        go.AddComponent<Image>();
        Label(name, go, label);
        return go;
    }

    /// <summary>
    /// With no label, the caption is the button's name.
    /// </summary>
    static Button Btn(string name, GameObject parent, Action onClick, string label = null)
    {
        Button b = Pad(name, parent, label ?? name).AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>
    /// The slider's label child shares its name and starts empty.
    /// </summary>
    static Slider Bar(string name, GameObject parent)
    {
        GameObject go = Ui(name, parent);
        Label(name, go, "");
        return go.AddComponent<Slider>();
    }

    static BoxCollider2D Box(GameObject go, bool trigger)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = trigger;
        return box;
    }

    static Sprite Art(string name) => new Sprite { name = name, texture = new Texture { name = name } };

    public static void Menu()
    {
        GameObject cam = Obj("Main Camera", null);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        GameObject menu = Obj("Menu", null);
        // The three menu scripts share one object and are wired to each other at the end.
        UnlockLevel unlock = menu.AddComponent<UnlockLevel>();
        ButtonEvents events = menu.AddComponent<ButtonEvents>();
        SelectMenu select = menu.AddComponent<SelectMenu>();
        GameObject canvas = Ui("Canvas", null);
        // These panels become select.Menus in this order at the end, so index 0 is the main menu,
        // 1 the level list and 2 the loading panel.
        GameObject main = Ui("MainMenu", canvas), list = Ui("LevelList", canvas), loading = Ui("Loading", canvas);
        // Play opens index 1, the level list.
        Btn("Play", main, () => select.SetActiveMenu(1)).gameObject.AddComponent<ConversionButton>().speed = 3;
        unlock.LockedSprite = Art("Locked");
        unlock.UnlockedSprite = Art("Unlocked");
        // Entry n - 1 is the panel of level n.
        unlock.levels = new GameObject[2];
        for (int n = 1; n <= 2; n++)
        {
            // A copy is made on each pass, because the lambdas below would otherwise share the
            // loop variable n and all see 3 once the loop ends.
            int level = n;
            GameObject panel = unlock.levels[n - 1] = Ui("Level" + n, list);
            panel.AddComponent<Image>();
            // The lock pad has a Button with no listener, so clicking it runs nothing.
            Pad("Lock" + n, panel, "Level " + n).AddComponent<Button>();
            Btn("Continue" + n, panel, () => events.Continue(level), "Continue");
            Btn("Delete" + n, panel, () => events.DeleteSave(level), "Delete save");
            Btn("NewGame" + n, panel, () => events.NewGame(level), "New game");
        }
        Btn("Back", list, events.Back);
        LoadLevel load = loading.AddComponent<LoadLevel>();
        load.LoadSlider = Bar("LoadSlider", loading);
        // Wiring after creation works because Engine.Load builds with Awake held back and wakes
        // scripts only once the builder returns.
        events.selectMenu = select;
        events.loadLevel = load;
        select.Menus = new[] { main, list, loading };
    }

    /// <summary>The player first, then containers, prefabs and canvases, the camera last.</summary>
    public static void Level()
    {
        // These are declared null so that button lambdas made before the camera can capture them;
        // each lambda reads its variable when clicked, after the assignments near the end.
        Pause pause = null;
        Menu menu = null;
        SaveGame saveGame = null;
        PlayerAddState addState = null;

        // Starts at (0, -2), one unit above the top ground row at y = -3.
        GameObject player = Obj("Player", null, 0, -2);
        player.tag = "Player";
        // The player and its ground sensor share layer 2.
        player.layer = 2;
        PlayerMove pm = player.AddComponent<PlayerMove>();
        player.AddComponent<PlayerState>();
        PlayerDig dig = player.AddComponent<PlayerDig>();
        PlayerBuild pb = player.AddComponent<PlayerBuild>();
        // Building starts off; pause, the build canvas and StopBuild all hold this same
        // PlayerBuild.
        pb.enabled = false;
        player.AddComponent<PlayerConnection>();
        PlayerSounds sounds = player.AddComponent<PlayerSounds>();
        // The clips are kept in this order, and the enemies reuse this same array.
        sounds.sounds = new[] { "jump", "hit", "death", "tree", "rock", "dig", "pick", "swing" }.Select(n => new AudioClip { name = n }).ToArray();
        player.AddComponent<AudioSource>();
        player.AddComponent<Rigidbody2D>().gravityScale = 3;
        Box(player, false);
        Animator animator = player.AddComponent<Animator>();
        // Hit lasts 0.4 s and Jump 0.5 s; in this engine a state ends once its length has passed.
        animator.AddState("Hit", 0.4f, new Met());
        animator.AddState("Jump", 0.5f);
        // The hand sits 0.3 to the right of the player's centre and holds both the hit and the
        // tool switching.
        GameObject hand = Obj("PlayerHand", player, 0.3f);
        PlayerHit ph = hand.AddComponent<PlayerHit>();
        ChangeInstrument ci = hand.AddComponent<ChangeInstrument>();
        // Materials follow the tool order Sword, Axe, Pickaxe used by the buttons and textures
        // below.
        ci.instrumentMaterials = new[] { "Sword", "Axe", "Pickaxe" }.Select(n => new Material { name = n }).ToArray();
        Obj("HandMesh", hand).AddComponent<MeshRenderer>();
        // Both texts float one unit above the player, with their renderers off.
        foreach (string n in new[] { "DamageText", "ExpText" })
        {
            GameObject text = Obj(n, player, 0, 1);
            text.AddComponent<TextMesh>().text = "-1";
            text.AddComponent<MeshRenderer>().enabled = false;
        }
        // Assigned to ci.Torch in the same statement and made inactive after AddComponent, so
        // PlayerTorch is not awakened when the scene loads and sleeps until the torch is first
        // activated.
        GameObject torchObject = ci.Torch = Obj("Torch", player, 0.3f, 0.3f);
        PlayerTorch torch = torchObject.AddComponent<PlayerTorch>();
        torchObject.SetActive(false);
        // Half a unit below the player's centre, with a thin trigger box 0.8 wide and 0.2 tall.
        GameObject sensor = Obj("GroundSensor", player, 0, -0.5f);
        sensor.layer = 2;
        Box(sensor, true).size = new Vector2(0.8f, 0.2f);
        sensor.AddComponent<Grounded>();

        // Root containers that Host's show counts; the clouds sit 3 units up, and "Enviropment"
        // must be spelled this way wherever it is looked up by name.
        GameObject env = Obj("Enviropment", null), enemies = Obj("Enemies", null), ground = Obj("Ground", null), clouds = Obj("Clouds", null, 0, 3);
        for (int d = 0; d < Depth; d++)
        {
            for (int i = 0; i < Width; i++)
            {
                // Integer division gives Width / 2 = 30, so column i is at x = i - 30 and row d at
                // y = -3 - d: the grid spans x from -30 to 29 and y from -3 to -12, 600 blocks in
                // all.
                GameObject block = Obj("Block", ground, i - Width / 2, -3 - d);
                block.tag = "Ground";
                block.layer = 8;
                // Every block gets a DigedObject, which starts at health 4, and a GroundDestroy.
                block.AddComponent<DigedObject>();
                block.AddComponent<GroundDestroy>();
                Box(block, false);
            }
        }

        // The holder is inactive, so templates under it never wake, are invisible to Find and
        // Show, and are only copied; a copy placed under an active parent is active, since the
        // templates' own flags stay set.
        GameObject holder = Obj("Prefabs", null);
        holder.SetActive(false);
        // A negative id adds no InitializeObject; enemies and the cloud pass -1.
        GameObject Thing(string name, string tag, int layer, int id)
        {
            GameObject go = Obj(name, holder);
            go.tag = tag;
            go.layer = layer;
            if (id >= 0)
                go.AddComponent<InitializeObject>().id = id;
            return go;
        }
        // Items get a sprite and an info text named after themselves; trigger decides whether the
        // box is solid.
        GameObject Item(string name, string tag, int layer, int id, bool trigger)
        {
            GameObject go = Thing(name, tag, layer, id);
            go.AddComponent<TextureToSprite>().sprite = Art(name);
            go.AddComponent<ItemInfoText>().Info = name;
            Box(go, trigger);
            return go;
        }
        // Pickups are triggers on layer 0 tagged PickedObject, and each stores its type.
        GameObject Pickup(string name, int type, int id)
        {
            GameObject go = Item(name, "PickedObject", 0, id, true);
            go.AddComponent<PickedObject>().type = type;
            return go;
        }
        // Resources are stretched to height on y and get a trigger box.
        GameObject Res(string name, string tag, int layer, int id, float height)
        {
            GameObject go = Thing(name, tag, layer, id);
            go.transform.localScale = new Vector3(1, height, 1);
            go.AddComponent<ResConnection>();
            Box(go, true);
            return go;
        }
        // Trees take ids 0 to 4 on layer 11 and are 2 tall; rocks take ids 5 to 7 on layer 12 and
        // are 1 tall.
        GameObject[] trees = Enumerable.Range(0, 5).Select(i => Res("Tree" + i, "Tree", 11, i, 2)).ToArray();
        GameObject[] rocks = Enumerable.Range(0, 3).Select(i => Res("Rock" + i, "Rock", 12, 5 + i, 1)).ToArray();
        string[] pickNames = { "Heart", "Food", "Water", "Abstract", "Coal", "Iron" };
        // Paired by index, from Heart with type 1 and id 8 to Iron with type 8 and id 20;
        // picked[1] and picked[2], Food and Water, become the enemies' drops.
        int[] pickTypes = { 1, 2, 3, 6, 7, 8 }, pickIds = { 8, 9, 10, 18, 19, 20 };
        GameObject[] picked = Enumerable.Range(0, 6).Select(i => Pickup(pickNames[i], pickTypes[i], pickIds[i])).ToArray();
        // These take ids 11 and 12, the same ids as the Wood and RockItem pickups made for the
        // bag.
        GameObject playersTree = Thing("PlayersTree", "Untagged", 0, 11), playersRock = Thing("PlayersRock", "Untagged", 0, 12);
        // Blocks by the resource they are made of; the last five are background walls (depth 2).
        string[] blockNames = { "Plank", "Stone", "Crystal", "Coalblock", "Metal" };
        // Indexes match blockNames; the ids skip 18 to 20, which the Abstract, Coal and Iron
        // pickups hold.
        int[] blockIds = { 14, 15, 16, 17, 21 };
        GameObject[] blocks = Enumerable.Range(0, 10).Select(i =>
        {
            // i % 5 picks the resource and i >= 5 makes a wall: i = 7 gives "CrystalWall" with id
            // 16, a trigger box and depth 2, while i = 2 gives a solid "Crystal" at depth 1.
            GameObject block = Item(blockNames[i % 5] + (i < 5 ? "" : "Wall"), "Untagged", 13, blockIds[i % 5], i >= 5);
            block.AddComponent<BuildDepth>().Depth = i < 5 ? 1 : 2;
            block.AddComponent<ResConnection>();
            return block;
        }).ToArray();

        // Enemies carry tag Enemy, layer 10 and no id; only type 1, the flyer, gets a trigger box
        // and no PlayerMove or Rigidbody2D, so it has no body for gravity and EnemyController
        // moves it through EnemyFly.
        GameObject Enemy(string name, int type)
        {
            GameObject go = Thing(name, "Enemy", 10, -1);
            EnemyController ec = go.AddComponent<EnemyController>();
            ec.enemyType = type;
            ec.Food = picked[1];
            ec.Water = picked[2];
            ec.Enviropment = env.transform;
            go.AddComponent<EnemyHealth>().col = Box(go, type == 1);
            go.AddComponent<PlayerSounds>().sounds = sounds.sounds;
            if (type != 1)
            {
                go.AddComponent<PlayerMove>();
                go.AddComponent<Rigidbody2D>();
            }
            return go;
        }
        GameObject walker = Enemy("Enemy", 0);
        // Only the walker gets a Hit state and a hand with PlayerHit, the attack EnemyController
        // looks for among children; the flyer carries neither PlayerHit nor LitleEnemyHit.
        walker.AddComponent<Animator>().AddState("Hit", 0.5f, new Met());
        Obj("EnemyHand", walker, 0.3f).AddComponent<PlayerHit>();
        GameObject flyer = Enemy("EnemyFly", 1);
        flyer.AddComponent<EnemyFly>().bodyTransform = Obj("Body", flyer).transform;
        GameObject litle = Enemy("EnemyLitle", 2);
        // The small enemy is 0.6 as tall and hits through LitleEnemyHit.
        litle.transform.localScale = new Vector3(1, 0.6f, 1);
        litle.AddComponent<LitleEnemyHit>();
        GameObject cloud = Thing("Cloud", "Untagged", 0, -1);
        cloud.AddComponent<CloudMove>().groundWidth = Width;
        // Template for bag entries; its Image is added below as bag.BagDefItem.
        GameObject bagItem = Ui("BagItem", holder);
        Label("Count", bagItem, "");

        GameObject hud = Ui("HUD", null);
        foreach (string n in new[] { "ButtonLeft", "ButtonRight" })
            Pad(n, hud, n == "ButtonLeft" ? "<" : ">").AddComponent<ButtonUp>().pm = pm;
        Btn("Jump", hud, pm.StartJump);
        Pad("Hit", hud, "Hit").AddComponent<HitButtonDown>().playerHit = ph;
        // ph.selectInstr and select are one and the same SelectInstrument.
        SelectInstrument select = ph.selectInstr = hud.AddComponent<SelectInstrument>();
        select.ci = ci;
        string[] tools = { "Sword", "Axe", "Pickaxe", "Torch" };
        // k is a fresh lambda parameter for each element, so every listener keeps its own index
        // without the copy the menu loop needs.
        select.buttons = Enumerable.Range(0, 4).Select(k => Btn("Tool" + k, hud, () => select.Select(k), tools[k])).ToArray();
        foreach (Button b in select.buttons)
            b.gameObject.AddComponent<Outline>().enabled = b == select.buttons[0];
        // The torch button starts hidden; PlayerTorch holds it as TorchButton.
        select.buttons[3].gameObject.SetActive(false);
        UpdateSlider sliders = hud.AddComponent<UpdateSlider>();
        sliders.sliderHealth = Bar("Health", hud);
        sliders.sliderFood = Bar("Food", hud);
        sliders.sliderWater = Bar("Water", hud);
        UpdateRes res = hud.AddComponent<UpdateRes>();
        res.text = Label("XP", hud, "XP:0");
        Text dayText = Label("Day", hud, "DAY:1");
        Image clock = Ui("Clock", hud).AddComponent<Image>();
        // These numbers are indexes into pause.Canvases, which is set on the camera below.
        Btn("PauseButton", hud, () => pause.Paused(1), "Pause");
        Btn("BagButton", hud, () => pause.Paused(2), "Bag");
        Image craftButton = Btn("CraftButton", hud, () => pause.Paused(3), "Craft").GetComponent<Image>();
        Btn("AddHealth", hud, () => addState.AddHealth(), "+Health");
        Btn("AddFood", hud, () => addState.AddFood(), "+Food");
        Btn("AddWater", hud, () => addState.AddWater(), "+Water");
        dig.marker = Ui("DigMarker", hud).AddComponent<Image>();
        torch.lifeTimeSlider = Bar("TorchSlider", hud);
        torch.TorchButton = select.buttons[3].gameObject;
        torch.ci = ci;

        GameObject pauseMenu = Ui("PauseMenu", null);
        Btn("Continue", pauseMenu, () => menu.Continue());
        Btn("Restart", pauseMenu, () => menu.Restart());
        Btn("Exit", pauseMenu, () => menu.Exit());
        Btn("Save", pauseMenu, () => saveGame.Save());
        // The Load button's object is kept for Menu as LoadButton.
        GameObject loadButton = Btn("Load", pauseMenu, () => menu.Load()).gameObject;

        GameObject bagCanvas = Ui("BagCanvas", null);
        // One Bag is shared by UpdateRes and PlayerBuild through the chained assignment.
        Bag bag = res.bag = pb.bag = bagCanvas.AddComponent<Bag>();
        BagInfo info = bag.bagInfo = bagCanvas.AddComponent<BagInfo>();
        info.bag = bag;
        info.imageInfo = Ui("InfoImage", bagCanvas).AddComponent<Image>();
        info.textInfo = Label("InfoText", bagCanvas, "");
        // Fifteen slots, as many as there are entries in bag.Objects.
        bag.itemsBox = new Image[15];
        for (int i = 0; i < 15; i++)
        {
            // outline is declared inside the loop body, so each slot's listener captures its own
            // Outline.
            GameObject slot = Pad("Slot" + i, bagCanvas, "");
            Outline outline = slot.AddComponent<Outline>();
            slot.AddComponent<Button>().onClick.AddListener(() => bag.SetActiveItem(outline));
            bag.itemsBox[i] = slot.GetComponent<Image>();
        }
        Btn("Drop", bagCanvas, bag.Drop);
        Btn("Build", bagCanvas, bag.Build);
        Btn("CloseBag", bagCanvas, () => pause.Paused(2), "Close");
        bag.EnviropmentT = pb.Enviropment = env.transform;
        bag.BagDefItem = bagItem.AddComponent<Image>();
        // The first five are the resources in cost order, 0 wood to 4 iron, followed by the ten
        // blocks, 15 in all.
        bag.Objects = new[] { Pickup("Wood", 5, 11), Pickup("RockItem", 4, 12), picked[3], picked[4], picked[5] }.Concat(blocks).ToArray();
        bag.player = player;
        bag.ButtonCraft = craftButton;
        bag.playerBuild = pb;

        GameObject craft = Ui("CraftCanvas", null);
        AddingStartRecipies start = craft.AddComponent<AddingStartRecipies>();
        // One RecipiesList serves both the start recipes and PlayerTorch.
        RecipiesList recList = start.recList = torch.recList = craft.AddComponent<RecipiesList>();
        recList.bag = bag;
        recList.playerTorch = torch;
        // Each entry is a Pad, so it has the Image that RecipiesList tints, and clicking it crafts
        // the recipe.
        Recipie Recipe(string name, GameObject item, int[] cost)
        {
            GameObject entry = Pad(name, craft, name);
            Recipie rec = entry.AddComponent<Recipie>();
            rec.item = item;
            rec.cost = cost;
            entry.AddComponent<Button>().onClick.AddListener(() => recList.Craft(rec));
            return rec;
        }
        // A block takes 1 of its resource, a wall 2.
        start.recipies = new[] { torch.torchRec = Recipe("TorchRecipe", null, new[] { 1, 0, 0, 1, 0 }) }
            .Concat(blocks.Select((b, i) => Recipe(b.name + "Recipe", b, Enumerable.Range(0, 5).Select(r => r == i % 5 ? 1 + i / 5 : 0).ToArray()))).ToArray();
        Btn("CloseCraft", craft, () => pause.Paused(3), "Close");

        GameObject buildCanvas = Ui("BuildCanvas", null);
        // The build canvas's StopBuild and its Stop button both act on the player's PlayerBuild.
        buildCanvas.AddComponent<StopBuild>().pb = pb;
        pb.ImageBuildObject = Ui("BuildImage", buildCanvas).AddComponent<Image>();
        pb.TextCount = Label("BuildCount", buildCanvas, "0");
        Btn("StopBuild", buildCanvas, pb.StopBuild, "Stop");

        GameObject background = Obj("Background", null);
        background.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "Background" };
        background.AddComponent<SetTextureFromSprite>().sprite = Art("Sky");

        // Made last, so the camera's scripts wake after everything they point at; with the camera
        // at z -10 and the player at (0, -2, 0), CameraFolow stores the offset (0, 2, -10).
        GameObject cam = Obj("Main Camera", null);
        cam.transform.localPosition = new Vector3(0, 0, -10);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        pause = cam.AddComponent<Pause>();
        // This order fixes the canvas indexes: 0 HUD, 1 pause menu, 2 bag, 3 craft, 4 build.
        pause.Canvases = new[] { hud, pauseMenu, bagCanvas, craft, buildCanvas };
        pause.pb = pb;
        Timer timer = cam.AddComponent<Timer>();
        timer.clock = clock;
        timer.dayCountText = dayText;
        BotsSpaun bots = cam.AddComponent<BotsSpaun>();
        // enemys lists all three templates; walker and litle are also named on their own.
        bots.enemys = new[] { walker, flyer, litle };
        bots.enemy = walker;
        bots.litleEnemy = litle;
        bots.player = player;
        bots.PlaceToSpawn = enemies.transform;
        bots.timeToSpaun = 15;
        EnviropmentSpaun es = cam.AddComponent<EnviropmentSpaun>();
        // The spawner shares the ground grid's size and gets only the five solid blocks as
        // BuildObjects.
        es.groundWidth = Width;
        es.groundDepth = Depth;
        es.trees = trees;
        es.rocks = rocks;
        es.Ground = ground.transform;
        es.PlayersTree = playersTree;
        es.PlayersRock = playersRock;
        es.pickedObjs = picked;
        es.EnviropmentTransform = env.transform;
        es.timeToSpawn = 20;
        es.player = player.transform;
        es.BuildObjects = blocks.Take(5).ToArray();
        // SaveGame gets references to the player, tool selection, timer, bag, both spawners and
        // torch.
        saveGame = cam.AddComponent<SaveGame>();
        saveGame.player = player.transform;
        saveGame.selectInstr = select;
        saveGame.timer = timer;
        saveGame.bag = bag;
        saveGame.botSpawn = bots;
        saveGame.envirSpawn = es;
        saveGame.playerTorch = torch;
        menu = cam.AddComponent<Menu>();
        menu.LoadButton = loadButton;
        cam.AddComponent<CameraFolow>().player = player;
        CloudSystem cloudSystem = cam.AddComponent<CloudSystem>();
        cloudSystem.player = player.transform;
        // The single cloud template and the Clouds container sitting at y 3.
        cloudSystem.Clouds = new[] { cloud };
        cloudSystem.CloudContainer = clouds.transform;
        cloudSystem.groundWidth = Width;
        cam.AddComponent<ScreenShotScript>();
        addState = cam.AddComponent<PlayerAddState>();
        SetMaterialTextures materialTextures = cam.AddComponent<SetMaterialTextures>();
        materialTextures.materials = ci.instrumentMaterials;
        // The textures take the names of the first three tools, index for index with the
        // instrument materials.
        materialTextures.textures = tools.Take(3).Select(n => new Texture { name = n }).ToArray();
    }
}
