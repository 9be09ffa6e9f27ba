// The rules the try-on rests on: face shape from 12 points, the glasses size, and which styles
// suit which face.
using UnityEngine;
using Xunit;

public class ScriptRulesTests
{
    // Points 0 and 6 give the height, 2 and 10 the width; 4, 5, 6, 11, 1 shape the chin and forehead.
    [Theory]
    [InlineData(3f, 1.9f, 0f, 0f, 0f, 0f, FaceShape.Square)]             // long face
    [InlineData(1f, 1f, 1f, 0.1f, 0f, 0f, FaceShape.Square)]             // wide face, flat chin
    [InlineData(1f, 1f, 0.1f, 1f, 0f, 0f, FaceShape.Round)]              // wide face
    [InlineData(1f, 0.8f, 1f, 0.1f, 0f, 0f, FaceShape.Base_Up_Triangle)] // flat chin
    [InlineData(1f, 0.8f, 0.1f, 1f, 0.5f, 0f, FaceShape.Oval)]
    [InlineData(1f, 0.8f, 0.1f, 1f, 0.1f, 1f, FaceShape.Base_Up_Triangle)] // wide forehead
    [InlineData(1f, 0.8f, 0.1f, 1f, 0.1f, 0f, FaceShape.Base_Down_Triangle)]
    public void FaceShapeFromTwelvePoints(float height, float width, float chinX, float chinY, float jawX, float foreheadX, FaceShape shape)
    {
        // Holds twelve points of x, y, z, with x at p*3 and y at p*3+1. Every coordinate not set
        // below stays 0, so point 0's y alone gives the height and point 2's x alone the width.
        float[] points = new float[36];
        // In the first row, height 3 against width 1.9 is a long face, which is expected to give
        // Square, the same as the wide, flat-chinned second row.
        points[0 * 3 + 1] = height;
        points[2 * 3] = width;
        points[4 * 3] = chinX;
        points[4 * 3 + 1] = chinY;
        points[5 * 3] = jawX;
        points[11 * 3] = foreheadX;
        Tracker tracker = new GameObject("Tracker").AddComponent<Tracker>();
        Assert.Equal(shape, tracker.GetFaceShape(points));
    }

    [Fact]
    public void GlassesSizeFromFeaturePoints()
    {
        // Five points of x, y, z with every z 0. The three expected integers come from these
        // values alone.
        float[] features = { 0.01f, 0.03f, 0, -0.01f, 0.03f, 0, 0.035f, 0.03f, 0, 0.06f, 0.03f, 0, 0.075f, 0.02f, 0 };
        Assert.Equal(new[] { 42, 16, 125 }, Get_Glasses_Parems.Glasses_params(features));
    }

    [Theory]
    [InlineData(GlassesStyle.Round, FaceShape.Oval, 0, true)]
    [InlineData(GlassesStyle.Cat_Eye, FaceShape.Round, 0, true)]
    [InlineData(GlassesStyle.Round, FaceShape.Round, 0, false)]
    [InlineData(GlassesStyle.Round, FaceShape.Square, 0, true)]
    [InlineData(GlassesStyle.Cat_Eye, FaceShape.Base_Up_Triangle, 0, true)]
    [InlineData(GlassesStyle.Horn, FaceShape.Base_Down_Triangle, 0, true)]
    [InlineData(GlassesStyle.Cat_Eye, FaceShape.Base_Up_Triangle, 1, false)]
    [InlineData(GlassesStyle.Horn, FaceShape.Base_Up_Triangle, 1, true)]
    public void StylesThatSuitAFace(GlassesStyle style, FaceShape face, int sex, bool fits)
    {
        GameObject pair = new GameObject("Pair");
        // The component is added to an inactive object, and Scenes.Serialize gives it the style as
        // _glassstyle. Only FitforFace is then called.
        pair.SetActive(false);
        GlassesInfo info = pair.AddComponent<GlassesInfo>();
        Scenes.Serialize(info, "_glassstyle", style);
        // sex can change the answer: Cat_Eye suits Base_Up_Triangle with 0 but not with 1, where
        // Horn suits it instead.
        Assert.Equal(fits, info.FitforFace(face, sex));
    }
}
