/*
 * Holds the preview image and six materials for one glasses model: two frame parts, two legs, the
 * lens and the pad. They sit behind plain get/set properties, and the class loads or applies
 * nothing itself.
 */
using UnityEngine;

public class GlassesTextures : MonoBehaviour
{
    private Texture2D _previewImg;
    private Material _Frame01Material;
    private Material _Frame02Material;
    private Material _Leg01Matrial;
    private Material _Leg02Matrial;
    private Material _LensMaterial;
    private Material _PadMaterial;

    /// <summary>
    /// Each property reads and writes its private field directly, with no checks, so a null
    /// assignment is stored as it is.
    /// </summary>
    public Material Frame01Matrial
    {
        get
        {
            return _Frame01Material;
        }

        set
        {
            _Frame01Material = value;
        }
    }
    public Material Frame02Matrial
    {
        get
        {
            return _Frame02Material;
        }

        set
        {
            _Frame02Material = value;
        }
    }
    public Material Leg01Matrial
    {
        get
        {
            return _Leg01Matrial;
        }

        set
        {
            _Leg01Matrial = value;
        }
    }
    public Material Leg02Matrial
    {
        get
        {
            return _Leg02Matrial;
        }

        set
        {
            _Leg02Matrial = value;
        }
    }
    public Material LensMatrial
    {
        get
        {
            return _LensMaterial;
        }

        set
        {
            _LensMaterial = value;
        }
    }
    public Material PadMatrial
    {
        get
        {
            return _PadMaterial;
        }

        set
        {
            _PadMaterial = value;
        }
    }
    public Texture2D PreviewImg
    {
        get
        {
            return _previewImg;
        }

        set
        {
            _previewImg = value;
        }
    }
}
