/*
 * Runs a character's Animator from an idle timer, screen touches and UI buttons, pairing each
 * action with an audio clip and an effect object whose names equal the animator bool parameter.
 * While caculate is true, Update counts down five seconds and then sets a random idle-action bool
 * and plays the matching clip and effect. A touch that raycasts onto a collider tagged duzi or
 * head clears the active bools, starts moduzi or motou, hides the button container and stops the
 * countdown. A button click does the same for the parameter named after the button. The completion
 * methods clear the bools, show the buttons and restart the countdown.
 */
using UnityEngine;
using System.Collections.Generic;

public class playanimations : MonoBehaviour
{

    private Animator _animator;
    /// <summary>
    /// Each button's GameObject name is also used as an animator bool name, a clip name and an
    /// effect name.
    /// </summary>
    public UIButton[] _buttons;
    /// <summary>
    /// Start replaces whatever the inspector held with six fixed names.
    /// </summary>
    public List<string> RandAnimation;
    private int k;
	public GameObject[] Effect;
    /// <summary>
    /// True while the idle countdown runs; every action start sets it false and the completion
    /// methods set it true again.
    /// </summary>
    public bool caculate = false;
	public AudioClip[] Sounds;
	private Touch touch;
	/// <summary>
	/// Set to 1 once a touch has been handled and back to 0 on release, so a held touch triggers at
	/// most once.
	/// </summary>
	private  int touchcount = 0;
	public GameObject Container;
	
	/// <summary>
	/// Call counters for completion methods that are called more than once per action; each method
	/// acts only on one call of its cycle.
	/// </summary>
	public int DanceCount = 0;
    public int chongziCount=0;
    public int XingZouCount = 0;
    public int UnHappyCount = 0;

    public GameObject ARCamera;
	
    private void Start()
    {
        caculate = true;
        _animator = this.GetComponent<Animator>();

        foreach (UIButton bt in _buttons)
        {
            // Assignment replaces any click handler already on the listener.
            UIEventListener.Get(bt.gameObject).onClick = ButtonClick;
        }


        //默认动作
        RandAnimation = new List<string>();
        // These strings must match animator bool parameters; Update also finds clips and effects
        // by them.
        RandAnimation.Add("gongfu");
        RandAnimation.Add("zhanli");
        RandAnimation.Add("chongzi");
        RandAnimation.Add("dancer");
        RandAnimation.Add("haqie");
        RandAnimation.Add("jiaohuaquanquan");
    }

    public float timer = 5f;

    private void Update()
    {
        
        if (caculate == true)
        {
            // Counts down by frame time, e.g. at 0.02 s per frame 250 frames pass before a pick.
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                // Touch reactions are cleared before the random action starts; caculate false then
                // stops further picks until a completion method runs.
                _animator.SetBool("motou", false);
                _animator.SetBool("moduzi", false);
                // The integer Random.Range excludes its upper bound, so with six names k is 0 to
                // 5.
                k = Random.Range(0, RandAnimation.Count);
                _animator.SetBool(RandAnimation[k], true);
                caculate = false;
                timer = 5f;
				// The first clip whose name matches is played once; with no match the action is
				// silent.
				foreach(AudioClip clip in Sounds){
					if(clip.name == RandAnimation[k]){
					    this.GetComponent<AudioSource>().PlayOneShot(clip);
						break;
					}
				}
				
				// The first effect with a matching name is activated; others keep their current
				// state.
				for(int m = 0; m < Effect.Length; m++){
				   if(Effect[m].name == RandAnimation[k]){
				       Effect[m].SetActive (true);
				       break;
				   }
		    	}
            }
        }


        if (Input.touchCount > 0)
        {
            //当前正在播放的动作不可中断
            AnimatorStateInfo info = _animator.GetCurrentAnimatorStateInfo(0);
            // While one of these base-layer states is playing, touches are ignored and touchcount
            // is left unchanged.
            if (info.IsName("Base Layer.moduzi") || info.IsName("Base Layer.motou") || info.IsName("Base Layer.bukaixin")
                || info.IsName("Base Layer.shajiao") || info.IsName("Base Layer.qiaomen")
                || info.IsName("Base Layer.xingzou") || info.IsName("Base Layer.shuijiao")
                || info.IsName("Base Layer.fahuo") || info.IsName("Base Layer.huanhu")
                || info.IsName("Base Layer.gangnam_style_2"))
            {
                return;
            }


            // Only the first touch's position is used.
            Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);

            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {

                //判断点击的是肚子
                if (hit.collider.gameObject.tag == "duzi" && touchcount == 0)
                {

                    //模拟器没动的动画
                    foreach (string animationname in RandAnimation)
                    {
                        if (getAnimationStatus(animationname))
                        {
                            _animator.SetBool(animationname, false);
                        }
                    }
                    // Both the idle and button bools are cleared so only moduzi ends up set.
                    for (int i = 0; i < _buttons.Length; i++)
                    {
                        if (getAnimationStatus(_buttons[i].name))
                        {
                            _animator.SetBool(_buttons[i].name, false);
                        }
                    }

                    //停止一切特效
                    foreach (GameObject ef in Effect)
                    {
                        ef.SetActive(false);
                    }
					
					// Every effect is hidden first, so exactly the moduzi effect stays active if
					// one exists.
					for(int m = 0; m < Effect.Length; m++){
					    if(Effect[m].name == "moduzi"){
					       Effect[m].SetActive (true);
					       break;
					    }
				    }

                    _animator.SetBool("moduzi", true);

                    // Stopping the source first cuts any earlier clip before the touch sound
                    // starts.
                    this.GetComponent<AudioSource>().Stop();
                    foreach (AudioClip clip in Sounds)
                    {
                        if (clip.name == "moduzi")
                        {
                            this.GetComponent<AudioSource>().PlayOneShot(clip);
                            break;
                        }
                    }
					hideAllButtons();
                    // The countdown is reset but paused; idle picks resume only after a completion
                    // method sets caculate back to true.
                    timer = 5f;
                    caculate = false;

                }

                //判断点击的是头部
                else if (hit.collider.gameObject.tag == "head" && touchcount == 0)
                {

                    //模拟器没动的动画
                    foreach (string animationname in RandAnimation)
                    {
                        if (getAnimationStatus(animationname))
                        {
                            _animator.SetBool(animationname, false);
                        }
                    }

                    for (int i = 0; i < _buttons.Length; i++)
                    {
                        if (getAnimationStatus(_buttons[i].name))
                        {
                            _animator.SetBool(_buttons[i].name, false);
                        }
                    }

                    //停止一切特效
                    foreach (GameObject ef in Effect)
                    {
                        ef.SetActive(false);
                    }

                    for(int m = 0; m < Effect.Length; m++){
					    if(Effect[m].name == "motou"){
					       Effect[m].SetActive (true);
					       break;
					    }
				    }
				    
                    _animator.SetBool("motou", true);

                    this.GetComponent<AudioSource>().Stop();
                    foreach (AudioClip clip in Sounds)
                    {
                        if (clip.name == "motou")
                        {
                            this.GetComponent<AudioSource>().PlayOneShot(clip);
                            break;
                        }
                    }

                    hideAllButtons();
                    timer = 5f;
                    caculate = false;

                }
                else
                {
                    // Other tags return before touchcount is set, so a held touch is tested again
                    // next frame.
                    return;
                }
            }
            // Reached after a head or belly hit and also when the ray hits nothing.
            touchcount = 1;
            
        }
        else
        {
            // Releasing all touches re-arms touch handling.
            touchcount = 0;
        }
    }


    /// <summary>
    /// Stops audio and the countdown, clears every idle, button and touch bool, then starts the
    /// animation and effect named after the button.
    /// </summary>
    public void ButtonClick(GameObject bt)
    {
        this.GetComponent<AudioSource>().Stop();
        caculate = false;
        foreach (string animationname in RandAnimation)
        {
            if (getAnimationStatus(animationname))
            {
                _animator.SetBool(animationname, false);
            }
        }

        for (int i = 0; i < _buttons.Length; i++)
        {
            if (getAnimationStatus(_buttons[i].name))
            {
                _animator.SetBool(_buttons[i].name, false);
            }
        }
        _animator.SetBool("motou", false);
        _animator.SetBool("moduzi", false);
        play_animationbyname(bt.name, true);
        foreach (AudioClip clip in Sounds)
        {
            if (clip.name == bt.name)
            {
                // The littleapply clip plays at 0.3 volume; any other matching clip resets the
                // volume to 1.
                if (clip.name == "littleapply"){
                	this.GetComponent<AudioSource>().volume = 0.3f;
                }
                else
                {
                	this.GetComponent<AudioSource>().volume = 1f;
                }
                this.GetComponent<AudioSource>().PlayOneShot(clip);
                print (this.GetComponent<AudioSource>().isPlaying);
                break;
            }
        }
        // The buttons stay hidden until a completion method shows them again.
        hideAllButtons();



    }

    /// <summary>
    /// Hides every effect, sets the bool, then activates the first effect with the same name;
    /// AnimationIsOver calls it with false, which still hides the effects.
    /// </summary>
    private void play_animationbyname(string name, bool toggle = true)
    {
        foreach (GameObject ef in Effect)
        {
            ef.SetActive(false);
        }

        _animator.SetBool(name, toggle);

       //播放和动作名称相同的特效
		for(int i = 0; i < Effect.Length; i++){
		    if(Effect[i].name == name){
		       Effect[i].SetActive (true);
		       break;
		    }
		} 
    }

    public void hideAllButtons()
    {
        Container.SetActive(false);
    }
    public void ShowAllButtons()
    {
        Container.SetActive(true);
    }

    
    public void DanceAnimatoinOver()
    {
        // Acts on every second call: the first call raises the count from 0 to 1, the second sees
        // 1, does the reset, and the count goes to 2 and wraps to 0.
        if (DanceCount == 1)
        {
            foreach (AudioClip clip in Sounds)
            {
                this.GetComponent<AudioSource>().Stop();
            }
            caculate = true;
            timer = 5f;
            _animator.SetBool("dancer", false);
            _animator.SetBool("motou", false);
            _animator.SetBool("moduzi", false);
            ShowAllButtons();

            foreach (GameObject ef in Effect)
            {
                ef.SetActive(false);
            }
        }
        DanceCount++;
        if (DanceCount == 2)
        {
            DanceCount = 0;
        }
    }


    public void ChongziAnimatoinOver()
    {
        // Same two-call cycle as the dance method, clearing chongzi.
        if (chongziCount == 1)
        {
            foreach (AudioClip clip in Sounds)
            {
                this.GetComponent<AudioSource>().Stop();
            }
            caculate = true;
            timer = 5f;
            _animator.SetBool("chongzi", false);
            _animator.SetBool("motou", false);
            _animator.SetBool("moduzi", false);
            ShowAllButtons();

            foreach (GameObject ef in Effect)
            {
                ef.SetActive(false);
            }
        }
        chongziCount++;
        if (chongziCount == 2)
        {
            chongziCount = 0;
        }
    }
    public void XingZouAnimatoinOver()
    {
        // Acts on every third call, when the count is 2; it then wraps 3 back to 0.
        if (XingZouCount == 2)
        {
            foreach (AudioClip clip in Sounds)
            {
                this.GetComponent<AudioSource>().Stop();
            }
            caculate = true;
            timer = 5f;
            _animator.SetBool("xingzou", false);
            _animator.SetBool("motou", false);
            _animator.SetBool("moduzi", false);
            ShowAllButtons();

            foreach (GameObject ef in Effect)
            {
                ef.SetActive(false);
            }
        }
        XingZouCount++;
        if (XingZouCount == 3)
        {
            XingZouCount = 0;
        }
    }
    public void UnHappyAnimatoinOver()
    {
        // Same two-call cycle as the dance method, clearing bukaixin.
        if (UnHappyCount == 1)
        {
            foreach (AudioClip clip in Sounds)
            {
                this.GetComponent<AudioSource>().Stop();
            }
            caculate = true;
            timer = 5f;
            _animator.SetBool("bukaixin", false);
            _animator.SetBool("motou", false);
            _animator.SetBool("moduzi", false);
            ShowAllButtons();

            foreach (GameObject ef in Effect)
            {
                ef.SetActive(false);
            }
        }
        UnHappyCount++;
        if (UnHappyCount == 2)
        {
            UnHappyCount = 0;
        }
    }
    

    /// <summary>
    /// Clears only the first button bool and the first idle bool found set, because of the breaks,
    /// then shows the buttons, hides all effects and restarts the countdown.
    /// </summary>
    public void AnimationIsOver()
    {
		foreach(AudioClip clip in Sounds){
            this.GetComponent<AudioSource>().Stop();
        }
		caculate = true;
        timer = 5f;
        for (int i = 0; i < _buttons.Length; i++)
        {
            if (getAnimationStatus(_buttons[i].name))
            {
                play_animationbyname(_buttons[i].name, false);
                break;
            }
        }

        foreach (string animationname in RandAnimation)
        {
            if (getAnimationStatus(animationname))
            {
                _animator.SetBool(animationname, false);
                break;
            }
        }
        _animator.SetBool("motou", false);
        _animator.SetBool("moduzi", false);
        ShowAllButtons();

        foreach(GameObject ef in Effect){
        	ef.SetActive(false);
        }
    }


    /// <summary>
    /// Reads the animator bool with the given name.
    /// </summary>
    private bool getAnimationStatus(string name)
    {
        return _animator.GetBool(name);
    }

    //打开人脸追踪
    public void LoadTry(){
		// ARCamera is destroyed at once, SceneID 1 is saved to PlayerPrefs, and then scene index 2
		// loads.
		DestroyImmediate(ARCamera);
		PlayerPrefs.SetInt("SceneID",1);
		Application.LoadLevel(2);
    	}
	//打开小贴士
	public GameObject tips;
	/// <summary>
	/// Tips and CloseTips only toggle the tips object.
	/// </summary>
	public void Tips(){
		tips.SetActive(true);
	}
	public void CloseTips(){
		tips.SetActive(false);
	}

}
