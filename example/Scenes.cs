// The scenes as the Unity editor would hold them, built in code and registered by build index:
// 0 Init, 1 Try, 2 Loading, 3 Main. Art is a blank placeholder: sprites and textures are names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Read only when the Try scene is built, where it becomes UnityForSQL.mainURL, so any override
    /// has to be in place before that scene loads.
    /// </summary>
    public static string Conn2dbUrl = "http://127.0.0.1:5080/conn2db.jsp";

    public static void Register()
    {
        // Cleared first so a second call does not append duplicates; the order of the Add calls
        // fixes each scene's index, which Player.LoadScene uses.
        Player.Scenes.Clear();
        Player.Scenes.Add(new KeyValuePair<string, Action>("Init", Init));
        Player.Scenes.Add(new KeyValuePair<string, Action>("Try", Try));
        Player.Scenes.Add(new KeyValuePair<string, Action>("Loading", Loading));
        Player.Scenes.Add(new KeyValuePair<string, Action>("Main", MainScene));
    }

    static void Init()
    {
        GameObject root = Go("UIRoot");
        InitMain initMain = Add<InitMain>(root);
        // Created inactive, so the failure panel and its Retry button, which calls InitMain.ReTry
        // by name, stay hidden until something activates it.
        initMain.NotNet = Go("NotNet", root, active: false);
        Label("Message", initMain.NotNet, "网络连接失败，请检查网络");
        Button("Retry", initMain.NotNet, initMain, "ReTry");

        InitSceneManager birds = Add<InitSceneManager>(root);
        birds.BirdType = new GameObject[3];
        for (int i = 0; i < 3; i++)
            birds.BirdType[i] = Prefab(Sprite("Bird" + "ABC"[i], null, "Init_bird_" + "ABC"[i] + "01", 300, 180).gameObject);
        birds.ParentAddChild = Go("Bird_Container", root);
        // Three dots under a "Loading" holder at (0, -280), spaced 20 apart by Points.
        birds.PointArr = Points(Go("Loading", root, 0, -280));

        GameObject ball = Sprite("Ball", root, "ball", -150, -200).gameObject;
        Add<InitSceneBall>(ball);
        TweenRotation spin = Add<TweenRotation>(ball);
        // Loop style keeps the ball turning from 0 to 360 degrees about z instead of stopping
        // after one pass.
        spin.style = UITweener.Style.Loop;
        spin.to = new Vector3(0f, 0f, 360f);
        Add<Rigidbody2D>(ball).mass = 0.01f;
        Add<BoxCollider2D>(ball).size = new Vector2(60, 60);
        // The walls sit at x = -260 and 260 around the ball's start at -150, both centred on its
        // height of -200.
        Add<BoxCollider2D>(Go("Wall_Left", root, -260, -200)).size = new Vector2(20, 400);
        Add<BoxCollider2D>(Go("Wall_Right", root, 260, -200)).size = new Vector2(20, 400);
        GameObject foot = Sprite("CatFoot", root, "CatFoot01", -180, -200).gameObject;
        Add<BoxCollider2D>(foot).size = new Vector2(40, 80);
        UISpriteAnimation kick = Add<UISpriteAnimation>(foot);
        kick.namePrefix = "CatFoot";
        // Not looping, so the kick plays its frames once and stops.
        kick.loop = false;
    }

    static void Loading()
    {
        GameObject root = Go("UIRoot");
        LoadScene load = Add<LoadScene>(root);
        load.LoadingBar = Add<UISlider>(Go("LoadingBar", root, 0, -200));
        LoadAnim anim = Add<LoadAnim>(root);
        anim.CatBody = Sprite("Cat", root, "body01");
        anim.PointArr = Points(Go("Loading", root, 0, -250));
    }

    /// <summary>
    /// MainScene joins Moves and MoveButtons into one list of 13 names, so the effect and sound for
    /// button k sit at index 8 + k.
    /// </summary>
    static readonly string[] Moves = { "gongfu", "zhanli", "chongzi", "dancer", "haqie", "jiaohuaquanquan", "moduzi", "motou" };
    static readonly string[] MoveButtons = { "littleapply", "gangnam_style_2", "xingzou", "bukaixin", "huanhu" };

    static void MainScene()
    {
        GameObject arCamera = Go("ARCamera");
        arCamera.tag = "MainCamera";
        arCamera.transform.localPosition = new Vector3(0, 0, -10);
        Add<Camera>(arCamera);

        GameObject cat = Go("Cat", null, 240, 320);
        Add<Animator>(cat);
        Add<AudioSource>(cat);
        playanimations animations = Add<playanimations>(cat);
        animations.ARCamera = arCamera;
        GameObject head = Go("head", cat, 0, 150);
        head.tag = "head";
        Add<BoxCollider>(head).size = new Vector3(200, 100, 10);
        GameObject belly = Go("duzi", cat, 0, -50);
        belly.tag = "duzi";
        Add<BoxCollider>(belly).size = new Vector3(200, 150, 10);

        GameObject effects = Go("Effects", cat);
        string[] names = Moves.Concat(MoveButtons).ToArray();
        // Effect[i] and Sounds[i] share the name names[i]; every effect starts inactive and each
        // clip carries only a name.
        animations.Effect = Array.ConvertAll(names, m => Go(m, effects, active: false));
        animations.Sounds = Array.ConvertAll(names, m => new AudioClip { name = m });

        GameObject root = Go("UIRoot");
        animations.Container = Go("Container", root, 0, -280);
        // Built with no target, so these buttons get no onClick entry here.
        animations._buttons = Array.ConvertAll(MoveButtons, m => Button(m, animations.Container, null, null));
        Button("TipsBtn", root, animations, "Tips");
        animations.tips = Go("Tips", root, active: false);
        Label("Text", animations.tips, "点击小猫的头或肚子，它会有反应；点击按钮让它跳舞");
        Button("CloseBtn", animations.tips, animations, "CloseTips");
        Button("TryOnBtn", root, animations, "LoadTry");
    }

    static GameObject[] Points(GameObject parent)
    {
        GameObject[] points = new GameObject[3];
        for (int i = 0; i < 3; i++) points[i] = Sprite("Point0" + (i + 1), parent, "point", i * 20, 0).gameObject;
        return points;
    }

    /// <summary>
    /// x and y are local to the parent; the active flag is set last, after the object is placed.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component, new()
    {
        return go.AddComponent<T>();
    }

    static UILabel Label(string name, GameObject parent, string text)
    {
        UILabel label = Add<UILabel>(Go(name, parent));
        label.text = text;
        return label;
    }

    static UISprite Sprite(string name, GameObject parent, string spriteName, float x = 0, float y = 0)
    {
        UISprite sprite = Add<UISprite>(Go(name, parent, x, y));
        sprite.spriteName = spriteName;
        return sprite;
    }

    // A button wired to its target's method, as UIButton.onClick is set in the editor.
    static UIButton Button(string name, GameObject parent, MonoBehaviour target, string method)
    {
        UIButton button = Add<UIButton>(Sprite(name, parent, name).gameObject);
        button.normalSprite = name;
        // EventDelegate finds the method by name with reflection and invokes it with no arguments,
        // so it has to be a public parameterless method on the target.
        if (target != null) button.onClick.Add(new EventDelegate(target, method));
        return button;
    }

    static GameObject Prefab(GameObject go)
    {
        // Returns its argument so construction can be wrapped inline, as with the bird prefabs.
        Player.Asset(go);
        return go;
    }

    // A private [SerializeField] field, set as Unity's loader sets it.
    public static void Serialize(object target, string field, object value)
    {
        // Only non-public instance fields are matched; a public field or an unknown name makes
        // GetField return null and SetValue then throws, and a value of the wrong type throws too.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
