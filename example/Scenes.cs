// The engine's part: the loading and game scenes as the Unity scenes would hold them, with their
// inspector values, and the player settings. Models, eggs and icons are blank placeholders.
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// The order matches Enums.EggType counted from 1: slot i holds type i + 1, because
    /// Control_view indexes by (int)type - 1 and the icons cast i + 1 back.
    /// </summary>
    static readonly string[] s_eggs = { "chicken", "turtle", "penguin", "crocodile", "dracon", "ostrich" };

    /// <summary>
    /// Registers the scenes in build order; _restart starts the loading screen in restart mode.
    /// </summary>
    public static void Register(bool _restart)
    {
        Application.bundleIdentifier = "com.example.eggs";
        // The lambda keeps _restart, so every later load of scene 0 builds the loading screen in
        // the same mode; the order of registration gives "start" index 0 and "game" index 1.
        Player.AddScene("start", () => BuildStart(_restart));
        Player.AddScene("game", BuildGame);
    }

    static GameObject Add(string _name, Transform _parent, float _x, float _y, float _z)
    {
        GameObject go = new GameObject(_name);
        go.transform.parent = _parent;
        go.transform.localPosition = new Vector3(_x, _y, _z);
        return go;
    }

    static void BuildStart(bool _restart)
    {
        Add("camera", null, 0, 0, -10).AddComponent<Camera>();
        GameObject db = Add("db", null, 0, 0, 0);
        db.tag = "db";
        db.AddComponent<db_keys>();
        // These fields are filled before the first frame, so they are already set when db_start's
        // Awake and Start run.
        db_start start = Add("loader", null, 0, 0, 0).AddComponent<db_start>();
        start.loadProgress = Add("progressBar", null, 0, -0.5f, 0).AddComponent<tk2dSprite>();
        start.m_ReStartGame = _restart;
    }

    static void BuildGame()
    {
        // Rays start at the camera's z of -10 and run along +z, so an object can be reached at a
        // distance of its z + 10.
        Add("camera", null, 0, 0, -10).AddComponent<Camera>();
        GameObject db = Add("db", null, 0, 0, 0);
        db.tag = "db";
        db.AddComponent<db_keys>();
        db.AddComponent<db_fun>();
        // Control_view's Awake fetches db_fun and TimeEnd with GetComponent on its own object, so
        // all of these scripts must sit on this one object.
        Control_view view = db.AddComponent<Control_view>();
        TimeEnd time = db.AddComponent<TimeEnd>();
        TouchFunctions touch = db.AddComponent<TouchFunctions>();

        time._skybox = Add("skybox", null, 0, 0, 5).AddComponent<tk2dSprite>();
        time._light = Add("light", null, 0, 0, -5).AddComponent<Light>();
        time._countTempereture_T = Add("barWarmth", null, -0.5f, 0.3f, 0).AddComponent<tk2dSprite>();
        time._countTempereture_S = Add("barSun", null, 0.5f, 0.3f, 0).AddComponent<tk2dSprite>();
        time._obgTime = Add("time", null, 0, 0.8f, 0);
        time._obgTime.AddComponent<TextMesh>();
        time._objLock = Add("lock", null, 0, 0.8f, 0);
        time._LockText = Add("lockText", time._objLock.transform, 0, 0, 0).AddComponent<tk2dSprite>();

        view._models = new GameObject[6];
        view._eggs = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            view._models[i] = Add("model_" + s_eggs[i], null, 0, 0, 0);
            // Models and eggs start hidden; f_LoadScenes3D hides the previous egg's pair when
            // another egg is chosen.
            view._models[i].SetActive(false);
            view._eggs[i] = Add("egg_" + s_eggs[i], null, 0, 0, 0);
            view._eggs[i].SetActive(false);
        }
        view._butOpen = Add("butOpen", null, -0.3f, -0.5f, 0);
        view._butX2 = Add("butX2", null, 0.3f, -0.5f, 0);
        view._hatch = Add("hatch", null, 0, 0, 0);
        view._hatch.SetActive(false);
        view._eggName = Add("eggName", null, 0, 0.6f, 0).AddComponent<tk2dSprite>();

        // The strip starts at the screen's bottom left corner (TouchFunctions.Start): six icons of
        // 0.24 in slots of 0.3 world units, 120 pixels, so the last two lie past the right edge.
        GameObject strip = Add("iconStrip", null, 0, 0, 0);
        strip.tag = "IconEggBg";
        // The background box spans local x 0 to 1.8 and y 0 to 0.3, which covers the six slots.
        // The icons sit at z -0.1, 9.9 from the camera against the strip's 10, so a ray picks an
        // icon first and hits the strip only in the 0.06 gaps between icons.
        Collider bg = strip.AddComponent<Collider>();
        bg.center = new Vector3(0.9f, 0.15f, 0);
        bg.size = new Vector3(1.8f, 0.3f, 1);
        touch.view_down_IconItems = strip;
        for (int i = 0; i < 6; i++)
        {
            GameObject icon = Add("icon_" + s_eggs[i], strip.transform, 0.15f + 0.3f * i, 0.15f, -0.1f);
            icon.tag = "IconEgg";
            icon.AddComponent<IconEggId>().m_eggType = (Enums.EggType)(i + 1);
            icon.AddComponent<Collider>().size = new Vector3(0.24f, 0.24f, 1);
        }

        GameObject fader = Add("fader", null, 0, 0, -5);
        fader.tag = "scenaFader";
        ScenaFader sf = fader.AddComponent<ScenaFader>();
        sf._sprite = fader.AddComponent<tk2dSprite>();
        // The fader starts fully transparent, and at z -5 it lies nearer the camera than every
        // other object.
        sf._sprite.color = new Color(0, 0, 0, 0);

        // The rate panel's children inherit its z of -2, which puts their colliders nearer the
        // camera than the icon strip.
        GameObject rate = Add("rate", null, 0, 0.2f, -2);
        rate.AddComponent<C_IsRate>();
        Add("rateRotate", rate.transform, 0, 0.3f, 0).AddComponent<C_RateRotate>();
        AddRateButton("rateOpen", rate.transform, -0.25f, C_IsRate.RateButton.open);
        AddRateButton("rateClose", rate.transform, 0.25f, C_IsRate.RateButton.close);

        GameObject demo = Add("demo", null, 0, -0.3f, 0);
        demo.AddComponent<tk2dDemoButtonController>();
        demo.AddComponent<tk2dDemoReloadController>();
    }

    static void AddRateButton(string _name, Transform _rate, float _x, C_IsRate.RateButton _role)
    {
        GameObject button = Add(_name, _rate, _x, -0.2f, 0);
        button.tag = "rateBut";
        button.AddComponent<C_RateButtons>().me_rateBut = _role;
        // Boxes of 0.4 by 0.2 centred at x ±0.25 span -0.45 to -0.05 and 0.05 to 0.45, so the two
        // rate buttons never overlap.
        button.AddComponent<Collider>().size = new Vector3(0.4f, 0.2f, 1);
    }
}
