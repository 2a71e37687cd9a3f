// The host's part: the scenes that the engine's scene files would hold, built from the game's own
// components with their inspector fields set.
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Game and Debug share one builder, told apart by the flag; each name maps to a builder
    /// delegate.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Intro", Intro);
        Engine.RegisterScene("Menu", Menu);
        Engine.RegisterScene("Game", () => Game(false));
        Engine.RegisterScene("Debug", () => Game(true));
    }

    static void Intro()
    {
        // Intro is the first scene, and MainManager keeps its own object across the later loads.
        Make("MainManager").AddComponent<MainManager>();
        Make("UserPreferences").AddComponent<UserPreferences>();
        Make("IntroController").AddComponent<IntroController>();
    }

    static void Menu()
    {
        var menu = Make("Menu").AddComponent<MenuController>();
        menu.nameField = Make("NameField").AddComponent<TMP_InputField>();
        // The placeholder text is a child of the field object.
        menu.nameField.placeholder = Make("Placeholder", menu.nameField.gameObject).AddComponent<TextMeshProUGUI>();
        menu.bestLabel = Make("Best").AddComponent<TextMeshProUGUI>();
        var selector = Make("ThemeSelector").AddComponent<MenuThemeSelector>();
        var model = Make("Model", selector.gameObject);
        model.AddComponent<MeshRenderer>();
        selector.model = model.transform;
        // Each arrow is its own root object whose click calls the selector, so the click command
        // reaches it by name.
        selector.leftButton = Button("Left", selector.Previous);
        selector.rightButton = Button("Right", selector.Next);
        selector.nameLabel = Make("ThemeName").AddComponent<TextMeshProUGUI>();
        selector.labelBackground = Make("ThemeLabel").AddComponent<Image>();
        Make("ThemesManager").AddComponent<ThemesManager>();
        Button("Clear", menu.ClearName);
        Button("Start", menu.StartGame);
    }

    /// <summary>
    /// Game, or with debug the same scene with a hand-made island outline drawn on with the mouse.
    /// </summary>
    static void Game(bool debug)
    {
        var game = Make("GameController").AddComponent<GameController>();
        Make("ThemesManager").AddComponent<ThemesManager>();
        // The main player stands at the origin and the rival at x = -300, both with heading 0.
        var player = Player<MainPlayerController>("Player", 0, 0, 0);
        // Island is a direct child made by Player, found by its name.
        var island = player.transform.Find("Island");
        // The shadow is a child of the player, not of the island, and reads the main island
        // through its field.
        var shadow = Make("IslandShadow", player);
        shadow.AddComponent<MeshFilter>();
        shadow.AddComponent<MeshRenderer>();
        shadow.AddComponent<IslandShadow>().island = island.GetComponent<Island>();
        Player<PlayerController>("Rival", -300, 0, 0);

        var joystick = Make("Joystick");
        joystick.AddComponent<Canvas>();
        joystick.AddComponent<Animator>();
        var hold = joystick.AddComponent<HoldJoystick>();
        hold.leftButton = HoldButton("Left", joystick);
        hold.rightButton = HoldButton("Right", joystick);

        var instructions = Make("Instructions");
        instructions.AddComponent<Canvas>();
        instructions.AddComponent<InstructionsController>();
        Make("MinimapCamera").AddComponent<MinimapCamera>();
        // Make takes x, z, then y, so the camera sits 500 above the ground over the origin.
        Make("Main Camera", null, 0, 0, 500).AddComponent<Camera>();
        // Only the plain Game scene saves on trigger; Debug turns saving off.
        Make("InitialPathManager").AddComponent<InitialPathManager>().saveOnTrigger = !debug;
        Button("Continue", game.Continue);

        if (debug)
        {
            island.gameObject.AddComponent<IslandDebug>();
            // Only the main player's builder is switched to debugging, and its
            // capturesWorldMovement is cleared.
            var builder = player.transform.Find("Car").GetComponent<IslandBuilder>();
            builder.debugging = true;
            builder.capturesWorldMovement = false;
        }
    }

    /// <summary>
    /// Builds one player: an Island at the player's own position and a Car, with a Model child, at
    /// (x, z), turned to heading.
    /// </summary>
    static GameObject Player<T>(string name, float x, float z, float heading) where T : PlayerController
    {
        var player = Make(name);
        var island = Make("Island", player);
        island.AddComponent<MeshFilter>();
        island.AddComponent<MeshRenderer>();
        var car = Make("Car", player, x, z);
        car.AddComponent<Car>().targetRotation = heading;
        car.AddComponent<IslandBuilder>().island = island.AddComponent<Island>();
        Make("Model", car, x, z).AddComponent<MeshRenderer>();
        // The controller is added last, after its children exist, because PlayerController.Awake
        // fetches Island, IslandBuilder and Car from them.
        player.AddComponent<T>();
        return player;
    }

    static HoldJoystickButton HoldButton(string name, GameObject joystick)
    {
        var button = Make(name, joystick);
        button.AddComponent<Image>();
        return button.AddComponent<HoldJoystickButton>();
    }

    static Button Button(string name, UnityAction onClick)
    {
        var button = Make(name).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Note the argument order x, z, y. The position is set after parenting, as a world position; a
    /// null parent leaves a root object.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float z = 0, float y = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }
}
