/*
 * Holds the catalogue data and part renderers for one pair of glasses, and decides whether its
 * frame style suits a face shape. The per-part material arrays set in the Inspector are regrouped
 * in Awake into one GlassesTextures entry per variant, with index i meaning the same variant in
 * every part. ChangeGlassesMatrial then pushes one entry's materials onto the part renderers.
 * Other components read the entries through GetGlassesTextures, so the entries exist only once
 * Awake has run.
 */
using UnityEngine;
using Vuforia;

public class GlassesInfo : MonoBehaviour
{
    //眼鏡本身資訊
    [SerializeField]
    private GlassesStyle _glassstyle=GlassesStyle.Wayfarer;
    [SerializeField]
    private string url= string.Empty;
    [SerializeField]
    private string _theInfo =string.Empty ;
    [SerializeField]
    private float _price=0;
    [SerializeField]
    private string _material=string.Empty ;
    [SerializeField]
    private int _monthly_sales=0;
    [SerializeField]
    private float _consistent=0f ;
    [SerializeField]
    private string _style=string.Empty;
    [SerializeField]
    private string _function=string.Empty;

    /// <summary>
    /// Element i of each array belongs to variant i. Awake takes the variant count from the frame
    /// array alone, so every array used for a present part, and _previewImg, needs at least that
    /// many elements.
    /// </summary>
    [SerializeField]
    private Material[] _frame01matrial;
    [SerializeField]
    private Material[] _frame02matrial;
    [SerializeField]
    private Material[] _leg01matrial;
    [SerializeField]
    private Material[] _leg02matrial;
    [SerializeField]
    private Material[] _lensmatrial;
    [SerializeField]
    private Material[] _padmatrial;
    [SerializeField]
    private Texture2D[] _previewImg;
    /// <summary>
    /// Awake builds this with one entry per variant; it stays null until then.
    /// </summary>
    private GlassesTextures[] _glassesTexturs;

    /// <summary>
    /// A variant's material goes onto each of these objects' Renderer. A part left null is skipped
    /// both when entries are built and when they are applied.
    /// </summary>
    [SerializeField]
    private GameObject glassesFrame01;
    [SerializeField]
    private GameObject glassesFrame02;
    [SerializeField]
    private GameObject glassesLeg01;
    [SerializeField]
    private GameObject glassesLeg02;
    [SerializeField]
    private GameObject glassesLens;
    [SerializeField]
    private GameObject glassespad;


    public GlassesStyle GetStyle
    {
        get{ return _glassstyle;}
    }

    public string Url
    {
        get{ return url;}
    }
    public string TheInfo
    {
        get{ return _theInfo;}
    }
    public float Price
    {
        get{return _price;}
    }
    public string GMaterials
    {
        get{return _material;}
    }
    public int Monthly_Sales
    {
        get{return _monthly_sales;}
    }
    public float Consistent
    {
        get{return _consistent;}
    }
    public string StyleName
    {
        get{return _style;}
    }
    public string GetFunction
    {
        get{return _function;}
    }
    /// <summary>
    /// These setters replace only the arrays. Entries already built in Awake keep the Material
    /// references they copied, so a new array is not reflected in GetGlassesTextures.
    /// </summary>
    public Material[] Frame01matrial
    {
        get{return _frame01matrial;}
        set{ _frame01matrial=value;}
    }
    public Material[] Frame02matrial
    {
        get{return _frame02matrial;}
        set{ _frame02matrial=value;}
    }
    public Material[] Leg01matrial
    {
        get{return _leg01matrial;}
        set{ _leg01matrial=value;}
    }
    public Material[] Leg02matrial
    {
        get{return _leg02matrial;}
        set{ _leg02matrial=value;}
    }
    public Material[] Lensmatrial
    {
        get{return _lensmatrial;}
        set{ _lensmatrial=value;}
    }
    public Material[] Padmatrial
    {
        get{return _padmatrial;}
        set{_padmatrial=value;}
    }

    /// <summary>
    /// This returns the array itself, so a caller that edits its elements changes this component's
    /// variants.
    /// </summary>
    public GlassesTextures[] GetGlassesTextures
    {
        get{ return _glassesTexturs; }
    }

    /// <summary>
    /// 判斷眼鏡是否符合臉型
    /// </summary>
    /// <param name="_face">Face.</param>
    /// <param name="sex">0= man / 1= Woman How woman choose Glasses</param>
    public bool FitforFace(FaceShape _face,int sex=0)
    {
        // _fit starts false, so a face shape not handled by a switch yields false. Both branches
        // share the Oval (always true), Round and Square tables and differ only in that the two
        // triangle shapes swap tables. Example: a Horn frame on Base_Up_Triangle gives true with
        // sex 1 but false with sex 0.
        bool _fit=false;
        // Only the exact value 1 selects this table; 0 and every other value fall through to the
        // else branch.
        if(sex==1)
        {
            switch(_face)
            {
            case FaceShape.Oval:
                _fit=true;
                break;
            case FaceShape.Round:
                if(GetStyle==GlassesStyle.Cat_Eye||GetStyle==GlassesStyle.Square||GetStyle==GlassesStyle.Wayfarer)
                    _fit=true;                                                          
                else
                    _fit= false;                                
                break;
            // A Square face accepts only Oval, Round and Wayfarer frames, so a Square frame is
            // rejected here.
            case FaceShape.Square:
                if(GetStyle==GlassesStyle.Oval||GetStyle==GlassesStyle.Round||GetStyle==GlassesStyle.Wayfarer)
                    _fit=true;                                                                
                else
                    _fit=false;                               
                break;
            case FaceShape.Base_Down_Triangle:
                if(GetStyle==GlassesStyle.Cat_Eye||GetStyle==GlassesStyle.Oval||GetStyle==GlassesStyle.Wayfarer)
                    _fit=true;  
                else
                    _fit=false;                                                                                          
                break;
            case FaceShape.Base_Up_Triangle:
                if(GetStyle==GlassesStyle.Wayfarer||GetStyle==GlassesStyle.Horn)
                    _fit=true;  
                else
                    _fit=false;
                break;
            // Any other FaceShape value leaves _fit false.
            default:
                break;
            }
        }
        else
        {

            switch(_face)
            {
            case FaceShape.Oval:
                _fit=true;
                break;
            case FaceShape.Round:
                if(GetStyle==GlassesStyle.Cat_Eye||GetStyle==GlassesStyle.Square||GetStyle==GlassesStyle.Wayfarer)
                    _fit=true;                                                                                                
                else
                    _fit=false;                                 
                break;
            case FaceShape.Square:
                if(GetStyle==GlassesStyle.Oval||GetStyle==GlassesStyle.Round||GetStyle==GlassesStyle.Wayfarer)
                    _fit=true;                                                                                                 
                else
                    _fit=false;                             
                break;
            case FaceShape.Base_Up_Triangle:
                if(GetStyle==GlassesStyle.Cat_Eye||GetStyle==GlassesStyle.Oval||GetStyle==GlassesStyle.Wayfarer)
                    _fit=true;                                                                                             
                else
                    _fit=false;                                
                break;
            case FaceShape.Base_Down_Triangle:
                if(GetStyle==GlassesStyle.Wayfarer||GetStyle==GlassesStyle.Horn)
                    _fit=true;  
                else
                    _fit=false;                                  
                break;
            default:
                break;
            }
        }

        return _fit;
    }

    void Awake()
    {
        // The variant count comes from _frame01matrial. If it holds 3 materials, three entries are
        // built and each other used part array, plus _previewImg, is read at indices 0 to 2.
        _glassesTexturs=new GlassesTextures[_frame01matrial.Length];
        for(int i=0;i<_glassesTexturs.Length;i++)
        {
            _glassesTexturs[i]=new GlassesTextures();

            // If a part's GameObject is unassigned, that field of the entry stays unset and the
            // part's array is never read, so that array may be shorter or empty.
            if (glassesFrame01 != null) {
                _glassesTexturs [i].Frame01Matrial = _frame01matrial [i];
            }
            if (glassesFrame02 != null) {
                _glassesTexturs [i].Frame02Matrial = _frame02matrial [i];
            }
            if (glassesLeg01 != null) {
                _glassesTexturs [i].Leg01Matrial = _leg01matrial [i];
            }
            if (glassesLeg02 != null) {
                _glassesTexturs [i].Leg02Matrial = _leg02matrial [i];
            }
            if (glassesLens != null) {
                _glassesTexturs [i].LensMatrial = _lensmatrial [i];
            }
            if (glassespad != null) {
                _glassesTexturs [i].PadMatrial = _padmatrial [i];
            }

            // The preview is copied for every entry whatever parts exist, so _previewImg must
            // cover all variant indices.
            _glassesTexturs[i].PreviewImg=_previewImg[i];
        }
    }


    /// <summary>
    /// Shows one entry on the model by assigning Renderer.material on each present part, so each
    /// part object needs a Renderer. Null parts are left with whatever material they already had.
    /// </summary>
    public void ChangeGlassesMatrial(GlassesTextures _matrial)
    {
        if (glassesFrame01 != null) {
            glassesFrame01.GetComponent<Renderer> ().material = _matrial.Frame01Matrial;
        }
        if (glassesFrame02 != null) {
            glassesFrame02.GetComponent<Renderer> ().material = _matrial.Frame02Matrial;
        }
        if (glassesLeg01 != null) {
            glassesLeg01.GetComponent<Renderer> ().material = _matrial.Leg01Matrial;
        }
        if (glassesLeg02 != null) {
            glassesLeg02.GetComponent<Renderer> ().material = _matrial.Leg02Matrial;
        }
        if (glassesLens != null) {
            glassesLens.GetComponent<Renderer> ().material = _matrial.LensMatrial;
        }
        if (glassespad != null) {
            glassespad.GetComponent<Renderer> ().material = _matrial.PadMatrial;
        }
    }
}
