/*
 * Draws tracker overlays with immediate-mode GL in orthographic screen space, only while the
 * tracker status is 1 and only for cameras other than the main one. Height and Width hold the
 * tracker image size scaled to the screen width. The helpers use them to map normalised feature
 * coordinates onto the screen, shifted by Offset from the top-left. OnRenderObject itself draws
 * one diagonal across the viewport, while the helpers draw point crosses or a polyline, or print
 * coordinates to the log.
 */
using UnityEngine;

public class DrewFeatureLines_Points : MonoBehaviour 
{
    [HideInInspector]
    public float Height;
    [HideInInspector]
    public float Width;
    
    public Tracker PanxTracker;

    public Material BGRMaterials;
    public Material LineMaterials;

    [SerializeField]
    Color _FeaturePointsColor = Color.red;
    [SerializeField]
    Color _FeatureLinesColor = Color.blue;
    [SerializeField]
    Vector2 Offset = Vector2.zero;

    public Color FeaturePointsColor
    {
        get
        {
            return _FeaturePointsColor;
        }

        set
        {
            _FeaturePointsColor = value;
        }
    }

    public Color FeatureLinesColor
    {
        get
        {
            return _FeatureLinesColor;
        }

        set
        {
            _FeatureLinesColor = value;
        }
    }

    void OnRenderObject()
    {
        if (PanxTracker.TrackerStatus != 1)
        {
            return;
        }

        if (Camera.current == Camera.main)
        {
            return;
        }

        // The scale fits the tracker image to the screen width. For example, a 640-pixel image on
        // a 1280-pixel screen gives a scale of 2, so a height of 480 becomes 960.
        float scale = (float)Screen.width / PanxTracker.ImageWidth;

        Width = PanxTracker.ImageWidth * scale;
        Height = PanxTracker.ImageHeight * scale;

        if (PanxTracker.TrackerStatus != 1)
        {
            return;
        }

        // In GL.LoadOrtho space (0,0) is the bottom-left and (1,1) the top-right, so these two
        // points span the whole viewport.
        float[] FeaturePoints2D_BG = new float[4];
        FeaturePoints2D_BG[0] = 0.0f;
        FeaturePoints2D_BG[1] = 0.0f;
        FeaturePoints2D_BG[2] = 1.0f;
        FeaturePoints2D_BG[3] = 1.0f;        

        GL.PushMatrix();
        LineMaterials.SetPass(0);
        GL.LoadOrtho();
        GL.Begin(GL.LINES);
        GL.Color(FeatureLinesColor);

        Vector3 line_begin = new Vector3(FeaturePoints2D_BG[0], FeaturePoints2D_BG[1], 0.0f);
        Vector3 line_end = new Vector3(FeaturePoints2D_BG[2], FeaturePoints2D_BG[3], 0.0f);

        GL.Vertex(line_begin);
        GL.Vertex(line_end);


        GL.End();
        GL.PopMatrix();
    }
    
    void DrawFeaturePoints(float[] points)
    {
        GL.PushMatrix();
        LineMaterials.SetPass(0);

        GL.LoadOrtho();

        GL.Begin(GL.LINES);
        GL.Color(_FeaturePointsColor);
        
        // This is the size of one pixel in ortho units; a 1000-pixel-wide screen gives 0.001
        // horizontally.
        Vector3 SinglePixel = new Vector3(1.0f / Screen.width, 1.0f / Screen.height);
        // StartCoord is the bottom-left corner of the image area. Offset is given in pixels from
        // the top-left, so y is flipped and the image height is subtracted.
        Vector3 StartCoord = new Vector3(Offset.x * SinglePixel.x, 1.0f - Offset.y * SinglePixel.y - Height * SinglePixel.y);
        Vector3 RenderImage_Ratio = new Vector3(Width * SinglePixel.x, Height * SinglePixel.y);
        
        // points is a flat x,y list. Each pair gets an X made of two diagonals reaching 2 pixels
        // each way from the point, and an odd trailing value is ignored.
        for (int i = 0; i < points.Length / 2; ++i)
        {
            Vector3 currPoint = new Vector3(StartCoord.x + points[i * 2] * RenderImage_Ratio.x, StartCoord.y + points[i * 2 + 1] * RenderImage_Ratio.y);
            
            GL.Vertex(currPoint + new Vector3(-SinglePixel.x, -SinglePixel.y) * 2.0f);
            GL.Vertex(currPoint + new Vector3(SinglePixel.x, SinglePixel.y) * 2.0f);

            GL.Vertex(currPoint + new Vector3(-SinglePixel.x, SinglePixel.y) * 2.0f);
            GL.Vertex(currPoint + new Vector3(SinglePixel.x, -SinglePixel.y) * 2.0f);
        }
        
        GL.End();
        GL.PopMatrix();
    }

    void DrawFeatureLines(float[] points)
    {
        GL.PushMatrix();
        LineMaterials.SetPass(0);
        
        GL.LoadOrtho();

        GL.Begin(GL.LINES);
        GL.Color(_FeatureLinesColor);


        Vector3 SinglePixel = new Vector3(1.0f / Screen.width, 1.0f / Screen.height);
        Vector3 StartCoord = new Vector3(Offset.x * SinglePixel.x, 1.0f - Offset.y * SinglePixel.y - Height * SinglePixel.y);
        Vector3 RenderImage_Ratio = new Vector3(Width * SinglePixel.x, Height * SinglePixel.y);

        // Each adjacent pair of points is joined, so n points give n - 1 segments and the shape
        // stays open.
        for (int i = 0; i < points.Length / 2 - 1; i++)
        {
            Vector3 currPoint = new Vector3(StartCoord.x + points[i * 2] * RenderImage_Ratio.x, StartCoord.y + points[i * 2 + 1] * RenderImage_Ratio.y);
            Vector3 nextPoint = new Vector3(StartCoord.x + points[(i + 1) * 2] * RenderImage_Ratio.x, StartCoord.y + points[(i + 1) * 2 + 1] * RenderImage_Ratio.y);

            GL.Vertex(currPoint);
            GL.Vertex(nextPoint);
        }

        GL.End();
        GL.PopMatrix();
    }

    void OutFeaturePoints2D(float[] points, string pointgroupname)
    {
        print(pointgroupname);
        // Expects an even-length array and prints one (x,y) pair per step.
        for (int i = 0; i < points.Length; i += 2)
        {
            print("(" + points[i].ToString() + "," + points[i + 1].ToString() + ")");
        }
    }
}
