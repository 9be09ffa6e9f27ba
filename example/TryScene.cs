// The try-on scene (build index 1): cameras, the tracker with its video quad, the glasses and their
// contrast pairs, the managers on "CSharpManager", and the NGUI pages.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    // Each pair: name, style, price, style name, function, good comments, colours.
    static readonly (string name, GlassesStyle style, float price, string styleName, string function, float comments, int colours)[] Pairs =
    {
        ("Wayfarer01", GlassesStyle.Wayfarer, 168f, "经典方框", "防蓝光", 98.6f, 3),
        ("CatEye01", GlassesStyle.Cat_Eye, 238f, "猫眼", "防紫外线", 97.2f, 2),
        ("Round01", GlassesStyle.Round, 128f, "复古圆框", "近视配镜", 95.4f, 2),
        ("Horn01", GlassesStyle.Horn, 299f, "半框眉线", "商务", 96.8f, 2),
        ("Square01", GlassesStyle.Square, 188f, "方形全框", "防辐射", 94.1f, 3),
    };
    /// <summary>
    /// Parts, PartMaterials and PartObjects are parallel: entry p names a child object and the two
    /// private GlassesInfo fields that receive its materials and the object, so all three must keep
    /// the same length and order (p = 4 links "len01" to "_lensmatrial" and "glassesLens").
    /// </summary>
    static readonly string[] Parts = { "frame01", "frame02", "leg01", "leg02", "len01", "pad01" };
    static readonly string[] PartMaterials = { "_frame01matrial", "_frame02matrial", "_leg01matrial", "_leg02matrial", "_lensmatrial", "_padmatrial" };
    static readonly string[] PartObjects = { "glassesFrame01", "glassesFrame02", "glassesLeg01", "glassesLeg02", "glassesLens", "glassespad" };
    /// <summary>
    /// Each name yields a share button wired to name + "ShareFun", for example "QQShareFun", which
    /// has to exist on ShareManager.
    /// </summary>
    static readonly string[] Platforms = { "SinaWeibo", "TencentWeibo", "QQ", "WeChat", "RenRen" };

    static void Try()
    {
        GameObject mainCamera01 = Go("Main Camera 01");
        mainCamera01.tag = "MainCamera";
        Add<ChooseCameraFliter>(mainCamera01);
        GameObject videoCamera01 = Go("Video Camera 01");
        // The second camera pair starts inactive; SplitScreenToContrast receives all four cameras
        // below, along with the Glasses02 root.
        GameObject mainCamera02 = Go("Main Camera 02", active: false);
        GameObject videoCamera02 = Go("Video Camera 02", active: false);

        GameObject trackerObject = Go("Tracker");
        Tracker tracker = Add<Tracker>(trackerObject);
        // The unzipper shares the tracker's object; it extracts from Application.dataPath, which
        // Program sets to app.apk.
        tracker.Unzipper = Add<JarUnzipper>(trackerObject);
        tracker.CameraViewMaterial = new Material { name = "CameraView" };
        tracker.warningText = Go("WarningText", trackerObject);
        Add<MeshRenderer>(tracker.warningText).material = new Material { name = "WarningText" };
        GameObject quad = Go("VideoQuad");
        tracker.renderer = Add<MeshRenderer>(quad);
        tracker.renderer.material = new Material { name = "Video" };
        // The quad's renderer is what the tracker holds as renderer, and the quad's
        // VideoController points back at the same tracker.
        Add<VideoController>(quad).Tracker = tracker;
        DrewFeatureLines_Points lines = Add<DrewFeatureLines_Points>(videoCamera01);
        lines.PanxTracker = tracker;
        lines.LineMaterials = new Material { name = "Lines" };

        GameObject glasses01 = Go("Glasses01"), glasses02 = Go("Glasses02");
        tracker.ControllableObjects = new[] { glasses01.transform, glasses02.transform };
        List<GlassesInfo> originals = new List<GlassesInfo>(), contrasts = new List<GlassesInfo>();
        // Every pair is built twice, once under each root, so originals[i] and contrasts[i] are
        // copies of the same Pairs entry in the same order.
        foreach (var pair in Pairs)
        {
            originals.Add(Glasses(pair, glasses01));
            contrasts.Add(Glasses(pair, glasses02));
        }

        GameObject manager = Go("CSharpManager");
        GlassesManagerClass glasses = Add<GlassesManagerClass>(manager);
        // Added disabled while its lists and OriginalTry are filled below; it stays disabled until
        // another script enables it.
        glasses.enabled = false;
        glasses.OriginalGlassesList = originals;
        glasses.ContrastGlassesList = contrasts;
        glasses.RecommendGlassesList = new List<GlassesInfo>();
        // The first pair, Wayfarer01 under Glasses01, is the initial try-on.
        glasses.OriginalTry = originals[0];
        Add<UseManagerClass>(manager);
        Add<UseMobilePhoneManager>(manager);
        UnityForSQL sql = Add<UnityForSQL>(manager);
        sql.mainURL = Conn2dbUrl;
        TakingPictureManagerClass pictures = Add<TakingPictureManagerClass>(manager);
        ShareEventManager share = Add<ShareEventManager>(manager);
        share.TakingPictureManager = pictures;
        SplitScreenToContrast split = Add<SplitScreenToContrast>(manager);
        // Each Camera component goes onto its own object; the 02 objects are inactive, so those
        // cameras start inactive in the hierarchy.
        split.MainCamera01 = Add<Camera>(mainCamera01);
        split.VideoCamera01 = Add<Camera>(videoCamera01);
        split.MainCamera02 = Add<Camera>(mainCamera02);
        split.VideoCamera02 = Add<Camera>(videoCamera02);
        split.GlassesModel02 = glasses02;

        GameObject ui = Go("UIRoot");
        pictures.NGUIToolsObject = ui;

        GameObject enter = Go("EnterPage", ui);
        EnterPageManager enterPage = Add<EnterPageManager>(enter);
        enterPage.PanxTracker = tracker;
        enterPage.theGlassesManagerClass = glasses;
        enterPage.WelcomePage = Go("WelcomePage", enter);
        Label("Welcome", enterPage.WelcomePage, "欢迎试戴眼镜");
        Button("ExperienceTry", enterPage.WelcomePage, enterPage, "ExperienceTryFun");
        enterPage.LookAtCamPage = Go("LookAtCamPage", enter, active: false);
        Label("Tip", enterPage.LookAtCamPage, "请看向摄像头");
        enterPage.AimAtCamPage = Go("AimAtCamPage", enter, active: false);
        Label("Tip", enterPage.AimAtCamPage, "请把脸对准取景框");
        enterPage.FaceShapePage = Go("FaceShapePage", enter, active: false);
        // Fades the face-shape page's alpha from the default 1 to 0 over 2 seconds once something
        // enables the tween, then calls EnterPageManager.TheTweenAlphaFinishedFun.
        Tween<TweenAlpha>(enterPage.FaceShapePage, enterPage, "TheTweenAlphaFinishedFun", 2f).to = 0f;
        enterPage.theFace = Sprite("Face", enterPage.FaceShapePage, "");
        enterPage.theLabel = Label("Label", enterPage.FaceShapePage, "");

        GameObject tryPage = Go("TryPage", ui, active: false);
        // The same inactive page object goes to both the enter page and the glasses manager.
        enterPage.TryPage = glasses.TryPgae = tryPage;
        TryPageButtonManager tryButtons = Add<TryPageButtonManager>(tryPage);
        tryButtons.DalravexTracker = tracker;
        Button("TakingPictureBtn", tryPage, tryButtons, "TakingPicturePageFun");
        Button("ShoppingCarBtn", tryPage, tryButtons, "ShoppingCarFun");
        Button("CatAIBtn", tryPage, tryButtons, "CatAIFun");
        Button("FeedbackBtn", tryPage, tryButtons, "FeedbackInformationFun");

        UIButton faceButton = Button("UseFace", tryPage, null, null);
        UseFaceManager face = Add<UseFaceManager>(faceButton.gameObject);
        // The handler lives on the button's own object, so the button is made without a target and
        // wired once UseFaceManager exists.
        faceButton.onClick.Add(new EventDelegate(face, "ShowFaceMenuFun"));
        face.FaceMenu = Go("FaceMenu", tryPage, active: false);
        foreach (string shape in new[] { "Oval", "Round", "Square", "Base_Down_Triangle", "Base_Up_Triangle" })
            Button(shape, face.FaceMenu, face, "UseSelect_" + shape);
        Button("Close", face.FaceMenu, face, "HideFaceMenuFun");
        Add<AutoGetParems>(Label("SizeLabel", tryPage, "").gameObject).PanxTracker = tracker;

        GameObject recommend = Go("Recommend_Panel", tryPage, 0, -250);
        UIPanel recommendPanel = Add<UIPanel>(recommend);
        // The panel object is the manager's ScrollView and its Grid child the parent for new
        // items; the grid lines its children up 100 apart when it runs.
        glasses.ScrollView = recommend;
        glasses.ParentAddChild = Go("Grid", recommend);
        Add<UIGrid>(glasses.ParentAddChild).cellWidth = 100f;
        // The template item has no parent and goes through Prefab; its UIButton calls
        // ThisRecommendGlassesFun on the item's own CurrentRecommendGlasses.
        glasses.RecommendGlassesItem = Prefab(Go("RecommendGlassesItem"));
        Add<BoxCollider>(glasses.RecommendGlassesItem).size = new Vector3(80, 80, 10);
        Add<ThisGlassesItemUrl>(glasses.RecommendGlassesItem);
        CurrentRecommendGlasses recommended = Add<CurrentRecommendGlasses>(glasses.RecommendGlassesItem);
        Add<UIButton>(glasses.RecommendGlassesItem).onClick.Add(new EventDelegate(recommended, "ThisRecommendGlassesFun"));
        Add<UITexture>(Go("Texture", glasses.RecommendGlassesItem));

        GameObject colours = Go("Materials", tryPage, 0, -150);
        GlassesMaterialManager colourList = Add<GlassesMaterialManager>(colours);
        GameObject colourPanel = Go("Materials_Panel", colours);
        UIPanel materialsPanel = Add<UIPanel>(colourPanel);
        colourList.ScrollView = colourPanel;
        colourList.ParentAddChild = Go("Grid", colourPanel);
        // Colour swatches are spaced 60 apart, closer than the 100 of the recommend grid.
        Add<UIGrid>(colourList.ParentAddChild).cellWidth = 60f;
        colourList.GlassesMaterialPrefab = Prefab(Go("GlassesMaterialItem"));
        Add<UITexture>(colourList.GlassesMaterialPrefab);
        CurrentMaterialGlasses colour = Add<CurrentMaterialGlasses>(colourList.GlassesMaterialPrefab);
        // Each swatch's click calls SetUpdateEntertainingDiversion on its own
        // CurrentMaterialGlasses.
        Add<UIButton>(colourList.GlassesMaterialPrefab).onClick.Add(new EventDelegate(colour, "SetUpdateEntertainingDiversion"));

        DragAndDropPrompt prompt = Add<DragAndDropPrompt>(Sprite("DragAndDropPrompt", tryPage, "drag_prompt").gameObject);
        prompt.Materials_Panel = materialsPanel;
        prompt.Recommend_Panel = recommendPanel;
        TweenPosition slide = Tween<TweenPosition>(prompt.gameObject, prompt, "TweenPositionFinishedFun", 1f);
        // Unlike the other tweens made by Tween, this one is enabled at once, so the prompt starts
        // sliding when the scene runs.
        slide.enabled = true;
        slide.from = new Vector3(0, -150, 0);
        // The slide goes from y = -150, the colours strip, to y = -250, the recommend strip, over
        // one second, and then calls TweenPositionFinishedFun.
        slide.to = new Vector3(0, -250, 0);
        prompt.TheTweenAlpha = Tween<TweenAlpha>(prompt.gameObject, prompt, "TweenAlphaFinishedFun", 1f);
        // The fade stays disabled until enabled, then goes from 1 to 0 over one second and calls
        // TweenAlphaFinishedFun.
        prompt.TheTweenAlpha.to = 0f;

        GameObject compare = Go("ComparePage", ui, active: false);
        ContrastManager contrast = Add<ContrastManager>(compare);
        contrast.OriginalPriceLabel = Label("OriginalPrice", compare, "");
        contrast.OriginalStyleLabel = Label("OriginalStyle", compare, "");
        contrast.OriginalFuncitonLabel = Label("OriginalFunction", compare, "");
        contrast.OriginalGoodCommentsNumLabel = Label("OriginalGoodComments", compare, "");
        contrast.ContrastPriceLabel = Label("ContrastPrice", compare, "");
        contrast.ContrastStyleLabel = Label("ContrastStyle", compare, "");
        contrast.ContrastFuncitonLabel = Label("ContrastFunction", compare, "");
        contrast.ContrastGoodCommentsNumLabel = Label("ContrastGoodComments", compare, "");
        contrast.TakingPictureManager = pictures;
        contrast.MainTryPage = tryPage;
        contrast.ComparePage = compare;
        contrast.SplitScreen = split;
        Button("Back", compare, contrast, "ContrastBackTryPage");
        Button("Photo", compare, contrast, "CaptureCamera");

        // A trigger box 600 wide and 120 high at y = -250, the recommend strip's height, on the
        // try page; CompareColliderManger gets both pages and the split-screen controller.
        GameObject trigger = Go("CompareTrigger", tryPage, 215, -250);
        BoxCollider area = Add<BoxCollider>(trigger);
        area.isTrigger = true;
        area.size = new Vector3(600, 120, 10);
        CompareColliderManger compareCollider = Add<CompareColliderManger>(trigger);
        compareCollider.MainTryPage = tryPage;
        compareCollider.ComparePage = compare;
        compareCollider.SplitScreen = split;

        GameObject takingPage = Go("TakingPicturePage", ui, active: false);
        TakingPicturePageManager taking = Add<TakingPicturePageManager>(takingPage);
        taking.TryPage = tryPage;
        taking.TheTakingPictureManager = pictures;
        Button("Close", takingPage, taking, "CloseTakingPicturePageFun");
        Button("Capture", takingPage, taking, "CaptureCameraFun");
        Button("Countdown", takingPage, taking, "DeltaTimeCaptureCameraFun");
        pictures.DeltaTimeLabel = Label("DeltaTimeLabel", takingPage, "");
        // The countdown label exists but starts hidden.
        pictures.DeltaTimeLabel.gameObject.SetActive(false);
        // TakingPicturePage is shared by the picture manager and the try-page buttons.
        pictures.TakingPicturePage = tryButtons.TakingPicturePage = takingPage;
        pictures.ComparePage = compare;
        pictures.TryPage = tryPage;

        GameObject photoPage = Go("ShowPhotoPage", ui, active: false);
        pictures.ShowPhotoPage = photoPage;
        pictures.ShowPhoto = Add<UITexture>(Go("Photo", photoPage));
        ShareManager shareMenu = Add<ShareManager>(photoPage);
        shareMenu.TakingPictureManager = pictures;
        shareMenu.ShareEvent = share;
        // Button adds UIButton to a UISprite object, so GetComponent<UISprite> returns that
        // button's sprite.
        shareMenu.shareBtn = Button("ShareBtn", photoPage, shareMenu, "ShowShareManagerPageFun").GetComponent<UISprite>();
        Button("Close", photoPage, shareMenu, "HideShareManagerPageFun");
        shareMenu.ShareManagerPage = Go("ShareMenu", photoPage, active: false);
        foreach (string platform in Platforms) Button(platform, shareMenu.ShareManagerPage, shareMenu, platform + "ShareFun");
        Button("Cancel", shareMenu.ShareManagerPage, shareMenu, "CloseShareMenuFun");

        GameObject feedbackPage = Go("FeedbackPage", ui, active: false);
        FeedbackInformation feedback = Add<FeedbackInformation>(feedbackPage);
        tryButtons.FeedbackInformation = feedbackPage;
        // The feedback script is also given to UnityForSQL, while tryButtons gets the page object
        // itself.
        sql.theFeedbackInformation = feedback;
        feedback.TryPage = tryPage;
        feedback.I_UseComment = Add<UIInput>(Go("Input", feedbackPage));
        feedback.L_UseComment = Label("Label", feedback.I_UseComment.gameObject, "");
        feedback.SureBtn = Button("SureBtn", feedbackPage, feedback, "SureBtnFun").GetComponent<UISprite>();
        feedback.CommentNumInfo = Label("CommentNum", feedbackPage, "");
        feedback.L_result = Label("Result", feedbackPage, "");
        // The result label fades to 0 over 2 seconds once enabled, then calls
        // FeedbackInformation.TweenAlphaFun.
        Tween<TweenAlpha>(feedback.L_result.gameObject, feedback, "TweenAlphaFun", 2f).to = 0f;
        Button("Back", feedbackPage, feedback, "BackTryPageFun");
    }

    // A pair with its parts, one material a part per colour, and colour previews "c1", "c2", ...
    static GlassesInfo Glasses((string name, GlassesStyle style, float price, string styleName, string function, float comments, int colours) pair, GameObject parent)
    {
        // Example: CatEye01 with 2 colours gets six part children and twelve materials, from
        // "CatEye01_c1_frame01" to "CatEye01_c2_pad01", plus previews "c1" and "c2".
        GameObject glasses = Go(pair.name, parent);
        GlassesInfo info = Add<GlassesInfo>(glasses);
        Add<SwitchGlassesMatrial>(glasses);
        for (int p = 0; p < Parts.Length; p++)
        {
            Material[] materials = new Material[pair.colours];
            for (int c = 0; c < pair.colours; c++) materials[c] = new Material { name = pair.name + "_c" + (c + 1) + "_" + Parts[p] };
            GameObject part = Go(Parts[p], glasses);
            // Each part starts out showing its first colour's material.
            Add<MeshRenderer>(part).material = materials[0];
            // The whole array for part p goes into the field PartMaterials[p] and the part object
            // into PartObjects[p], both private fields set through Serialize.
            Serialize(info, PartMaterials[p], materials);
            Serialize(info, PartObjects[p], part);
        }
        Texture2D[] previews = new Texture2D[pair.colours];
        // Previews are 1×1 RGB24 textures without mipmaps, told apart only by name.
        for (int c = 0; c < pair.colours; c++) previews[c] = new Texture2D(1, 1, TextureFormat.RGB24, false) { name = "c" + (c + 1) };
        Serialize(info, "_previewImg", previews);
        // The remaining table columns go into private fields: style, price, style name and
        // function, with the comments figure in _consistent; url is built from the pair name.
        Serialize(info, "_glassstyle", pair.style);
        Serialize(info, "url", "https://shop.example/glasses/" + pair.name);
        Serialize(info, "_price", pair.price);
        Serialize(info, "_style", pair.styleName);
        Serialize(info, "_function", pair.function);
        Serialize(info, "_consistent", pair.comments);
        return info;
    }

    // A tween that waits to be enabled and then calls its handler.
    static T Tween<T>(GameObject go, MonoBehaviour handler, string method, float duration) where T : UITweener, new()
    {
        // Added disabled so it does not run at load; duration and the finish handler are set, and
        // the caller decides when to enable it.
        T tween = Add<T>(go);
        tween.enabled = false;
        tween.duration = duration;
        tween.onFinished.Add(new EventDelegate(handler, method));
        return tween;
    }
}
