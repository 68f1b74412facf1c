/*
 * Drives the login screen's background animation and hands control to the next login step. When
 * the engine's IsFirstLoadingLogin flag is set, enabling the panel runs bgAnimation. The city
 * tweens into place, the ship is hidden, and the background zooms in over four seconds while a
 * stop button lets the player skip. The zoom finishing and the stop button lead to the same steps.
 * The state machine either raises ShowPlatformNotice inside AccountState or starts PreGameState at
 * ShowSelectServer, and then the looping ship tween and the enter effect start. Clear drops the
 * page and input references and clears music when the view is torn down.
 */
using UnityEngine;
using PrireLin.Managers;

public class AccountLoginView : Panel
{
    [SerializeField]
    public GameObject GameTitle;

	[SerializeField]
    public UIInput AccountName, AccountPass;

	[SerializeField]
	public UIButton btStop;

    [SerializeField]
    public AccountView accountView;

    [SerializeField]
    public PageLocalLogin pageLocalLogin;

    [SerializeField]
    public PageCheckUpdate pageCheckUpdate;

    [SerializeField]
    public PageNotice pagePlatformNotice;

    [SerializeField]
    public LoginLoading loginLoading;

    [SerializeField]
    public UITexture mainBkground1;

    [SerializeField]
    public UITexture airShip;

    [SerializeField]
    public UITexture airCity;

    [SerializeField]
    public GameObject effectGo;

    /// <summary>
    /// A value of 0 is replaced by 1 in _FirstInit, so the field never stays at zero after first
    /// init.
    /// </summary>
    public float lfBkSpeed;

    /// <summary>
    /// Set by bgAnimation; when true, _FirstInit leaves the stop button's enabled state alone so a
    /// zoom already running keeps its skip button.
    /// </summary>
    private bool _bgAnimInit = false;
    private TweenScale airShapScale;
    private TweenPosition airShapPosition;

    private TweenScale airCityScale;
    private TweenPosition airCityPosition;

    private GameObject enterEffect;

    /// <summary>
    /// Start scale of the one-shot city tween, which shrinks from 1.3 to 0.9.
    /// </summary>
    private Vector3 cachedAirCityScale = new Vector3(1.3f, 1.3f, 1.3f);
    private Vector3 cachedAirCityPos = new Vector3(0,0,0);
    private Vector3 cachedAirShipScale = new Vector3(1.0f, 1.0f, 1.0f);
    /// <summary>
    /// Start point of the ship's looping drift toward (-178, -4, 0); together with the 1.0 scale
    /// above, each loop begins here.
    /// </summary>
    private Vector3 cachedAirShipPos = new Vector3(-640f,106f,0);

  

    public AccountLoginView()
    {
    }

    /// <summary>
    /// Only the pages, inputs and title are nulled; btStop, mainBkground1, airShip and airCity keep
    /// their references, and the animation methods still use them.
    /// </summary>
    public void Clear()
    {
        //clear UI
        GameTitle = null;
        AccountName = AccountPass = null;
        accountView = null;
        pageLocalLogin = null;
        pageCheckUpdate = null;
        pagePlatformNotice = null;
        loginLoading = null;
        MusicManager.instance.ClearMusic();
    }

    public void reset()
    {

    }

    /// <summary>
    /// Runs once per panel: it adapts the UI, fixes the background pivot, defaults lfBkSpeed and
    /// wires the stop button, then disables that button unless bgAnimation has already run.
    /// </summary>
    protected override void _FirstInit()
    {
        AspectUtility.AdaptiveUI();
        MusicManager.instance.ClearMusic();
        // With a top-left pivot, the zoom tween in bgAnimation scales the texture about its
        // top-left corner.
        mainBkground1.pivot = UIWidget.Pivot.TopLeft;
        if (this.lfBkSpeed == 0)
        {
            this.lfBkSpeed = 1;
        }
        Pool.GetComponent<UIEventListener>(btStop).onClick = onBtStop;
        // If the background zoom started before first init, returning here keeps btStop enabled so
        // the player can still skip it.
        if (_bgAnimInit)
        {
            return;
        }
        btStop.isEnabled = false;
    }
    void onBtStop(GameObject go)
    {
        stopAnimaiton();
    }
    /// <summary>
    /// Skip path, the same steps as the zoom's finish callback in bgAnimation, plus snapping the
    /// city to its final pose.
    /// </summary>
    void stopAnimaiton()
    {
        btStop.isEnabled = false;
        // Disabling the zoom tween stops it from updating, so its finish callback cannot later run
        // the state transition a second time.
        var scale = mainBkground1.GetComponent<TweenScale>();
        if (scale != null)
        {
            scale.enabled = false;
        }
        // Snaps the background to the zoom's end value, Vector3.one.
        mainBkground1.gameObject.transform.localScale = Vector3.one;
        // Inside AccountState the notice step is raised as an event; in any other state
        // PreGameState is started directly at ShowSelectServer.
        if (StateMachine.Instance.IsCurrentState<AccountState>())
        {
            StateMachine.Instance.Event(AccountState.ShowPlatformNotice);
        }
        else
        {
            StateMachine.Instance.Init<PreGameState>(PreGameState.ShowSelectServer);
        }
        stopCityAnimation();
        airShipAnimation();
        loginEffect();

    }
    /// <summary>
    /// Reuses the ship's tweens or adds them on first call. ResetToBeginning before PlayForward
    /// restarts both tweens from the cached start values on every call.
    /// </summary>
    public void airShipAnimation()
    {
        airShip.gameObject.SetActive(true);

		airShapScale = airShip.GetComponent<TweenScale>();
		if (airShapScale == null)
		{
            airShapScale = airShip.gameObject.AddComponent<TweenScale>();
		}
        airShapScale.enabled = true;
        airShapScale.from = this.cachedAirShipScale;
        airShapScale.to = new Vector3(0.3f, 0.3f, 0.3f);
        airShapScale.duration = 40f;
        // Loop style jumps back to the from values after each 40-second pass, so the ship
        // repeatedly shrinks from 1.0 to 0.3 while moving from (-640, 106) to (-178, -4).
        airShapScale.style = UITweener.Style.Loop;
        airShapScale.ResetToBeginning();
        airShapScale.PlayForward();

		airShapPosition = airShip.GetComponent<TweenPosition>();
		if (airShapPosition == null)
		{
            airShapPosition = airShip.gameObject.AddComponent<TweenPosition>();
		}
        airShapPosition.enabled = true;
        airShapPosition.from = this.cachedAirShipPos;
        airShapPosition.to = new Vector3(-178f, -4, 0);
        airShapPosition.duration = 40f;
        airShapPosition.style = UITweener.Style.Loop;
        airShapPosition.ResetToBeginning();
        airShapPosition.PlayForward();
    }

    /// <summary>
    /// Loads the effect once under effectGo; later calls only reactivate the same instance.
    /// </summary>
    public void loginEffect()
    {
        if (this.enterEffect == null)
        {
            enterEffect = Pool.Get("UI/UIEffect/EnterGameEffects/EnterGameEffects", effectGo.transform);
        }
        this.enterEffect.gameObject.SetActive(true);
    }

    void stopShipAnimation()
    {
        airShip.gameObject.SetActive(false);
    }

    /// <summary>
    /// Disables any city tweens and sets the exact end values of airCityAnimation, so skipping
    /// leaves the same layout as a finished animation.
    /// </summary>
    void stopCityAnimation()
    {
        if(airCityScale != null)
		{
			airCityScale.enabled = false;
		}
        if (airCityPosition != null)
        {
            airCityPosition.enabled = false;
        }
        airCity.gameObject.transform.localPosition = new Vector3(-254, 40, 0);
        airCity.gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
    }
    /// <summary>
    /// One-shot, four-second move of the city from scale 1.3 at the origin to scale 0.9 at (-254,
    /// 40, 0).
    /// </summary>
    void airCityAnimation()
    {
        airCity.gameObject.SetActive(true);
		airCityScale = airCity.GetComponent<TweenScale>();
		if (airCityScale == null)
		{
            airCityScale = airCity.gameObject.AddComponent<TweenScale>();
		}
        airCityScale.enabled = true;
        airCityScale.from = this.cachedAirCityScale;
        airCityScale.to = new Vector3(0.9f, 0.9f, 0.9f);
        airCityScale.duration = 4f;
        // Once style plays a single pass and stops at the to values.
        airCityScale.style = UITweener.Style.Once;
        airCityScale.ResetToBeginning();
        airCityScale.PlayForward();


        airCityPosition = airCity.GetComponent<TweenPosition>();
        if (airCityPosition == null)
        {
            airCityPosition = airCity.gameObject.AddComponent<TweenPosition>();
        }
        airCityPosition.enabled = true;
        airCityPosition.from = this.cachedAirCityPos;
        airCityPosition.to = new Vector3(-254, 40, 0);
        airCityPosition.duration = 4f;
        airCityPosition.style = UITweener.Style.Once;
        airCityPosition.ResetToBeginning();
        airCityPosition.PlayForward();
    }

    /// <summary>
    /// Starts the whole intro: the city tweens in, the ship is hidden, and the background zooms.
    /// The engine flag set here is the one _OnEnable checks, so later enables replay the intro.
    /// </summary>
    public void bgAnimation()
    {
        airCityAnimation();
        stopShipAnimation();

        (PrireLin.ZALMERIOBaseEngine.instance as Engine).IsFirstLoadingLogin = true;

        // The stop button is live only while the zoom runs; both the finish callback and
        // stopAnimaiton disable it again.
        btStop.isEnabled = true;
		var scale = mainBkground1.GetComponent<TweenScale>();
		if (scale == null)
		{
			scale = mainBkground1.gameObject.AddComponent<TweenScale>();
		}
        // Over four seconds, x and y go from 1.5 to 1; z goes from 0 to 1.
        scale.from = new Vector3(1.5f, 1.5f, 0);
        scale.to = Vector3.one;
        scale.duration = 4f;
        scale.ResetToBeginning();
        scale.PlayForward();
        // SetOnFinished replaces any earlier finish handler, so calling bgAnimation again does not
        // stack duplicate transitions.
        scale.SetOnFinished(()=>{
            btStop.isEnabled = false;
            if (StateMachine.Instance.IsCurrentState<AccountState>())
            {
                StateMachine.Instance.Event(AccountState.ShowPlatformNotice);
            }
            else
            {
                StateMachine.Instance.Init<PreGameState>(PreGameState.ShowSelectServer);
            }
            airShipAnimation();
            loginEffect();
        });
        MusicManager.instance.StopMusic(string.Empty);
        // Login music starts after any current track is stopped.
        MusicManager.instance.PlayMusic("mic_bj_denglu", 0.0f, 0.5f);
        _bgAnimInit = true;
    }

    /// <summary>
    /// Hides the three pages if they are still assigned; the null checks matter after Clear has
    /// nulled them.
    /// </summary>
    public void Init()
    {
        if (pageLocalLogin != null)
        {
            pageLocalLogin.gameObject.SetActive(false);
        }
        if (accountView != null)
        {
            accountView.gameObject.SetActive(false);
        }
        if (pagePlatformNotice != null)
        {
            pagePlatformNotice.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Replays the intro only while the engine flag is set.
    /// </summary>
    protected override void _OnEnable()
    {
        base._OnEnable();
        if ((PrireLin.ZALMERIOBaseEngine.instance as Engine).IsFirstLoadingLogin)
        {
            bgAnimation();
        }
    }

    /// <summary>
    /// Hides the title and puts it back at (0, 120, 0), ready for the next show.
    /// </summary>
    protected override void _OnDisable()
    {
        base._OnDisable();
        if (GameTitle != null)
        {
            GameTitle.SetActive(false);
            GameTitle.transform.localPosition = new Vector3(0, 120, 0);
        }
    }

    /// <summary>
    /// Accepts 4 to 12 characters drawn only from ASCII digits, ASCII letters, '@', '_' and '-'.
    /// For example, "ab_12" passes, "abc" fails on length, and "abcd!" fails on '!'.
    /// </summary>
    bool isMatchRule(string name)
    {
        // Length is checked first, so the character loop runs at most 12 times.
        if (name.Length < 4 || name.Length > 12)
            return false;

        for (int i = 0; i < name.Length; i++)
        {
            char na = name[i];
            // The digits 1 to 9 and '0' are tested separately, which together cover all ASCII
            // digits; any other character, including non-ASCII letters, rejects the name.
            if ((na >= '1' && na <= '9') || (na >= 'a' && na <= 'z') || (na >= 'A' && na <= 'Z') || na == '@' ||
               na == '_' || na == '-' || na == '0')
                continue;
            else
                return false;
        }
        return true;

    }
}
