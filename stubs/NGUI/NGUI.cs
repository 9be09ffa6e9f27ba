// Stand-in for the NGUI plug-in: the widgets, tweens and helpers that the scripts and the
// example call. Nothing is drawn; the player console shows the widgets' text, sprites and values.
using System.Collections.Generic;
using UnityEngine;

// A click target as the editor serializes it: a script and the name of its public method.
public class EventDelegate
{
    MonoBehaviour target;
    string methodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.target.GetType().GetMethod(d.methodName).Invoke(d.target, null);
    }
}

public class UILabel : MonoBehaviour { public string text = ""; }

public class UISprite : MonoBehaviour { public string spriteName = ""; }

public class UITexture : MonoBehaviour { public Texture mainTexture; }

public class UIInput : MonoBehaviour
{
    public string value = "";
    // Typed text arrives here.
    void Insert(string text) { value += text; }
}

public class UISlider : MonoBehaviour { public float value; }

public class UIPanel : MonoBehaviour
{
    public int depth;
    public Vector2 clipOffset;
}

public class UIButton : MonoBehaviour
{
    public string normalSprite, hoverSprite, pressedSprite;
    public List<EventDelegate> onClick = new List<EventDelegate>();
    void OnClick() { EventDelegate.Execute(onClick); }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }

    void OnClick() { if (onClick != null) onClick(gameObject); }
}

// Lines its active children up in a row once it is enabled, then waits to be enabled again.
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    void Update()
    {
        int i = 0;
        foreach (Transform t in GetComponentsInChildren<Transform>())
            if (t.parent == transform) t.localPosition = new Vector3(cellWidth * i++, 0f, 0f);
        enabled = false;
    }
}

// Plays once (or in a loop) for its duration while enabled; at the end it disables itself and
// calls onFinished.
public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop }
    public Style style = Style.Once;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor;

    void Update()
    {
        factor += Time.deltaTime / duration;
        if (style == Style.Loop && factor >= 1f) factor -= 1f;
        OnUpdate(factor < 1f ? factor : 1f);
        if (factor >= 1f)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    public void ResetToBeginning()
    {
        factor = 0f;
        OnUpdate(0f);
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f, value = 1f;
    protected override void OnUpdate(float factor) { value = from + (to - from) * factor; }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float factor)
    {
        Vector3 e = Vector3.Lerp(from, to, factor);
        transform.localRotation = Quaternion.Euler(e.x, e.y, e.z);
    }
}

// With no atlas here, an animation's frames are its prefix followed by 01 and 02.
public class UISpriteAnimation : MonoBehaviour
{
    public string namePrefix = "";
    public int framesPerSecond = 30;
    public bool loop = true;
    float delta;
    int index;
    public bool isPlaying { get; private set; } = true;

    void Update()
    {
        if (!isPlaying) return;
        delta += Time.deltaTime;
        if (delta < 1f / framesPerSecond) return;
        delta = 0f;
        if (++index == 2)
        {
            index = 0;
            isPlaying = loop;
        }
        GetComponent<UISprite>().spriteName = namePrefix + "0" + (index + 1);
    }

    public void Play() { isPlaying = true; }

    public void ResetToBeginning()
    {
        index = 0;
        delta = 0f;
        GetComponent<UISprite>().spriteName = namePrefix + "01";
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }
}
