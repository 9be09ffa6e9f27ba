// The face-tracked try-on.
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;

public class TryJobsTests
{
    const string Items = "UIRoot/TryPage/Recommend_Panel/Grid/RecommendGlassesItem(Clone)";
    /// <summary>
    /// Path of the cloned colour items, indexed the same way, so Colours + "[1]" is the second
    /// colour of the worn pair.
    /// </summary>
    const string Colours = "UIRoot/TryPage/Materials/Materials_Panel/Grid/GlassesMaterialItem(Clone)";

    [Fact]
    public void TrackingMovesTheGlassesFitsTheVideoQuadAndDrawsTheFeatureLines()
    {
        App app = new App().Start("Try");
        app.Run("frames 1");
        // One frame is enough for the low-performance config file to be written into the
        // persistent folder.
        Assert.True(File.Exists(Path.Combine(app.Persistent, "HT - LowPerformance.cfg")));
        Tracker tracker = App.Get<Tracker>("Tracker");
        // Right after start the status reads 3; after 90 more frames it must read 1, and the pose,
        // camera fov and quad scale below are checked against those exact values.
        Assert.Equal(3, tracker.TrackerStatus);
        app.Run("frames 90");
        Assert.Equal(1, tracker.TrackerStatus);
        Assert.Contains("pos (0.01, -0.02, 0.5) | rot (5.0, -10.0, 2.0)", app.Line("Glasses01"));
        Assert.Contains("fov 57.2", app.Line("Main Camera 01"));
        Assert.Contains("scale (-145.455, 145.455, 1.0)", app.Line("VideoQuad"));
        Assert.Contains("GL lines 1", app.Screen());
    }

    [Fact]
    public void WithoutTheTrackerFilesTheGlassesStayHidden()
    {
        App app = new App();
        // Points dataPath at an empty zip archive made in the persistent folder, so the tracker
        // finds none of its files; Dispose closes the archive so the file is written before Start.
        Application.dataPath = Path.Combine(app.Persistent, "empty.apk");
        ZipFile.Open(Application.dataPath, ZipArchiveMode.Create).Dispose();
        app.Start("Try").Run("frames 200");
        // Even 200 frames leave the status at 0, no glasses shown and no feature lines drawn.
        Assert.Equal(0, App.Get<Tracker>("Tracker").TrackerStatus);
        Assert.False(app.Shown("Glasses01"));
        Assert.Contains("GL lines 0", app.Screen());
    }

    [Fact]
    public void PauseStopsTrackerAndCameraResumeRestartsEscapeQuits()
    {
        App app = new App().Start("Try");
        // Pause comes after 100 frames, once tracking is running, so the test checks that the
        // camera stops and the glasses hide.
        app.Run("frames 100", "pause");
        Tracker tracker = App.Get<Tracker>("Tracker");
        Assert.False(tracker.camTex.isPlaying);
        Assert.False(app.Shown("Glasses01"));
        app.Run("resume");
        Assert.True(tracker.camTex.isPlaying);
        // Resume puts the status back to 3, as on a fresh start, and the same pose only returns
        // after another 90 frames.
        Assert.Equal(3, tracker.TrackerStatus);
        app.Run("frames 90");
        Assert.Contains("pos (0.01, -0.02, 0.5) | rot (5.0, -10.0, 2.0)", app.Line("Glasses01"));
        Assert.Contains("Application.Quit", app.Run("key Escape"));
        Assert.True(Player.quit);
        // Quitting through Escape also sets the status back to 0.
        Assert.Equal(0, tracker.TrackerStatus);
    }

    [Fact]
    public void EnterFlowShowsTheFaceShapeThenTheTryPage()
    {
        App app = new App().Start("Try");
        // Frame timings are cumulative: the look-at page shows by frame 30, the aim page by 70,
        // the face-shape result by 95, and the try page by 155.
        app.Run("frames 30");
        Assert.True(app.Shown("UIRoot/EnterPage/LookAtCamPage"));
        app.Run("frames 40");
        Assert.True(app.Shown("UIRoot/EnterPage/AimAtCamPage"));
        app.Run("frames 25");
        // The expected text holds a literal backslash followed by n, escaped in C# as "\\n", so it
        // matches those two characters in the label and not a line break.
        Assert.Contains("系统鉴定你的脸型\\n圆脸", app.Line("UIRoot/EnterPage/FaceShapePage/Label"));
        Assert.Contains("Face08", app.Line("UIRoot/EnterPage/FaceShapePage/Face"));
        Assert.Equal(FaceShape.Round, UseManagerClass._instance.FitforFace);
        app.Run("frames 60");
        Assert.False(app.Shown("UIRoot/EnterPage"));
        Assert.True(app.Shown("UIRoot/TryPage"));
        Assert.True(app.Shown("Glasses01/Wayfarer01"));
    }

    static string[] Listed()
    {
        // Reads each ThisGlassesItemUrl under the grid in child order and keeps the last URL
        // segment, so ".../glasses/Wayfarer01" becomes "Wayfarer01".
        return App.Get<Transform>("UIRoot/TryPage/Recommend_Panel/Grid").GetComponentsInChildren<ThisGlassesItemUrl>().Select(i => i.ThisItemURL.Split('/').Last()).ToArray();
    }

    [Fact]
    public void RecommendationsFollowTheFaceShapeChosenFromTheMenu()
    {
        App app = new App().TryPage();
        Assert.Equal(new[] { "Wayfarer01", "CatEye01", "Square01" }, Listed());
        app.Run("click UIRoot/TryPage/UseFace");
        Assert.True(app.Shown("UIRoot/TryPage/FaceMenu"));
        // One frame runs after the click before the list is read back and compared.
        app.Run("click UIRoot/TryPage/FaceMenu/Base_Down_Triangle", "frames 1");
        Assert.False(app.Shown("UIRoot/TryPage/FaceMenu"));
        Assert.Equal(new[] { "Wayfarer01", "Horn01" }, Listed());
        Assert.Contains("Face01", app.Line("UIRoot/TryPage/UseFace"));
        // With two items listed, the first clone must sit at x 115.1, y -250.
        Assert.Contains(Items + "  UIButton | pos (115.1, -250.0, 0.0)", app.Screen());
        app.Run("click UIRoot/TryPage/UseFace", "click UIRoot/TryPage/FaceMenu/Close");
        Assert.False(app.Shown("UIRoot/TryPage/FaceMenu"));
    }

    [Fact]
    public void TryingARecommendedPairShowsItsColoursAndATapRecoloursIt()
    {
        App app = new App().TryPage();
        // The colour grid starts with three textures for the pair worn by default.
        Assert.Equal(3, GameObject.Find("UIRoot/TryPage/Materials/Materials_Panel/Grid").GetComponentsInChildren<UITexture>().Length);
        // Index 1 is the second recommendation; the pair worn before it is hidden and replaced.
        app.Run("click " + Items + "[1]", "frames 1");
        Assert.False(app.Shown("Glasses01/Wayfarer01"));
        Assert.True(app.Shown("Glasses01/CatEye01"));
        Assert.Equal(new[] { "c1", "c2" }, GameObject.Find("UIRoot/TryPage/Materials/Materials_Panel/Grid").GetComponentsInChildren<UITexture>().Select(t => t.mainTexture.name));
        // Tapping colour index 1 renames every part's material to the pattern pair_colour_part,
        // here with c2.
        app.Run("click " + Colours + "[1]");
        Assert.Contains("MeshRenderer [CatEye01_c2_frame01]", app.Line("Glasses01/CatEye01/frame01"));
        Assert.Contains("MeshRenderer [CatEye01_c2_pad01]", app.Line("Glasses01/CatEye01/pad01"));
    }

    [Fact]
    public void SizeLabelAndLostTrackingRechecksTheFaceShape()
    {
        App app = new App().TryPage();
        // Each character of the size label is separated by a literal backslash-n, and the label
        // carries the three sizes 42, 16 and 129.
        Assert.Contains("推\\n荐\\n尺\\n寸\\n：\\n42\\n口\\n16\\n—\\n129", app.Line("UIRoot/TryPage/SizeLabel"));
        // Picking Oval from the menu overrides the detected shape until tracking is lost.
        app.Run("click UIRoot/TryPage/UseFace", "click UIRoot/TryPage/FaceMenu/Oval");
        Assert.Equal(FaceShape.Oval, UseManagerClass._instance.FitforFace);
        // A pause and resume followed by 100 frames runs detection again, so the detected Round
        // replaces the chosen Oval and the face icon returns to Face08.
        app.Run("pause", "resume", "frames 100");
        Assert.Equal(FaceShape.Round, UseManagerClass._instance.FitforFace);
        Assert.Contains("Face08", app.Line("UIRoot/TryPage/UseFace"));
    }

    [Fact]
    public void DraggingAPairOutOfTheListComparesBothPairsAndBackReturns()
    {
        App app = new App().TryPage();
        // Dragging item 0, the pair already worn, leaves the try page open; dragging item 2 opens
        // the comparison.
        app.Run("move " + Items + "[0] 100 100", "frames 1");
        Assert.True(app.Shown("UIRoot/TryPage"));
        app.Run("move " + Items + "[2] 100 100");
        Assert.False(app.Shown("UIRoot/TryPage"));
        string screen = app.Screen();
        // Each side of the comparison has its own labels, and the two cameras split the view into
        // halves stacked vertically. The trailing newline on "Glasses02/Square01" matches only
        // that exact object line, not a longer child path.
        foreach (string shown in new[] { "OriginalPrice  UILabel \"￥168\"", "OriginalStyle  UILabel \"经典方框\"", "OriginalFunction  UILabel \"防蓝光\"",
                     "OriginalGoodComments  UILabel \"98.6\"", "ContrastPrice  UILabel \"￥188\"", "ContrastStyle  UILabel \"方形全框\"",
                     "ContrastFunction  UILabel \"防辐射\"", "ContrastGoodComments  UILabel \"94.1\"", "Main Camera 02  Camera rect (0, 0, 1.2, 0.5)",
                     "Main Camera 01  Camera rect (0, 0.5, 1.2, 0.5)", "Glasses02/Square01\n" })
            Assert.Contains(shown, screen);
        app.Run("click UIRoot/ComparePage/Back");
        Assert.True(app.Shown("UIRoot/TryPage"));
        // Back hides the second camera and gives the first the full view again.
        Assert.False(app.Shown("Main Camera 02"));
        Assert.Contains("Main Camera 01  Camera rect (0, 0, 1, 1)", app.Screen());
    }

    [Fact]
    public void TheDragAndDropPromptPlaysAndHides()
    {
        App app = new App().Start("Try");
        // The prompt shows by frame 155 and hides by frame 220, and afterwards the materials panel
        // must sit at depth 3 below the recommendations at depth 5.
        app.Run("frames 155");
        Assert.True(app.Shown("UIRoot/TryPage/DragAndDropPrompt"));
        app.Run("frames 65");
        Assert.False(app.Shown("UIRoot/TryPage/DragAndDropPrompt"));
        Assert.Equal((3, 5), (App.Get<UIPanel>("UIRoot/TryPage/Materials/Materials_Panel").depth, App.Get<UIPanel>("UIRoot/TryPage/Recommend_Panel").depth));
    }

    static string[] Photos(App app)
    {
        // An empty array when the folder is missing lets Empty and Single checks run before any
        // photo has been saved.
        string folder = Path.Combine(app.Persistent, "xiaojingxiuxiu");
        return Directory.Exists(folder) ? Directory.GetFiles(folder, "*.png") : new string[0];
    }

    [Fact]
    public void APhotoNowIsSavedShownAndClosingReturnsToTheTakingPage()
    {
        App app = new App().TryPage();
        app.Run("click UIRoot/TryPage/TakingPictureBtn", "click UIRoot/TakingPicturePage/Capture");
        // Single also asserts that exactly one photo was saved; its first four bytes must match
        // the expected header.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(Photos(app).Single()).Take(4));
        Assert.True(app.Shown("UIRoot/ShowPhotoPage/Photo"));
        Assert.False(app.Shown("UIRoot/TakingPicturePage"));
        app.Run("click UIRoot/ShowPhotoPage/Close");
        Assert.True(app.Shown("UIRoot/TakingPicturePage"));
        app.Run("click UIRoot/TakingPicturePage/Close");
        Assert.True(app.Shown("UIRoot/TryPage"));
    }

    [Fact]
    public void TheCountdownPhotoIsTakenAfterTheCountdown()
    {
        App app = new App().TryPage();
        // After 20 frames the countdown label reads 3 and no file exists yet; by 160 frames one
        // photo is saved and shown.
        app.Run("click UIRoot/TryPage/TakingPictureBtn", "click UIRoot/TakingPicturePage/Countdown", "frames 20");
        Assert.Contains("UILabel \"3\"", app.Line("UIRoot/TakingPicturePage/DeltaTimeLabel"));
        Assert.Empty(Photos(app));
        app.Run("frames 140");
        Assert.Single(Photos(app));
        Assert.True(app.Shown("UIRoot/ShowPhotoPage"));
    }

    [Fact]
    public void APhotoFromTheComparePageClosesBackToIt()
    {
        App app = new App().TryPage();
        // Dragging item 1 opens the comparison; the photo taken there must close back to it,
        // keeping its contrast price.
        app.Run("move " + Items + "[1] 100 100", "click UIRoot/ComparePage/Photo");
        Assert.True(app.Shown("UIRoot/ShowPhotoPage"));
        app.Run("click UIRoot/ShowPhotoPage/Close");
        Assert.True(app.Shown("UIRoot/ComparePage"));
        Assert.Contains("ContrastPrice  UILabel \"￥238\"", app.Screen());
    }

    [Fact]
    public void ThePhotoIsSharedToEachPlatformFromTheShareMenu()
    {
        App app = new App().TryPage();
        app.Run("click UIRoot/TryPage/TakingPictureBtn", "click UIRoot/TakingPicturePage/Capture", "click UIRoot/ShowPhotoPage/ShareBtn");
        Assert.True(app.Shown("UIRoot/ShowPhotoPage/ShareMenu"));
        Assert.Contains("hover_share", app.Line("UIRoot/ShowPhotoPage/ShareBtn"));
        // Every platform must print the one saved photo's path and the worn pair's URL, report
        // success, and close the menu; Single also shows that sharing adds no extra file.
        foreach (string platform in new[] { "SinaWeibo", "TencentWeibo", "QQ", "WeChat", "RenRen" })
        {
            string printed = app.Run("click UIRoot/ShowPhotoPage/ShareBtn", "click UIRoot/ShowPhotoPage/ShareMenu/" + platform);
            Assert.Contains(" image " + Photos(app).Single() + " url https://shop.example/glasses/Wayfarer01", printed);
            Assert.Contains("分享成功", printed);
            Assert.False(app.Shown("UIRoot/ShowPhotoPage/ShareMenu"));
        }
        app.Run("click UIRoot/ShowPhotoPage/ShareBtn", "click UIRoot/ShowPhotoPage/ShareMenu/Cancel");
        Assert.False(app.Shown("UIRoot/ShowPhotoPage/ShareMenu"));
    }

    [Fact]
    public void SharingWithoutAPhotoFails()
    {
        App app = new App().TryPage();
        app.Run("click UIRoot/TryPage/TakingPictureBtn");
        // Calls the QQ share handler directly, with no photo taken, and expects the failure
        // message in the output.
        GameObject.Find("CSharpManager").GetComponent<ShareEventManager>().QQShareFun();
        Assert.Contains("分享失败", app.Output.ToString());
    }

    [Fact]
    public void TheShopOpensThePairsPage()
    {
        Assert.Contains("OpenURL https://shop.example/glasses/Wayfarer01", new App().TryPage().Run("click UIRoot/TryPage/ShoppingCarBtn"));
    }

    [Fact]
    public void BackToTheCatStopsTheTracker()
    {
        App app = new App("FirstTime=1").TryPage();
        Tracker tracker = App.Get<Tracker>("Tracker");
        // Leaving for the cat stops the camera, loads the Loading scene with SceneID 3, and the
        // test then waits for Main.
        app.Run("click UIRoot/TryPage/CatAIBtn");
        Assert.False(tracker.camTex.isPlaying);
        Assert.Equal("Loading", Player.SceneName);
        Assert.Equal(3, PlayerPrefs.GetInt("SceneID"));
        app.WaitFor("Main");
    }

    [Fact]
    public void AColourSetIsAppliedToAPairsParts()
    {
        App app = new App().TryPage();
        GlassesInfo pair = GameObject.Find("Glasses01/Wayfarer01").GetComponent<GlassesInfo>();
        // Texture set index 2 is the third set, so every part's material name must carry c3.
        pair.ChangeGlassesMatrial(pair.GetGlassesTextures[2]);
        // All six listed parts of the pair take the new colour.
        foreach (string part in new[] { "frame01", "frame02", "leg01", "leg02", "len01", "pad01" })
            Assert.Contains("[Wayfarer01_c3_" + part + "]", app.Line("Glasses01/Wayfarer01/" + part));
    }
}
