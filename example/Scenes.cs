/*
 * Builds the three scenes in code. Register gives Engine one builder per SceneName, and Start then
 * loads SplashLogo. Each builder makes GameObjects through Child, Add and Popup and fills the
 * public fields that the game's components read. SplashLogo and SplashGame each set a NextScene,
 * chaining SplashLogo to SplashGame to Game. Row and Set build leaderboard rows and character sets
 * as objects handed to Engine.MakePrefab and kept in fields.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The three scenes of the game, built in code with the game's own components wired as the scenes
/// wire them. Prefabs are kept out of the scene.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Scene names are the enum member names via ToString, the same strings passed to
        // Application.LoadLevel, so renaming a SceneName value renames its scene.
        Engine.RegisterScene(SceneName.SplashLogo.ToString(), SplashLogo);
        Engine.RegisterScene(SceneName.SplashGame.ToString(), SplashGame);
        Engine.RegisterScene(SceneName.Game.ToString(), Game);
    }

    /// <summary>
    /// Registers the scenes and loads the first, as the player does when the game starts.
    /// </summary>
    public static void Start()
    {
        // Register runs first, so SplashLogo already has a registered builder when LoadLevel is
        // called.
        Register();
        Application.LoadLevel(SceneName.SplashLogo.ToString());
    }

    /// <summary>
    /// Returns a fresh T on a new active object, a child of parent or a root when parent is null;
    /// the caller reaches that object through the returned component.
    /// </summary>
    private static T Add<T>(string name, Component parent = null) where T : Component
    {
        return Child(name, parent).AddComponent<T>();
    }

    private static GameObject Child(string name, Component parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        // Applied after parenting; pass false for parts that start hidden, such as EqInfo and
        // BuyInfo.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Popups are always root objects that carry an Animator, in state "Hide" unless told
    /// otherwise, with T on the same object. When T has a public field named animator, reflection
    /// sets it; otherwise the ?. skips it.
    /// </summary>
    private static T Popup<T>(string name, string state = "Hide") where T : Component
    {
        Animator animator = Add<Animator>(name);
        animator.CurrentState = state;
        T popup = animator.gameObject.AddComponent<T>();
        typeof(T).GetField("animator")?.SetValue(popup, animator);
        return popup;
    }

    private static void SplashLogo()
    {
        SplashLogo logo = Popup<SplashLogo>("SplashLogo", "Show");
        logo.DelayTime = 2;
        // Each splash manager names the scene that follows it: SplashLogo leads to SplashGame
        // here, and SplashGame leads to Game below.
        Add<SplashManager>("SplashManager").NextScene = SceneName.SplashGame;

        // Each API manager gets its adapter on its own GameObject, and the social and store
        // managers below follow the same pattern.
        Add<AnalyticAPIManager>("AnalyticAPIManager").gameObject.AddComponent<GoogleAnalyticAPIAdapter>();
        Add<SocialAPIManager>("SocialAPIManager").gameObject.AddComponent<FacebookAPIAdapter>();
        SocialPopup social = Add<SocialPopup>("SocialPopup");
        social.loginPopup = Popup<LoginPopup>("LoginPopup");
        // Popup made LoginPopup a root; reparenting puts it under SocialPopup, and show then lists
        // it nested there.
        social.loginPopup.transform.SetParent(social.transform);
        // Both start active; LoginPopup.ShowNow later switches one on and the other off.
        social.loginPopup.SignedIn = Child("SignedIn", social.loginPopup);
        social.loginPopup.SignedOut = Child("SignedOut", social.loginPopup);
        Add<StoreAPIManager>("StoreAPIManager").gameObject.AddComponent<SoomlaStoreAdapter>();
        Add<ScoreManager>("ScoreManager");
        Add<APIManager>("APIManager");
        Add<GarbageCollector>("GarbageCollector");
    }

    /// <summary>
    /// VERSION_URL names the version server; by default a file that stands in for it.
    /// </summary>
    private static void SplashGame()
    {
        UpdateChecker checker = Popup<UpdateChecker>("UpdateChecker");
        // The environment variable wins; otherwise a file: URI to version.json in the program's
        // folder is built, with Uri escaping any spaces in the path.
        checker.VERSION_URL = Environment.GetEnvironmentVariable("VERSION_URL")
            ?? new Uri(Path.Combine(AppContext.BaseDirectory, "version.json")).AbsoluteUri;
        SplashGameManager manager = Add<SplashGameManager>("SplashGameManager");
        manager.gameObject.AddComponent<ContentLoader>();
        manager.NextScene = SceneName.Game;
    }

    private static void Game()
    {
        Add<GameManager>("GameManager");
        Add<InputManager>("InputManager");
        CharacterManager characters = Add<CharacterManager>("CharacterManager");
        characters.SpawnPoint = Child("SpawnPoint", null);
        // One set per stilt ID, in the order ONE, TWO, THREE, each built by Set.
        characters.Sets = new[] { Set(EGRANG_ONE.ID), Set(EGRANG_TWO.ID), Set(EGRANG_THREE.ID) };
        // The Help example "collide RightEgrang Ground" names this object.
        Add<Collider2D>("Ground").tag = "Ground";
        Camera camera = Add<Camera>("Camera");
        // z = -10 puts the camera behind the z = 0 plane, and SmoothCamera2D keeps that z. Its
        // target is not set here, and its Update moves nothing while the target is null.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.gameObject.AddComponent<CameraFixWidth>();
        camera.gameObject.AddComponent<SmoothCamera2D>();
        StepSound step = Add<StepSound>("StepSound");
        step.gameObject.AddComponent<AudioSource>();
        step.gameObject.AddComponent<SoundPlayer>();
        SoundButton sound = Add<SoundButton>("SoundButton");
        sound.OnButton = Child("OnButton", sound);
        sound.OffButton = Child("OffButton", sound);
        Add<Environtment>("Environtment");

        // The main menu is the only popup in this scene that is created in state Show.
        Popup<ButtonMainMenu>("ButtonMainMenu", "Show");
        Customization();
        Leaderboard();
        CreaditPopup credit = Popup<CreaditPopup>("CreaditPopup");
        Add<LinkButton>("AboutLink", credit).url = "https://example.com/about";
        Add<LinkButton>("GamesLink", credit).url = "https://example.com/games";
        ScreenshotPopup screenshot = Popup<ScreenshotPopup>("ScreenshotPopup");
        screenshot.listMeme = Add<ListMeme>("ListMeme", screenshot);
        for (int i = 1; i <= 3; i++)
        {
            Add<RawImage>("Meme" + i, screenshot.listMeme);
        }
        ScreenshotPreview preview = Add<ScreenshotPreview>("ScreenshotPreview");
        preview.image = Add<RawImage>("Image", preview);
        preview.border = Add<Image>("Border", preview);
        PostgamePopup postgame = Popup<PostgamePopup>("PostgamePopup");
        postgame.NewBest = Child("NewBest", postgame);
        postgame.NotNewBest = Child("NotNewBest", postgame);
        // Each score Text sits under its own panel, so switching a panel off hides its score too.
        postgame.NewBestScore = Add<Text>("NewBestScore", postgame.NewBest.transform);
        postgame.NotNewBestScore = Add<Text>("NotNewBestScore", postgame.NotNewBest.transform);
        MessagePopup message = Popup<MessagePopup>("MessagePopup");
        message.message = Add<Text>("Message", message);
        ConfirmationPopup confirmation = Popup<ConfirmationPopup>("ConfirmationPopup");
        confirmation.Message = Add<Text>("Message", confirmation);

        // The game hands these inputs to no listener of its own, so the host prints what they report.
        Add<SwipeInput>("SwipeInput").OnSwipe += (x, y) => Debug.Log("Swipe " + x + " " + y);
        Add<TouchCounterInput>("TouchCounterInput").OnTouchCollected += count => Debug.Log("Touches " + count);
    }

    private static void Customization()
    {
        CustomizationPopup popup = Popup<CustomizationPopup>("CustomizationPopup");
        ItemPreview preview = Add<ItemPreview>("ItemPreview", popup);
        string[] ids = { EGRANG_ONE.ID, EGRANG_TWO.ID, EGRANG_THREE.ID };
        preview.Items = new ItemPreview.Item[ids.Length];
        // One ItemButton per stilt ID, each with EqInfo and BuyInfo children that start inactive,
        // plus one hidden preview per ID under ItemPreview.
        foreach (string id in ids)
        {
            ItemButton button = Add<ItemButton>("ItemButton_" + id, popup);
            button.ItemId = id;
            button.EqInfo = Child("EqInfo", button, false);
            button.BuyInfo = Child("BuyInfo", button, false);
            // Items[i] pairs with ids[i], because the slot comes from the ID's position; for
            // example EGRANG_TWO.ID goes to Items[1].
            preview.Items[Array.IndexOf(ids, id)] = new ItemPreview.Item { ItemId = id, Preview = Child("Preview_" + id, preview, false) };
        }
    }

    private static void Leaderboard()
    {
        LeaderboardPopup popup = Popup<LeaderboardPopup>("LeaderboardPopup");
        popup.FriendTab = Child("FriendTab", popup);
        popup.GlobalTab = Child("GlobalTab", popup);
        popup.Friend = Child("Friend", popup);
        popup.Global = Child("Global", popup);
        // Creating the object with a RectTransform makes its transform a RectTransform, so the
        // cast holds.
        popup.ParentFriend = (RectTransform)new GameObject("FriendList", typeof(RectTransform)).transform;
        popup.ParentFriend.SetParent(popup.Friend.transform);
        popup.ParentGlobal = (RectTransform)new GameObject("GlobalList", typeof(RectTransform)).transform;
        popup.ParentGlobal.SetParent(popup.Global.transform);
        popup.LoginButton = Child("LoginButton", popup);
        popup.ItemUser = Row("ItemUser");
        popup.ItemOther = Row("ItemOther");
        Add<ShareButton>("ShareButton", popup);
    }

    private static GameObject Row(string name)
    {
        // Created with a RectTransform and handed to Engine.MakePrefab before its component and
        // its Number, Photo, Name and Score children are added.
        GameObject row = new GameObject(name, typeof(RectTransform));
        Engine.MakePrefab(row);
        ItemLeaderboard item = row.AddComponent<ItemLeaderboard>();
        item.Number = Add<Text>("Number", item);
        item.Photo = Add<RawImage>("Photo", item);
        item.Name = Add<Text>("Name", item);
        item.Score = Add<Text>("Score", item);
        return row;
    }

    /// <summary>
    /// A stilt set: the character prefab, with a blank placeholder named after the set for its art.
    /// </summary>
    private static CharacterManager.ChacaterSet Set(string id)
    {
        GameObject root = new GameObject("Character");
        Engine.MakePrefab(root);
        Character character = root.AddComponent<Character>();
        character.egrangMovement = root.AddComponent<EgrangMovement>();
        root.AddComponent<Rigidbody2D>();
        // A placeholder child named by the set ID, made before Body, so it is the root's first
        // child.
        Child(id, character);
        character.body = Add<Body>("Body", character);
        // The root stays at the origin, so these world positions are also offsets from it: the
        // body sits 2 up and the legs half a unit to each side.
        character.body.transform.position = new Vector3(0, 2, 0);
        character.body.gameObject.AddComponent<Rigidbody2D>();
        character.body.collder = character.body.gameObject.AddComponent<Collider2D>();
        for (int i = 0; i < 2; i++)
        {
            // Two RegisterJoint components, each with its own Joint2D on Body.
            character.body.gameObject.AddComponent<RegisterJoint>().joint = character.body.gameObject.AddComponent<Joint2D>();
        }
        character.egrangMovement.LeftEgrang = Add<Egrang>("LeftEgrang", character);
        character.egrangMovement.LeftEgrang.transform.position = new Vector3(-0.5f, 0, 0);
        character.egrangMovement.RightEgrang = Add<Egrang>("RightEgrang", character);
        character.egrangMovement.RightEgrang.transform.position = new Vector3(0.5f, 0, 0);
        character.egrangMovement.PemberatLeft = Add<Rigidbody2D>("PemberatLeft", character);
        character.egrangMovement.PemberatRight = Add<Rigidbody2D>("PemberatRight", character);
        character.egrangMovement.LeftEgrang.gameObject.AddComponent<Rigidbody2D>();
        character.egrangMovement.RightEgrang.gameObject.AddComponent<Rigidbody2D>();
        return new CharacterManager.ChacaterSet { Name = id, Prefab = root };
    }
}
