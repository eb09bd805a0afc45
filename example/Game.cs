// The start: does the engine's part. It builds what the scene and the prefabs held (art is a
// blank placeholder), runs frames, and turns commands into the taps the scene's buttons deliver.
using System;
using System.Collections.Generic;
using System.Linq;
using Info.Galneno.Sumo;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the scene in code and is the only way into it: Run looks a command word up in taps and
/// refuses it unless its object is active. It then runs the tap, lets frames pass until the scene
/// is still, and reports the visible UI through Screen.
/// </summary>
public class Game {
    public readonly MainManager main;
    /// <summary>
    /// Keyed by command word, which for commands made by Button is also the object's name. The
    /// first function gives the object whose visibility gates the command, or null. The second gets
    /// every word of the line, so a[0] is the command word itself.
    /// </summary>
    readonly Dictionary<string, (Func<GameObject> button, Action<string[]> tap)> taps = new Dictionary<string, (Func<GameObject>, Action<string[]>)>();

    public Game() {
        // The piece prefab and twenty pieces with their sprites, all of one size.
        var unit = new GameObject("Unit");
        unit.AddComponent<Rigidbody2D>().isKinematic = true;
        var unitScript = unit.AddComponent<Unit>();
        Child("Rotation", unit);
        // Held finds the held piece by the active state of the child named Left. The left and
        // right commands press these two buttons, so both names must stay as they are.
        Child("Left", unit).AddComponent<Button>();
        Child("Right", unit).AddComponent<Button>();
        unitScript.arrow = Child("arrow", unit);
        // Once marked as an asset the prefab counts as inactive, so Frame, FindObjectsOfType and
        // Screen skip it. Its Unit was added while it was still in the scene, so that script's
        // Awake and OnEnable have already run.
        Host.AddAsset("Unit", unit);
        // For i = 7 the sprite is stored as "sum_07" and the piece that shows it as "Sumo/sum_07".
        for (int i = 1; i <= CommonSettings.SUMO_NUM; i++) {
            // A 160 by 120 pixel texture at 100 pixels per unit, with a centred pivot, makes each
            // piece 1.6 units wide and 1.2 high.
            var sprite = Sprite.Create(new Texture2D(160, 120, TextureFormat.RGB24, false), new Rect(0, 0, 160, 120), new Vector2(0.5f, 0.5f), 100);
            sprite.name = "sum_" + i.ToString("00");
            var piece = new GameObject(sprite.name);
            piece.AddComponent<SpriteRenderer>().sprite = sprite;
            piece.AddComponent<PolygonCollider2D>();
            Host.AddAsset(sprite.name, sprite);
            Host.AddAsset("Sumo/" + sprite.name, piece);
        }

        // The scene.
        var camera = Child("Main Camera", null).AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 3.41f, -10);
        var renderCamera = Child("Render Camera", null).AddComponent<Camera>();
        renderCamera.transform.position = camera.transform.position;
        renderCamera.targetTexture = new RenderTexture(360, 640, 24);
        Child("AdMob", null).AddComponent<AdMob>();
        Child("GoogleServiceManager", null).AddComponent<GoogleServiceManager>();
        // The root is active, so AddComponent runs MainManager's Awake and OnEnable at once,
        // before any field below is set. Its Start waits for the first frame, which Settle runs at
        // the end of the constructor.
        main = Child("MainManager", null).AddComponent<MainManager>();
        main.renderTexture = renderCamera.targetTexture;
        main.renderTextureCamera = renderCamera;

        // A stand 3 wide with its top at 0, under the spawn point.
        var stand = Child("stand", null);
        stand.transform.position = new Vector3(0, -0.5f, 0);
        // The box spans x from -1.5 to 1.5 and y from -1 to 0. It has no Rigidbody2D, so it never
        // moves and only serves as a floor.
        stand.AddComponent<BoxCollider2D>().size = new Vector2(3, 1);
        main.hitArea = Child("hitArea", null);
        main.hitArea.AddComponent<BoxCollider2D>().isTrigger = true;
        main.hitArea.AddComponent<NewBehaviourScript>();
        main.sumoContainer = Child("sumoContainer", null);

        main.titleUI = Child("titleUI", null);
        var title = main.titleUI.AddComponent<Title>();
        title.rogo = Child("logo", main.titleUI);
        title.demo = Child("demo", main.titleUI);
        title.playBtn = Button("play", main.titleUI, title.OnPlayBtn);
        title.reviewBtn = main.reviewBtn = Button("review", main.titleUI, main.OnReviewBtn).gameObject;

        main.gameUI = Child("gameUI", null);
        main.scoreText = Child("score", main.gameUI).AddComponent<Text>();
        main.heightText = Child("height", main.gameUI).AddComponent<Text>();
        main.next1 = Child("next1", main.gameUI).AddComponent<Image>();
        main.next2 = Child("next2", main.gameUI).AddComponent<Image>();
        main.rotateBtn = Button("rotate", main.gameUI, main.OnRotateBtn).gameObject;
        Button("finish", main.gameUI, main.OnFinishBtn);
        Button("back", main.gameUI, main.OnBackBtn);

        main.resultUI = Child("resultUI", null);
        var result = main.resultUI.AddComponent<Result>();
        result.scoreText = Child("resultScore", main.resultUI).AddComponent<Text>();
        result.highScoreText = Child("highScore", main.resultUI).AddComponent<Text>();
        result.rankText = Child("rank", main.resultUI).AddComponent<Text>();
        result.sumoNumText = Child("count", main.resultUI).AddComponent<Text>();
        result.heightText = Child("resultHeight", main.resultUI).AddComponent<Text>();
        result.returnBtn = Button("return", main.resultUI, result.OnReturnBtn);
        result.continueBtn = Button("again", main.resultUI, result.OnContinueBtn);
        main.shareBtn = Button("share", null, main.OnShareBtn).gameObject;
        main.leaderboardBtn = Button("leaderboard", null, result.OnLeaderboard).gameObject;

        main.continuePopupUI = Child("continuePopup", null);
        var popup = main.continuePopupUI.AddComponent<ContinuePopup>();
        Button("yes", main.continuePopupUI, popup.OnYes);
        Button("no", main.continuePopupUI, popup.OnNo);

        var toggle = Child("sound", null).AddComponent<Toggle>();
        var sound = toggle.gameObject.AddComponent<SoundToggleBtn>();
        // Nothing else flips the toggle, so the tap flips isOn itself and passes the new value: a
        // toggle that was off turns on and OnValueChanged gets true.
        taps["sound"] = (() => toggle.gameObject, _ => sound.OnValueChanged(toggle.isOn = !toggle.isOn));

        // The held piece's own turn buttons.
        taps["left"] = (() => Held()?.transform.Find("Left").gameObject, _ => Held().OnLeftBtn());
        taps["right"] = (() => Held()?.transform.Find("Right").gameObject, _ => Held().OnRightBtn());

        // Pointer down, drag and up on the hit area, all at the screen point given.
        taps["drop"] = (() => main.hitArea, a => {
            var e = new PointerEventData { pressPosition = new Vector2(float.Parse(a[1]), float.Parse(a[2])) };
            Input.mousePosition = e.pressPosition;
            // Down, drag, the hit area's own OnMouseDrag, then up, all with one event, so the
            // pointer does not move between press and release.
            main.OnPointerDown(e);
            main.OnDrag(e);
            main.hitArea.SendMessage("OnMouseDrag");
            main.OnPointerUp(e);
        });
        Settle();
    }

    // Runs a command; one whose button is not on screen is refused.
    public string Run(string line) {
        // Runs of spaces are dropped, so "  drop 1 2" gives drop, 1 and 2. An empty line gives no
        // words and is reported as unknown.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || !taps.TryGetValue(words[0], out var command)) return "unknown command: " + line;
        var button = command.button();
        if (button == null || !button.activeInHierarchy) return words[0] + " is not on screen";
        try {
            // An exception is printed and swallowed, and the frames and the screen still follow,
            // showing whatever the tap changed before it threw.
            command.tap(words);
        }
        catch (Exception e) {
            Console.WriteLine(e);
        }
        Settle();
        return Screen();
    }

    // Active buttons and toggles by name, texts as name=value, images as name=sprite.
    public string Screen() {
        // Only components on active objects are found, so hidden screens drop out. Within a line,
        // names keep the order in which the components were created.
        string Names<T>(Func<T, string> show) where T : Component => string.Join(" ", UnityEngine.Object.FindObjectsOfType<T>().Select(show));
        return "buttons: " + Names<Button>(b => b.gameObject.name)
            + "\ntoggles: " + Names<Toggle>(t => t.gameObject.name)
            + "\ntexts: " + Names<Text>(t => t.gameObject.name + "=" + t.text)
            + "\nimages: " + Names<Image>(i => i.gameObject.name + "=" + i.sprite?.name);
    }

    // Frames until every body sleeps and nothing waits, three frames in a row.
    void Settle() {
        // Quiet counts idle frames in a row, and a busy frame resets it: busy, idle, idle, busy,
        // idle, idle, idle ends after seven frames. There is no frame limit.
        for (int quiet = 0; quiet < 3;) {
            var busy = Host.Frame() || UnityEngine.Object.FindObjectsOfType<Rigidbody2D>().Any(b => !b.IsSleeping());
            quiet = busy ? 0 : quiet + 1;
        }
    }

    // The held piece: the one whose turn buttons still show.
    public Unit Held() {
        // The first child of sumoContainer whose Left is active in the hierarchy wins, which also
        // needs the piece and the container to be active.
        foreach (Transform piece in main.sumoContainer.transform) {
            if (piece.Find("Left").gameObject.activeInHierarchy) return piece.GetComponent<Unit>();
        }
        return null;
    }

    /// <summary>
    /// The command takes the object's name, so a second button of the same name replaces the
    /// earlier command.
    /// </summary>
    Button Button(string name, GameObject parent, Action tap) {
        var button = Child(name, parent).AddComponent<Button>();
        taps[name] = (() => button.gameObject, _ => tap());
        return button;
    }

    static GameObject Child(string name, GameObject parent) {
        var child = new GameObject(name);
        child.transform.SetParent(parent?.transform, false);
        return child;
    }
}
