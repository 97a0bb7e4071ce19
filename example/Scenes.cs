// The host's part of the game: the objects that the Unity scenes and prefabs held, with the
// names, tags and field values that the scripts look up. Art and sound are blank placeholders.
using UnityEngine;

public static class Scenes
{
    public static readonly string[] Palette =
    {
        "summer grass", "summer sand", "summer leaf", "fall rust", "fall amber", "fall bark",
        "winter ice", "winter snow", "winter slate", "spring bloom", "spring moss", "spring sky"
    };

    /// <summary>Registers the three scenes and loads scene 0, which loads the main menu.</summary>
    public static void Setup()
    {
        Engine.AddScene(0, "Start", Start);
        Engine.AddScene(1, "Mainmenu", MainMenu);
        Engine.AddScene(2, "Level", Level);
        Engine.LoadLevel(0);
    }

    static void Start()
    {
        Audio sfx = Speaker("SFX", 0);
        sfx.sound = new[] { Clip("rabbit hole fall", 3f) };
        sfx.SummerWalk = Steps("summer step");
        sfx.SpringWalk = Steps("spring step");
        sfx.FallWalk = Steps("fall step");
        sfx.WinterWalk = Steps("winter step");
        Speaker("Music", 1).music = new[] { Clip("theme", 120f) };
        Application.LoadLevel(1);
    }

    static void MainMenu()
    {
        Camera();
        GameObject credits = new GameObject("Credits");
        credits.transform.position = new Vector3(0.5f, 0.2f, 0);
        GUIText text = credits.AddComponent<GUIText>();
        credits.AddComponent<Credits>();
        Menu menu = new GameObject("Menu").AddComponent<Menu>();
        menu.mainMenuBackground = new[] { Texture("menu background"), Texture("menu background lit") };
        menu.normalButton = Texture("button");
        menu.hoverButton = Texture("button hover");
        menu.normalBox = Texture("box");
        menu.mySkin = new GUISkin { name = "menu skin" };
        menu.credits = text;
    }

    static void Level()
    {
        Camera();
        Material[] mat = new Material[Palette.Length];
        for (int i = 0; i < mat.Length; i++)
            mat[i] = new Material { name = Palette[i], color = new Color(0.3f + i % 3 * 0.2f, 0.2f + i / 3 * 0.2f, 0.6f, 1) };
        GameObject controller = new GameObject("Controller");
        DunGen dunGen = controller.AddComponent<DunGen>();
        myGUI gui = controller.AddComponent<myGUI>();
        dunGen.mat = mat;
        dunGen.turnOnPrompt = true;
        dunGen.Ceiling = Block("Ceiling", "wall", "stone");
        dunGen.FloorCube = Block("FloorCube", "floor", "floor");
        TileTrigger(dunGen.FloorCube, mat);
        dunGen.EndCube = Block("EndCube", "EndWall", "end block");
        dunGen.EndCube.AddComponent<EndID>();
        TileTrigger(dunGen.EndCube, mat).isEnd = true;
        dunGen.EndTrigger = new GameObject("EndTrigger");
        dunGen.EndTrigger.AddComponent<Collider>().isTrigger = true;
        dunGen.EndTrigger.AddComponent<EndTrigger>();
        dunGen.PlayerPrefab = Player();
        foreach (GameObject prefab in new[] { dunGen.Ceiling, dunGen.FloorCube, dunGen.EndCube, dunGen.EndTrigger, dunGen.PlayerPrefab })
            Engine.MakePrefab(prefab);
        gui.normalButton = Texture("button");
        gui.hoverButton = Texture("button hover");
        gui.normalBox = Texture("box");
        gui.blackScreen = Texture("black screen");
        gui.toggleLights = true;
        gui.mySkin = new GUISkin { name = "level skin" };
    }

    static GameObject Player()
    {
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Collider>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<Walker>();
        GameObject view = new GameObject("View");
        view.transform.parent = player.transform;
        Collider sight = view.AddComponent<Collider>();
        sight.isTrigger = true;
        sight.size = new Vector3(5, 1, 5);
        view.AddComponent<FieldofView>();
        return player;
    }

    static GameObject Block(string name, string tag, string material)
    {
        GameObject block = new GameObject(name) { tag = tag };
        block.AddComponent<Renderer>().material = new Material { name = material, color = new Color(0.5f, 0.5f, 0.5f, 1) };
        block.AddComponent<Collider>();
        return block;
    }

    // The trigger sits one tile above its block, where a player standing on the block is.
    static CubeInteract TileTrigger(GameObject block, Material[] mat)
    {
        GameObject trigger = new GameObject("Trigger");
        trigger.transform.parent = block.transform;
        trigger.transform.position = Vector3.up;
        trigger.AddComponent<Collider>().isTrigger = true;
        CubeInteract interact = trigger.AddComponent<CubeInteract>();
        interact.mat = mat;
        return interact;
    }

    static void Camera()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<UnityEngine.Camera>();
    }

    static Audio Speaker(string name, int id)
    {
        GameObject speaker = new GameObject(name);
        speaker.AddComponent<AudioSource>();
        Audio audio = speaker.AddComponent<Audio>();
        audio.ID = id;
        speaker.AddComponent<NoDestroy>();
        return audio;
    }

    static AudioClip[] Steps(string name)
    {
        return new[] { Clip(name + " 1", 0.4f), Clip(name + " 2", 0.4f) };
    }

    static AudioClip Clip(string name, float seconds)
    {
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    static Texture2D Texture(string name)
    {
        return new Texture2D(1, 1) { name = name };
    }
}
