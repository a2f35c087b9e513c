// Stand-in for the game's Unity scenes and prefabs, which are not written as engine files: plain objects with the
// project's components, named as the code finds them, and their inspector fields set. Art is left blank.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    static GameObject mgoPrefabs, mgoGameplayHandler;
    static GameObject[] mScreens;

    public static void Build(string name)
    {
        if (mgoPrefabs == null) BuildPrefabs();
        if (name == "TitleScene") BuildTitleScene();
        else if (name == "GameScene") BuildGameScene();
    }

    static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent == null ? null : parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static T Add<T>(string name, GameObject parent) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static GameObject[] Buttons(Component screen, params string[] names)
    {
        return names.Select(name =>
        {
            GameObject go = Obj(name, screen.gameObject);
            go.AddComponent<Image>();
            go.AddComponent<Button>();
            go.AddComponent<GUIItem>();
            return go;
        }).ToArray();
    }

    static BoxCollider Box(string name, float x, float y, float z, float size, bool isTrigger)
    {
        BoxCollider box = Add<BoxCollider>(name, null);
        box.transform.position = new Vector3(x, y, z);
        box.size = Vector3.one * size;
        box.isTrigger = isTrigger;
        return box;
    }

    // Prefabs stay under an inactive root that is kept across loads, so they never run themselves.
    static void BuildPrefabs()
    {
        mgoPrefabs = new GameObject("Prefabs");
        mgoPrefabs.SetActive(false);
        Object.DontDestroyOnLoad(mgoPrefabs);

        MainMenu menu = Add<MainMenu>("MainMenuUI", mgoPrefabs);
        menu._Effect = new SparkEffect[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject goSpark = Obj("Spark" + (i + 1), menu.gameObject, 200 * i - 200, 100);
            goSpark.AddComponent<Image>().color = new Color(1, 1, 1, 0);
            menu._Effect[i] = goSpark.AddComponent<SparkEffect>();
            menu._Effect[i]._Speed = 50;
            goSpark.SetActive(false);
        }
        Buttons(menu, "DropDead", "ThumpyThree", "LastOneMinute", "Settings", "LeaderBoard", "MoreGames");

        SettingScreen settings = Add<SettingScreen>("Settings", mgoPrefabs);
        settings.NextScreen = "MainMenuUI";
        settings._Slider = Add<Slider>("Volume", settings.gameObject);
        foreach (GameObject goToggle in Buttons(settings, "Cancel", "Sound", "Music", "Back", "Info", "Share").Skip(1).Take(2))
        {
            GUIToggleButton toggle = goToggle.AddComponent<GUIToggleButton>();
            toggle._States = new[] { Obj("On", goToggle), Obj("Off", goToggle) };
            toggle._States[1].SetActive(false);
        }

        CreditScreen credits = Add<CreditScreen>("CreditScreen", mgoPrefabs);
        GameObject goContent = new GameObject("Content", typeof(RectTransform));
        goContent.transform.parent = credits.transform;
        credits._Content = goContent.AddComponent<Text>();
        credits._Content.text = "Credits";
        credits._AutoSpeed = 50;
        Buttons(credits, "Close");

        GameplayHUD hud = Add<GameplayHUD>("GamePlayHUDUI", mgoPrefabs);
        hud._goPitchBtn = Buttons(hud, "Pause", "Pitch")[1];
        hud._goScore = Label("Score", hud.gameObject, "0").gameObject;
        hud._goTime = Label("Time", hud.gameObject).gameObject;
        hud._goBallCount = Label("BallCount", hud.gameObject).gameObject;
        hud._goTimeImg = Add<Image>("TimeImg", hud.gameObject).gameObject;
        hud._goBallCountImg = Add<Image>("BallCountImg", hud.gameObject).gameObject;

        PausePopUp pause = Add<PausePopUp>("GamePauseUI", mgoPrefabs);
        Buttons(pause, "Resume", "Retry", "Menu");

        ReviveScreen revive = Add<ReviveScreen>("RevivePopUp", mgoPrefabs);
        revive._RewardInfo = Label("RewardInfo", revive.gameObject);
        Buttons(revive, "WatchVideo", "Close");

        GameOverScreen over = Add<GameOverScreen>("GameOverUI", mgoPrefabs);
        over._ScoreText = Label("Score", over.gameObject);
        over._BestScoreText = Label("Best", over.gameObject);
        Buttons(over, "Retry", "Menu");

        mScreens = new Component[] { menu, settings, credits, hud, pause, revive, over }.Select(c => c.gameObject).ToArray();

        Ball ball = Obj("Ball", mgoPrefabs, 0, 0, 95).AddComponent<Ball>();
        ball.gameObject.AddComponent<Rigidbody>();
        ball.gameObject.AddComponent<Renderer>();
        ball._texBall = Enumerable.Range(0, 6).Select(i => new Texture { name = "Ball" + i }).ToArray();
        ball._goBlastPowerUp = Obj("BlastPowerUp", mgoPrefabs);
        ball._goPopUp = new[] { "Strike", "HomeRun", "GrandSlam", "Distance" }.Select(name =>
        {
            TextMesh popup = Add<TextMesh>(name, mgoPrefabs);
            popup.text = name;
            return popup.gameObject;
        }).ToArray();

        GameObject goBallManager = Obj("BallManager", mgoPrefabs);
        goBallManager.AddComponent<BallManager>()._goBall = ball.gameObject;
        goBallManager.AddComponent<ScoreHandler>();

        // The targets stand over the field where hit balls fly; each is a parent with one "NX" trigger.
        ObstacleManager obstacles = Add<ObstacleManager>("Obstacles", mgoPrefabs);
        obstacles.Obstacles = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            obstacles.Obstacles[i] = Obj("Target" + (i + 2), obstacles.gameObject, new[] { 0, -60, 60, 120 }[i], new[] { 105, 90, 90, 60 }[i], new[] { 150, 200, 200, 400 }[i]);
            GameObject goTarget = Obj((i + 2) + "X", obstacles.Obstacles[i]);
            goTarget.tag = "Obstacle";
            goTarget.AddComponent<BoxCollider>().isTrigger = true;
            goTarget.GetComponent<BoxCollider>().size = Vector3.one * 30;
            goTarget.AddComponent<ObstacleAnimation>();
        }

        GameplayHandler handler = Add<GameplayHandler>("GameplayHandler", mgoPrefabs);
        handler._goBallManager = goBallManager;
        handler._goObstacles = obstacles.gameObject;
        mgoGameplayHandler = handler.gameObject;
    }

    static void BuildTitleScene()
    {
        GameObject goCamera = Obj("Main Camera", null, 0, 0, -10);
        goCamera.tag = "MainCamera";
        goCamera.AddComponent<Camera>();
        goCamera.AddComponent<CameraRotate>();

        GameObject goCanvas = Obj("Canvas", null);
        goCanvas.AddComponent<Canvas>();
        goCanvas.AddComponent<UICanvasHandler>()._Screens = mScreens;
        Label("Loading", Add<TitleLoadingScreen>("TitleLoadingUI", goCanvas).gameObject, "Loading...");
    }

    // Gravity and the ball's start make all three pitches cross the screen near pixel (640, 480) in front
    // of the batter, while their z runs from 20 to 4.
    static void BuildGameScene()
    {
        Physics.gravity = new Vector3(0, -40, 0);

        GameObject goCamera = Obj("Main Camera", null, 0, 0, -10);
        goCamera.tag = "MainCamera";
        goCamera.AddComponent<Camera>();
        Camera hudCamera = Add<Camera>("HUDCamera", null);
        hudCamera.orthographic = true;
        Obj("Touchtrail", null);
        Add<GameManager>("GameManager", null)._goGameplayHandler = mgoGameplayHandler;
        Add<EventManager>("EventManager", null);

        Box("Ground", 0, -52, 0, 100, false).transform.localScale = new Vector3(40, 1, 40);
        Box("Building", -300, 50, 450, 150, false).gameObject.tag = "Building";

        CarMove car = Obj("Car", null, 0, 0, 900).AddComponent<CarMove>();
        car.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        car._goLeftEnd = Box("LeftEnd", -1500, 0, 900, 50, true).gameObject;
        car._goRightend = Box("RightEnd", 1500, 0, 900, 50, true).gameObject;
        car._bLeft = true;

        AdjustSizeandPosition stands = Add<AdjustSizeandPosition>("Stands", null);
        stands.transform.position = new Vector3(300, 0, 700);
        stands.transform.localScale = new Vector3(3, 3, 1);
        stands._bAdjustSizeAccordingToScreen = true;
        stands._bAdjustPositionAccordingToScreen = true;
    }

    /// <summary>
    /// The older game-over canvas (GameOver.cs): nothing in the scripts loads it, so it is built when asked.
    /// </summary>
    public static GameOver BuildGameOverCanvas()
    {
        GameObject goCanvas = Obj("GameOver", null);
        goCanvas.AddComponent<Canvas>();
        GameOver over = goCanvas.AddComponent<GameOver>();
        over._goScore = Label("Score", goCanvas).gameObject;
        over._goBestScore = Label("Best", goCanvas).gameObject;
        foreach (string name in new[] { "ReplayBtn", "HomeBtn" })
        {
            GameObject goButton = Obj(name, goCanvas);
            goButton.AddComponent<Button>().onClick.AddListener(() => over.OnBtnClicked(goButton));
        }
        return over;
    }
}
