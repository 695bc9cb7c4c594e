/*
 * A touch-driven block game on one MonoBehaviour. A press on a collider whose name contains "Quad"
 * spawns a block that follows the pointer while a fill timer runs. Releasing after at least a
 * second, with the selected swatch matching the target colour, launches the block, adds score and
 * marks one cell of a 9x9 design grid. A countdown takes a heart each time it runs out; at zero
 * hearts Update runs EndGame once and shows a continue or retry panel. FixedUpdate compares
 * launches against the design read from a level texture and, when none are left, pauses time until
 * arrangeNewLevel resumes. Timed power pickups, ads and a Play Games leaderboard are wired in, and
 * ad callbacks resume play through HidePanelContinue.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.InteropServices;
using GoogleMobileAds.Api;

using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class touch : MonoBehaviour
{
	/// <summary>
	/// Created in Start, hidden when a level completes or the game ends, and shown again by
	/// arrangeNewLevel.
	/// </summary>
	private BannerView banner;

    /// <summary>
    /// Refers to RewardBasedVideoAd.Instance and is reloaded after each close or reward.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// Rebuilt by RequestInterstitial, which destroys the previous one first.
    /// </summary>
    private InterstitialAd interstitial;
	
	/// <summary>
	/// Template block. clickDown clears its randomForce auto flag only around the Instantiate call,
	/// so the template itself keeps auto true.
	/// </summary>
	public GameObject kcube;	

	public GameObject fillTimer;
	
	/// <summary>
	/// Fill clone for the current press. Each new press replaces it, and release or block
	/// destruction removes it.
	/// </summary>
	private GameObject filler;
	
	public GameObject destroyFx;
	
	public GameObject Snow;
	
	public GameObject crown;
	
	/// <summary>
	/// Lives from 0 to 3. CallHeartUI draws only these four values, and 0 ends the game.
	/// </summary>
	public int heartLife = 3;
	
	public Canvas canvas;
	
	public Transform WallUI;
	
	public GameObject bgMusic;
	
	/// <summary>
	/// The block being dragged. When it is null, the move and hold branches of Update do nothing.
	/// </summary>
	private GameObject ikcube;
	
	public GameObject color1UI;
	public GameObject color2UI;
	public GameObject color3UI;
	public GameObject color4UI;
	
	public GameObject heart1UI;
	public GameObject heart2UI;
	public GameObject heart3UI;
	
	public GameObject oldLevelI;
	
	public GameObject tail;
	public GameObject buttonIndi;

	public GameObject power;
	public Sprite power1;
	public Sprite power2;
	public GameObject designUi;
	
	public GameObject panelCongo;
	
	/// <summary>
	/// Level designs, indexed by descurlevel - 1. SetDesignUi reads each one as 9x9 pixels.
	/// </summary>
	public Texture2D[] tex;

	private GameObject trailg;
	
	/// <summary>
	/// curlevel counts levels from 1; descurlevel picks the design texture; predescurlevel stops
	/// the same design from coming twice in a row; maxlevel is stored under "maxLevel".
	/// </summary>
	private int curlevel = 1;
	private int descurlevel = 1;
	private int predescurlevel = 1;
	private int maxlevel = 1;

	public GameObject panelNext;
	public GameObject panelContinue;
	public GameObject panelRetry;
	
	private androidToast at;
	
	/// <summary>
	/// Index into color1 of the selected swatch, set by Cb1 to Cb4.
	/// </summary>
	private int curID;
	
	/// <summary>
	/// Score multiplier. It starts at 3 and rises by one with each launched block.
	/// </summary>
	public int cubeCount;
	
	/// <summary>
	/// totalBlock is the stored lifetime launch count, totalBlockcur counts launches in this level,
	/// and totalBlockDesign counts the design cells; "Left" is design minus current.
	/// </summary>
	private int totalBlock;
	private int totalBlockcur = 0;
	private int totalBlockDesign = 0;
	
	public int minDestroyT;
	public int maxDestroyT;
	
	/// <summary>
	/// Once set, a later game over offers the continue panel only when the score is above 1500.
	/// </summary>
	private bool ContinueCalled = false;
	
	string color1BG = "#000";
	public Material BG;

	/// <summary>
	/// Target colours. Their order matches color1UI to color4UI and the curID values of Cb1 to Cb4.
	/// </summary>
	string[] color1 = {"#2196f3" ,"#f44336" ,"#f4c20d" ,"#4caf50"};
	public Material ColorM;
	public Material ColorMUI;
	
	/// <summary>
	/// Shared scratch colour. GetColor, FillTimerUI and the power and release code all overwrite
	/// it, and clickDown and clickTimer compare ColorM against whatever it last held.
	/// </summary>
	private Color tempColor;
	
	/// <summary>
	/// The last two targets, filled in turn by toggle. A new target must differ from both, so with
	/// four colours at least two choices remain.
	/// </summary>
	string prevColor = string.Empty;
	string prevColor2 = string.Empty;
	
	string curColor = string.Empty;
	
	string[] motiv = { "Great Job!", "Amazing!", "Superb!", "Impressive!", "Fantastic!" };
	private int motivf = 0;

	/// <summary>
	/// tScore is the points built up during one hold, oscore the running total, and bscore the
	/// best, loaded from "BestScore".
	/// </summary>
	private float tScore = 0;
	private float nscore = 0;
	public float oscore;
	private float bscore = 0;
	
	/// <summary>
	/// timer counts seconds held in this press. timerM counts down to the next heart loss and is
	/// refilled to maxtimerM, which setLevelDifficulty sets per level.
	/// </summary>
	public float timer = 0;
	public float timerh = 0;
	public float timerd = 0;
	public float timerM = 0;
	private float maxtimerM = 6;
	
	string leaderboardID = GPGSIds.leaderboard_best_score;
	
	public Text score;
	public Text scoreN;
	public Text scoreP;
	public Text scoreB;
	public Text scoreMul;
	public Text scoreCounter;
	public Text levelT;
	public Text nextLevelT;
	
	public Slider sl;
	
	public Animator scoreAdd;
	public Animator scoreNa;
	public Animator newLevel;
	public Animator oldLevel;
	
	Vector2 oldtpos;
	Vector2 dir;

	/// <summary>
	/// one marks a design cell still to fill (alpha 0), oneB a filled cell, and zero a cell outside
	/// the design. AddDesignUi finds open cells by exact equality with one.
	/// </summary>
	Color one = new Color(0.2f, 0.2f, 0.2f, 0.0f);

	Color oneB = new Color(0.35f, 0.35f, 0.35f, 1);

	Color zero = new Color(0.0f, 0.0f, 0.0f, 0.0f);
	
	private AudioSource ripe;
	public AudioClip ripeS;
	public AudioClip destroyS;
	public AudioClip bgMNormal;
	public AudioClip bgMBonus;

	/// <summary>
	/// Set once per press after the hold passes one second, so the burst, sound and countdown
	/// refill happen once. clickUp clears it.
	/// </summary>
	public bool bgnotified;
	
	/// <summary>
	/// gameEnded is set when hearts reach zero. endDone lets EndGame run only once per ending.
	/// </summary>
	public bool gameEnded = false;
	
	public bool soundOn = true;
	public bool musicOn = true;
	
	/// <summary>
	/// True between clickDown and clickUp, so a mouse release outside the quad still ends a press.
	/// </summary>
	public bool pressed = false;
	public bool toggle = false;
	
	public bool powerS = false;
	
	public bool powerB = false;
	
	public bool endDone = false;
	
	/// <summary>
	/// Keeps FixedUpdate's level-complete branch from running again until arrangeNewLevel clears
	/// it.
	/// </summary>
	public bool levelSet = false;
	
	public bool resetPower = false;
	
	/// <summary>
	/// One-shot guard shared by both powers. It lets Update set each power up once and is cleared
	/// by the matching reset.
	/// </summary>
	public bool powerDone = false;
	
	public bool OnPause = false;

	/// <summary>
	/// Makes the congratulations panel appear only once, after curlevel passes the texture count.
	/// </summary>
	public bool proShown = false;

	#region Unity lifecycle
	
	void Start ()
	{
		
		//!!AdMob!!
		RequestBannerAd();
        RequestInterstitial();

        rewardBasedVideo = RewardBasedVideoAd.Instance;
        RequestRewardBasedVideo();

        // These banner handlers only log, and they are attached after the load request.
        banner.OnAdLoaded += HandleAdLoaded;
        banner.OnAdFailedToLoad += HandleAdFailedToLoad;
        banner.OnAdOpening += HandleAdOpened;
        banner.OnAdClosed += HandleAdClosed;
        banner.OnAdLeavingApplication += HandleAdLeftApplication;

        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
		
		ripe = GetComponent<AudioSource>();

		Time.timeScale = 1;
		Input.simulateMouseWithTouches = false;

		nscore = 0;
		
		cubeCount = 3;
		
		scoreN.enabled = false;
		scoreMul.enabled = false;
		
		panelNext.SetActive(false);
		panelCongo.SetActive(false);
		panelContinue.SetActive(false);
		panelRetry.SetActive(false);
		
		Snow.SetActive(false);
		
		// Defaults to 15 here, while the resetPower path in Update defaults to 0.
		totalBlock = PlayerPrefs.GetInt("TotalBlock" , 15);

		bscore = PlayerPrefs.GetFloat("BestScore" , 0);
		
		scoreB.text = bscore.ToString("F0");

		maxlevel = PlayerPrefs.GetInt("maxLevel" , 1);

		curlevel = 1;
		// The integer Random.Range excludes its upper bound, so the first design is texture 3 or
		// 4.
		descurlevel = UnityEngine.Random.Range(3 , 5);
		predescurlevel = descurlevel;
		
		// A stored 0 means on, and GetInt returns 0 when nothing is stored, so sound and music
		// start on.
		soundOn = PlayerPrefs.GetInt("Sound") == 0 ? true : false;
		musicOn = PlayerPrefs.GetInt("Music") == 0 ? true : false;
		
		bgMusic.SetActive(musicOn);

		at = GetComponent<androidToast>();
		
		color1UI.GetComponent<Image>().color = GetColor(color1[0]);
		color2UI.GetComponent<Image>().color = GetColor(color1[1]);
		color3UI.GetComponent<Image>().color = GetColor(color1[2]);
		color4UI.GetComponent<Image>().color = GetColor(color1[3]);		
	
		curColor = color1.RandomItem();
		
		// After these two parses tempColor holds the target colour, until a later parse overwrites
		// it.
		ColorUtility.TryParseHtmlString(color1BG, out tempColor);
		BG.color = tempColor;
		
		ColorUtility.TryParseHtmlString(curColor, out tempColor);
		ColorM.color = tempColor;
		ColorMUI.color = tempColor;		
		
		timerM = maxtimerM;
		
		sl.maxValue = maxtimerM;

		pressed = false;
		
		endDone = false;
		
		buttonIndi.SetActive(false);

		// With curlevel at 1 this sets maxtimerM to 6 and maxDestroyT to 20.
		setLevelDifficulty();

		SetDesignUi(descurlevel);
		
		// Selects the first swatch by default.
		Cb1();
		
		CallGUI();

		// The first pickup appears after 30 to 59 whole seconds; SpawnPower then reschedules
		// itself.
		Invoke("SpawnPower", UnityEngine.Random.Range(30 , 60));
	}
	
	void Update ()
	{
		// While paused, input and the countdown are skipped entirely.
		if(OnPause)
			return;
			
		if(resetPower)
		{
			totalBlock = PlayerPrefs.GetInt("TotalBlock" , 0);
		}
		
		// On the first frame of the slow power, powerSlowReset is scheduled 10 s ahead. MainTimer
		// is skipped while powerS holds, so no heart can be lost.
		if(powerS && !powerDone)
		{
			powerDone = true;
			Invoke("powerSlowReset" , 10);
		}
		else if(!powerS)
		{
			MainTimer();
		}
			
		// Music is switched once, but the white and black colours are applied every frame until
		// powerBonusReset restores them.
		if(powerB)
		{
			if(!powerDone)
			{
				bgMusic.GetComponent<AudioSource>().clip = bgMBonus;
				bgMusic.GetComponent<AudioSource>().Play();
			
				powerDone = true;
				Invoke("powerBonusReset" , 10);
			}
		
			BG.color = Color.white;
			ColorM.color = Color.black;
			ColorMUI.color = Color.black;
			
			color1UI.GetComponent<Image>().color = color2UI.GetComponent<Image>().color = color3UI.GetComponent<Image>().color = color4UI.GetComponent<Image>().color = Color.black;

		}
		
		
		// EndGame runs on the first frame after the hearts run out, and that frame picks the
		// panel. Continue is offered above 1500 points, or after 25 s of Time.time if no continue
		// was used yet.
		if (gameEnded)
		{
			if(endDone)
			{
				return;
			}
			else
			{
				EndGame();
			}

			scoreN.enabled = false;

			if(oscore > 1500 || (Time.time > 25 && !ContinueCalled))
			{
				panelContinue.SetActive(true);
				Time.timeScale = 0;	
			}
			else
			{
				panelRetry.SetActive(true);
			}
			return;
		}
			
		

		// Only the first touch is read. A press that does not begin on a "Quad" collider clears
		// ikcube and ends the frame.
		if (Input.touchCount > 0)
		{
			
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began)
			{
				if(!checkQuad(touch.position))
				{
					ikcube = null;
					return;
				}
			
					// Runs before clickDown because it loads tempColor with the selected swatch
					// colour, which clickDown compares with the target.
					FillTimerUI(touch.position);
				
				Vector2 tpos = Camera.main.ScreenToWorldPoint(touch.position);
				clickDown (tpos);
				// dir is the world-space step since the last sample, and clickUp launches along
				// the latest one. On Began it measures from where the previous press left oldtpos.
				dir = tpos - oldtpos;
				oldtpos = tpos;
			}
			
			if ((touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) && ikcube != null)
			{
				Vector2 tpos = Camera.main.ScreenToWorldPoint(touch.position);
				clickTimer();
				clickPosition (tpos);
				dir = tpos - oldtpos;
				oldtpos = tpos;
			}
			
			if (touch.phase == TouchPhase.Ended)
			{
				clickUp ();
			}
		}
		
		// Mirrors the touch path. Start turns off simulateMouseWithTouches so touches do not also
		// arrive here as mouse events.
		if (Input.GetMouseButtonDown(0))
		{
			if(!checkQuad(Input.mousePosition))
			{
				ikcube = null;
				return;
			}
				FillTimerUI(Input.mousePosition);
			
			Vector2 tpos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			clickDown (tpos);
			dir = tpos - oldtpos;
			oldtpos = tpos;
		}
		
		if (Input.GetMouseButton(0) && ikcube != null)
		{
			Vector2 tpos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			clickTimer();
			clickPosition (tpos);
			dir = tpos - oldtpos;
			oldtpos = tpos;
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			// A release outside the quad is ignored only when no press is active.
			if(!checkQuad(Input.mousePosition) && !pressed)
				return;
			clickUp ();
		}
	}
	
	#endregion
	
	void FillTimerUI(Vector2 tpos)
	{
		// The template is reset before cloning, so each clone starts empty.
		fillTimer.GetComponent<Image>().fillAmount = 0;

			// Turns screen pixels into offsets from the screen centre, used as local canvas
			// coordinates because SetParent keeps local values. On a 1080x1920 screen, (540, 960)
			// becomes (0, 0).
			filler = Instantiate(fillTimer , new Vector3(tpos.x - Screen.width/2 , tpos.y - Screen.height/2 , 0) , Quaternion.identity);
			filler.transform.SetParent(canvas.transform , false);

		// Moves the clone four places earlier among the canvas children, so it draws beneath later
		// UI.
		filler.transform.SetSiblingIndex(filler.transform.GetSiblingIndex() - 4);
		
		if(powerB)
			filler.GetComponent<Image>().color = Color.black;
		else
		{
			ColorUtility.TryParseHtmlString(color1[curID] , out tempColor);
			filler.GetComponent<Image>().color = tempColor;
		}
	}
	
	void SpawnPower()
	{
	
		// Integer range, so x and y fall in -500..499 within WallUI.
		Vector3 spawnP = new Vector3(UnityEngine.Random.Range(-500 , 500) , UnityEngine.Random.Range(-500, 500) , 0);
		
		// Id 0 gives the slow power with the power1 icon, id 1 the bonus with power2; powerTouched
		// uses the same ids.
		int coin = UnityEngine.Random.value < 0.5 ? 0 : 1;
		Sprite icon = coin == 0 ? power1 : power2;
		
		GameObject powerObject = Instantiate(power, spawnP , Quaternion.identity);
		powerObject.transform.SetParent(WallUI , false);
		powerObject.GetComponent<powerHandler>().touche = this;
		powerObject.GetComponent<powerHandler>().powaId = coin;
		powerObject.transform.GetChild(0).GetComponent<Image>().sprite = icon;
		
		// After the first pickup, later ones come every 120 to 239 seconds.
		Invoke("SpawnPower" , UnityEngine.Random.Range(120 , 240));
	}
	
	#region UICB
	
	public void CallPanelRetry()
	{
		panelContinue.SetActive(false);
		panelRetry.SetActive(true);
	}
	
	/// <summary>
	/// Continues after a game over. It clears the held block and fill, stores 3 under
	/// "restartCount", leaves one heart and restarts time.
	/// </summary>
	public void HidePanelContinue()
	{
		if(ikcube != null)
			Destroy(ikcube);

		if(filler != null)
			Destroy(filler);

		panelContinue.SetActive(false);
		PlayerPrefs.SetInt("restartCount" , 3);
		
		gameEnded = false;
		// The level goes on, so the blocks that EndGame added come out once; they are added at the
		// level's end.
		if(endDone)
			totalBlock = totalBlock - totalBlockcur;
		endDone = false;
		
		// Marks the continue as used, so the next game over offers continue only above 1500
		// points.
		ContinueCalled = true;
		
		heartLife = 1;
		CallHeartUI();
		
		CallGUI();
		
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Expects ikcube to be set, since it reads its position. The particle colour is set on the
	/// template before cloning, black in bonus mode and white otherwise.
	/// </summary>
	public void DestroyActiveBlock()
	{
		if(powerB)
		{
			ParticleSystem.MainModule p1 = destroyFx.GetComponent<ParticleSystem>().main;
			p1.startColor = Color.black;
		}
		else
		{
			ParticleSystem.MainModule p2 = destroyFx.GetComponent<ParticleSystem>().main;
			p2.startColor = Color.white;
		}
		
		GameObject fx = Instantiate(destroyFx , ikcube.transform.position , Quaternion.identity);
		
		Destroy(fx , 1.2f);

		if(filler != null)
			Destroy(filler);
		
		if(soundOn)
			ripe.PlayOneShot(destroyS , 1.0f);
		
		Destroy(ikcube);
	}
	
	/// <summary>
	/// Shows hearts for values 1 to 3. At 0 it ends the game and freezes time, and Update picks the
	/// panel next frame.
	/// </summary>
	public void CallHeartUI()
	{
		
		if(heartLife == 0)
		{
			timer = 0;
			gameEnded = true;
			Time.timeScale = 0;
			heart1UI.SetActive(false);
			heart2UI.SetActive(false);
			heart3UI.SetActive(false);
		}
		
			
		if(heartLife == 1)
		{
			heart1UI.SetActive(true);
			heart2UI.SetActive(false);
			heart3UI.SetActive(false);
		}

		if(heartLife == 2)
		{
			heart1UI.SetActive(true);
			heart2UI.SetActive(true);
			heart3UI.SetActive(false);
		}
		
		if(heartLife == 3)
		{
			heart1UI.SetActive(true);
			heart2UI.SetActive(true);
			heart3UI.SetActive(true);
		}
	}
	
	/// <summary>
	/// Ids outside 0 and 1 are ignored.
	/// </summary>
	public void powerTouched(int id)
	{
		switch(id)
		{
			case 0:
				powerSlow();
				break;
			
			case 1:
				powerBonus();
				break;
		}
	}
	
	#endregion
	
	/// <summary>
	/// Unity does not call FixedUpdate while timeScale is 0, so freezing time here also stops
	/// further checks until arrangeNewLevel. levelSet guards the same branch.
	/// </summary>
	void FixedUpdate()
	{
		
		if(!powerB)
		{
			if(!designUi.activeSelf)
				designUi.SetActive(true);
		}

			
		// The level is done when no design cells are left. AddDesignUi fills one cell per launch.
		if(totalBlockDesign - totalBlockcur <= 0 && !levelSet)
		{

			if(PlayGamesPlatform.Instance.localUser.authenticated)
			PlayGamesPlatform.Instance.ReportScore ((long)oscore + 1L, leaderboardID, (bool success) => {
			});

			// Shows the finished design from the bottom-left 9x9 area of its texture.
			oldLevelI.GetComponent<Image>().sprite = Sprite.Create(tex[descurlevel-1] , new Rect(0.0f , 0.0f , 9.0f , 9.0f), new Vector2(0,0));

		
			sl.maxValue = maxtimerM;
			
			Time.timeScale = 0;
			levelSet = true;
			
			// maxlevel grows only when the player is at the furthest level reached and at most
			// level 20, and never past the texture count.
			if(curlevel == maxlevel && curlevel <= 20)
			{
				maxlevel = maxlevel + 1;
				
				if(maxlevel > tex.Length)
				{
					maxlevel = tex.Length;
				}
				
				PlayerPrefs.SetInt("maxLevel" , maxlevel);
			}
			
			
			curlevel++;

			// The next design is texture 3 to 19 and is redrawn until it differs from the last
			// one.
			descurlevel = UnityEngine.Random.Range(3 , 20);
			
			if(descurlevel == predescurlevel)
			{
				bool found = false;
				while(!found)
				{
					descurlevel = UnityEngine.Random.Range(3 , 20);
				
					if(descurlevel != predescurlevel)
					{
						found = true;
					}
				}
			}
			
			predescurlevel = descurlevel;
			
			setLevelDifficulty();
			timerM = maxtimerM;
			
			// This level's launches join the stored lifetime total, and the level count starts
			// over.
			totalBlock = totalBlock + totalBlockcur;
			PlayerPrefs.SetInt("TotalBlock" , totalBlock);
			totalBlockcur = 0;
			
			SetDesignUi(descurlevel);
			
			panelNext.SetActive(true);

			// Resets motivf once it reaches 5, so the five messages cycle in order.
			if (motivf + 1 > motiv.Length)
				motivf = 0;

			nextLevelT.text = "Level " + curlevel + "\n " + motiv[motivf++];

			if(banner != null)
			{
				banner.Hide();
			}

			oldLevel.Play("levelDone");
			CallGUI();
		}
	}
	
	
	#region Public Methods
	public void playNextLevelAnim()
	{

		// The first time curlevel passes the number of designs, the congratulations panel replaces
		// the animation; playNextLevelAnimPro closes it and plays the animation.
		if(curlevel > tex.Length && !proShown)
		{
			proShown = true;
			panelCongo.SetActive(true);
		}
		else
			newLevel.Play("nextLevelT");
	}
	public void playNextLevelAnimPro()
	{	
		panelCongo.SetActive(false);
		
		newLevel.Play("nextLevelT");
	}
	/// <summary>
	/// Restarts time and clears levelSet, so FixedUpdate can detect the next completion.
	/// </summary>
	public void arrangeNewLevel()
	{
		if(banner != null)
		{
			banner.Show();
		}

		Time.timeScale = 1;
		panelNext.SetActive(false);
		
		levelSet = false;
	}
	#endregion

	#region BluePrints
	/// <summary>
	/// Picks maxDestroyT and maxtimerM by level band. Levels 19 to 20 and above 30 match no band
	/// and keep the values from the last call.
	/// </summary>
	public void setLevelDifficulty()
	{
		if(curlevel > 0 && curlevel <= 1)
		{
			maxDestroyT = 20;
			maxtimerM = 6;
		
			sl.maxValue = maxtimerM;
		}
		
	   if(curlevel > 1 && curlevel <= 2)
		{
			maxDestroyT = 30;
			maxtimerM = 5;
		
			sl.maxValue = maxtimerM;
		}
		
		     if(curlevel > 2 && curlevel <= 3)
		{
			maxDestroyT = 40;
			maxtimerM = 6;
		
			sl.maxValue = maxtimerM;
		}
		
		       if(curlevel > 3 && curlevel <= 4)
		{
			maxDestroyT = 50;
			maxtimerM = 5;
		
			sl.maxValue = maxtimerM;
		}
		
		         if(curlevel > 4 && curlevel <= 5)
		{
			maxDestroyT = 60;
			maxtimerM = 6;
		
			sl.maxValue = maxtimerM;
		}
		
		           if(curlevel > 5 && curlevel <= 6)
		{
			maxDestroyT = 70;
			maxtimerM = 5;
		
			sl.maxValue = maxtimerM;
		}
		
		if(curlevel > 6 && curlevel <= 8)
		{
			maxDestroyT = 80;
			maxtimerM = 6;
		
			sl.maxValue = maxtimerM;
		}
		
		
		
		if(curlevel > 8 && curlevel <= 10)
		{
			maxDestroyT = 100;
			maxtimerM = 5;
		
			sl.maxValue = maxtimerM;
		}
		
		
		if(curlevel > 10 && curlevel <= 12)
		{
			maxDestroyT = 120;
			maxtimerM = 5;
		
			sl.maxValue = maxtimerM;
		}
		
		if(curlevel > 12 && curlevel <= 14)
		{
			maxDestroyT = 140;
			maxtimerM = 5;
		
			sl.maxValue = maxtimerM;
		}
		
		if(curlevel > 14 && curlevel <= 16)
		{
			maxDestroyT = 160;
			maxtimerM = 5;
		
			sl.maxValue = maxtimerM;
		}
		
		if(curlevel > 16 && curlevel <= 18)
		{
			maxDestroyT = 180;
			maxtimerM = 4f;
		
			sl.maxValue = maxtimerM;
		}
		
		if(curlevel > 20 && curlevel <= 22)
		{
			maxDestroyT = 200;
			maxtimerM = 4f;
		
			sl.maxValue = maxtimerM;
		}
		
		if(curlevel > 22 && curlevel <= 24)
		{
			maxDestroyT = 220;
			maxtimerM = 4f;
		
			sl.maxValue = maxtimerM;
		}
		
		if(curlevel > 24 && curlevel <= 26)
		{
			maxDestroyT = 240;
			maxtimerM = 4f;
		
			sl.maxValue = maxtimerM;
		}
		
		if(curlevel > 26 && curlevel <= 28)
		{
			maxDestroyT = 260;
			maxtimerM = 4f;
		
			sl.maxValue = maxtimerM;
		}
		
		
		if(curlevel > 28 && curlevel <= 30)
		{
			maxDestroyT = 280;
			maxtimerM = 4f;
		
			sl.maxValue = maxtimerM;
		}
		
		
	}
	
	/// <summary>
	/// Casts a 2D ray from the camera through the screen point. It returns true only when the first
	/// collider hit has "Quad" in its name.
	/// </summary>
	public bool checkQuad(Vector2 tpos)
	{
		Ray ray = Camera.main.ScreenPointToRay(tpos);
      	RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity);
		
		if(hit)
		{
			if(hit.collider.gameObject.name.Contains("Quad"))
				return true;
			else
				return false;
		}
		else
			return false;
	}
	
	void CallGUI()
	{
		score.text = oscore.ToString("F0");
		scoreN.text = "+ " + tScore.ToString("F0");
		scoreMul.text = "x " + cubeCount;
		scoreCounter.text = (totalBlockDesign - totalBlockcur) + " Left";
		
		scoreP.text = oscore.ToString("F0");
		scoreB.text = bscore.ToString("F0");
		levelT.text = "Level " + curlevel;
	}	
	
	#endregion
	
	#region TouchCB
	
	/// <summary>
	/// The hint indicator shows when the target colour differs from tempColor, which FillTimerUI
	/// has just set to the selected swatch. The block starts grey with raw set until clickUp
	/// launches it, and colorID records the target at press time.
	/// </summary>
	void clickDown(Vector2 tpos)
	{
		
		if(ColorM.color != tempColor && !powerB)
			buttonIndi.SetActive(true);
			
		pressed = true;
		
		kcube.GetComponent<randomForce>().inMenuTut = false;
		kcube.GetComponent<randomForce>().auto = false;
		
		ikcube = Instantiate(kcube , new Vector3(tpos.x , tpos.y , 0) , Quaternion.identity);
		ikcube.GetComponent<randomForce>().colorID = ColorM.color;
		ikcube.GetComponent<randomForce>().touche = this;
		
		kcube.GetComponent<randomForce>().auto = true;

		ikcube.GetComponent<Renderer>().material.color = Color.gray;
		ikcube.GetComponent<randomForce>().raw = true;

		scoreN.enabled = true;
		scoreMul.enabled = true;

		if(powerB)
			tail.GetComponent<TrailRenderer>().startColor = Color.black;
		else
		{
			ColorUtility.TryParseHtmlString(color1[curID] , out tempColor);
			tail.GetComponent<TrailRenderer>().startColor = tempColor;
		}
		
		// The trail is parented to the block so it follows the drag, and clickUp destroys it.
		trailg = Instantiate(tail, new Vector3(tpos.x , tpos.y , 0) , Quaternion.identity);
		trailg.transform.parent = ikcube.transform;
		
		scoreNa.Play("scoreN");
	}
	
	/// <summary>
	/// The block moves through its Rigidbody2D, and the fill follows the same point.
	/// </summary>
	void clickPosition(Vector2 tpos)
	{
		if(ikcube != null)
		ikcube.GetComponent<Rigidbody2D>().MovePosition (tpos);

		if(filler != null)
			filler.transform.position = tpos;
	}
	
	/// <summary>
	/// Counts down in scaled time. At 0.01 or less it refills and costs a heart, so with maxtimerM
	/// at 6, about six seconds without a successful hold loses one.
	/// </summary>
	void MainTimer()
	{
		timerM = timerM - Time.deltaTime;
		
		if(timerM <= 0.01f)
		{
			timerM = maxtimerM;
			heartLife--;
			CallHeartUI();
		}
		
		sl.value = timerM;
	}
	
	/// <summary>
	/// Called each frame the press is held. tScore gains 10 per second while under cubeCount*2;
	/// with cubeCount 3 it stops once past 6, after about 0.6 s.
	/// </summary>
	void clickTimer()
	{
		timer += Time.deltaTime;
		
		if(tScore < (cubeCount*2))
		{
			CallGUI();
			tScore += Time.deltaTime * 10;
		}
		
		// The fill grows only when the selected swatch matches the target or in bonus mode. It
		// reaches full at 1 s of holding.
		if(filler != null && timer <= 1.1)
		{
			if(ColorM.color == tempColor || powerB)
				filler.GetComponent<Image>().fillAmount = timer;
		}
		
		
		// Once per press, after one second, a matching swatch refills the countdown and plays the
		// burst and sound.
		if(timer > 1 && bgnotified == false)
		{
			ColorUtility.TryParseHtmlString(color1[curID] , out tempColor);
			if(ColorM.color == tempColor || powerB)
			{
				timerM = maxtimerM;
				filler.GetComponent<Animator>().Play("fillerburst");
				
				if(soundOn)
					ripe.PlayOneShot(ripeS , 1);
			}
			
			bgnotified = true;
		}
	}

	/// <summary>
	/// Reports the score, stores a new best and shows the crown. This level's launches are added to
	/// totalBlock but not saved here; HidePanelContinue takes them back off on continue.
	/// </summary>
	void EndGame()
	{
		endDone = true;

		if(PlayGamesPlatform.Instance.localUser.authenticated)
			PlayGamesPlatform.Instance.ReportScore ((long)oscore + 1L, leaderboardID, (bool success) => {
			});
		
		if(oscore > bscore)
		{
			PlayerPrefs.SetFloat("BestScore" , oscore);
			bscore = oscore;
			print(bscore);
			CallGUI();
			crown.SetActive(true);
		}
		else
		{
			crown.SetActive(false);
		}

		totalBlock = totalBlock + totalBlockcur;
		
		if(banner != null)
		{
			banner.Hide();
		}
	}
	
	/// <summary>
	/// Ends a press in order: a wrong swatch outside bonus discards the block, a hold under one
	/// second discards it, a game over or missing block only resets the counters, and otherwise the
	/// block is launched.
	/// </summary>
	void clickUp()
	{
		pressed = false;
		bgnotified = false;
		scoreNa.Play("scoreNEx");
		Destroy(trailg);
		if(!curColor.Equals(color1[curID]) && !curColor.Equals(string.Empty) && !powerB)
		{				
			Destroy(ikcube);

			Destroy(filler);
	
			tScore = 0f;
			timer = 0;
			return;
		}

		if(timer < 1 && !gameEnded)
		{
			Destroy(ikcube);

			Destroy(filler);
	
			tScore = 0f;
			timer = 0;
			return;
		}

		if(gameEnded)
		{
			timer = 0;
			tScore = 0;
			return;
		}

		if(ikcube == null)
		{
			timer = 0;
			tScore = 0;
			return;
		}
		Destroy(filler, 0.5f);
		// The block takes the current target before a new one is drawn, so these steps must stay
		// in this order.
		ColorUtility.TryParseHtmlString(curColor , out tempColor);
		ikcube.GetComponent<Renderer>().material.color = tempColor;
		ikcube.GetComponent<randomForce>().itsColor = tempColor;
		curColor = color1.RandomItem();

		while (curColor.Equals(prevColor) || curColor.Equals(prevColor2))
			curColor = color1.RandomItem();

		ColorUtility.TryParseHtmlString(curColor , out tempColor);
		ColorM.color = tempColor;
		ColorMUI.color = tempColor;
		if (toggle)
			prevColor = curColor;
		else
			prevColor2 = curColor;

		toggle = !toggle;
		scoreAdd.Play("scoreAdd");
		
		// Bonus mode pays a flat 100; otherwise the hold's points are multiplied, so tScore 6 with
		// cubeCount 3 gives 18.
		if(powerB)
			oscore += 100;
		else
			oscore += tScore * cubeCount;
		
			timer = 0;
			tScore = 0;
			
		if(ikcube == null)
		return;

		// A press with no movement gets a random force instead of a directed one.
		if (dir == Vector2.zero)
			ikcube.GetComponent<randomForce>().addForceR();
		else
			ikcube.GetComponent<randomForce>().addForce(dir);

		ikcube.GetComponent<randomForce>().raw = false;

		cubeCount++;
		
		totalBlockcur++;
		
		AddDesignUi();
		
		CallGUI();
	}
	#endregion


	
	#region Colors
	/// <summary>
	/// Parses through the shared tempColor field, so every call overwrites it.
	/// </summary>
	private Color GetColor(string s)
	{	
			ColorUtility.TryParseHtmlString(s , out tempColor);
			return tempColor;
	}
	
	/// <summary>
	/// The selected swatch sits at y -670 and the other three at -640. Picking a swatch also hides
	/// the hint indicator.
	/// </summary>
	public void Cb1()
	{
		//Color1
		curID = 0;
		Vector3 n = color1UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 n1 = color2UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 n2 = color3UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 n3 = color4UI.GetComponent<RectTransform>().anchoredPosition;
		
		n1.y = n2.y = n3.y = -640;
		
		color2UI.GetComponent<RectTransform>().anchoredPosition = n1;
		color3UI.GetComponent<RectTransform>().anchoredPosition = n2;
		color4UI.GetComponent<RectTransform>().anchoredPosition = n3;
		
		n.y = -670;
		color1UI.GetComponent<RectTransform>().anchoredPosition = n;
		if(buttonIndi.activeInHierarchy)
			buttonIndi.SetActive(false);
		
	}
	
	/// <summary>
	/// Same layout as Cb1 with the second swatch selected.
	/// </summary>
	public void Cb2()
	{
		//Color2
		
		curID = 1;
		Vector3 n = color1UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 n1 = color2UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 n2 = color3UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 n3 = color4UI.GetComponent<RectTransform>().anchoredPosition;
		
		n.y = n2.y = n3.y = -640;
		
		color1UI.GetComponent<RectTransform>().anchoredPosition = n;
		color3UI.GetComponent<RectTransform>().anchoredPosition = n2;
		color4UI.GetComponent<RectTransform>().anchoredPosition = n3;
		
		n1.y = -670;
		color2UI.GetComponent<RectTransform>().anchoredPosition = n1;
		if(buttonIndi.activeInHierarchy)
			buttonIndi.SetActive(false);
	}
	
	/// <summary>
	/// Same layout as Cb1 with the third swatch selected.
	/// </summary>
	public void Cb3()
	{
		//Color3
		
		curID = 2;
		Vector3 n = color1UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 n1 = color2UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 n2 = color3UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 n3 = color4UI.GetComponent<RectTransform>().anchoredPosition;
		
		n.y = n1.y = n3.y = -640;
		
		color1UI.GetComponent<RectTransform>().anchoredPosition = n;
		color2UI.GetComponent<RectTransform>().anchoredPosition = n1;
		color4UI.GetComponent<RectTransform>().anchoredPosition = n3;
		
		n2.y = -670;
		color3UI.GetComponent<RectTransform>().anchoredPosition = n2;
		if(buttonIndi.activeInHierarchy)
			buttonIndi.SetActive(false);
	}
	
	/// <summary>
	/// Same layout as Cb1 with the fourth swatch selected.
	/// </summary>
	public void Cb4()
	{
		//Color4
		
		curID = 3;
		Vector3 n = color1UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 n1 = color2UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 n2 = color3UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 n3 = color4UI.GetComponent<RectTransform>().anchoredPosition;
		
		n.y = n1.y = n2.y = -640;
		
		color1UI.GetComponent<RectTransform>().anchoredPosition = n;
		color2UI.GetComponent<RectTransform>().anchoredPosition = n1;
		color3UI.GetComponent<RectTransform>().anchoredPosition = n2;
		
		n3.y = -670;
		color4UI.GetComponent<RectTransform>().anchoredPosition = n3;
		if(buttonIndi.activeInHierarchy)
			buttonIndi.SetActive(false);
	}
	#endregion
	
	#region Pause/Power/Design
	/// <summary>
	/// Toggles the pause flag that makes Update return early, and sets timeScale to match.
	/// </summary>
	public void PauseGame()
	{
		OnPause = !OnPause;
		
		if(OnPause)
			Time.timeScale = 0;
		else
			Time.timeScale = 1;
	}
	
	/// <summary>
	/// Update notices powerS on its next frame and schedules powerSlowReset.
	/// </summary>
	public void powerSlow()
	{
		powerS = true;
		Snow.SetActive(true);
	}
	
	public void powerSlowReset()
	{
		powerS = false;
		powerDone = false;
		Snow.SetActive(false);
	}
	
	/// <summary>
	/// Restores full hearts and a full countdown, then destroys the held block, so it expects
	/// ikcube to be set.
	/// </summary>
	public void powerLife()
	{
		heartLife = 3;
		timerM = maxtimerM;
		CallHeartUI();
		
		DestroyActiveBlock();
	}
	
	/// <summary>
	/// Hides the design grid; FixedUpdate shows it again only once powerB is false.
	/// </summary>
	public void powerBonus()
	{
		powerB = true;
		designUi.SetActive(false);
	}
	
	/// <summary>
	/// Restores normal music, the background, the target colour and the swatch colours that bonus
	/// mode replaced with black and white.
	/// </summary>
	public void powerBonusReset()
	{
		bgMusic.GetComponent<AudioSource>().clip = bgMNormal;
		bgMusic.GetComponent<AudioSource>().Play();
		
		powerB = false;
		powerDone = false;
		ColorUtility.TryParseHtmlString(color1BG , out tempColor);
		BG.color = tempColor;
		
		ColorUtility.TryParseHtmlString(curColor , out tempColor);
		ColorM.color = tempColor;
		ColorMUI.color = tempColor;
		
		color1UI.GetComponent<Image>().color = GetColor(color1[0]);
		color2UI.GetComponent<Image>().color = GetColor(color1[1]);
		color3UI.GetComponent<Image>().color = GetColor(color1[2]);
		color4UI.GetComponent<Image>().color = GetColor(color1[3]);
	}
	
	/// <summary>
	/// Walks the grid's children in order and maps each to a pixel with the rows flipped. Cell 0 (x
	/// 0, y 0) reads pixel 72, and cell 80 reads pixel 8. Only alpha exactly 1 counts as a design
	/// cell. The texture must be readable for GetPixels.
	/// </summary>
	public void SetDesignUi(int setlevel)
	{
		totalBlockDesign = 0;
		Color[] pix = tex[setlevel-1].GetPixels();
		
		int cell = 0;
		foreach (Transform child in designUi.transform)
		{
			int x = cell % 9;
			int y = cell / 9;
			int pixel = 72 - (9 * y) + x;
			cell++;
			if(pix[pixel].a == 1)
			{
				child.GetComponent<Image>().color = one;
				totalBlockDesign++;
			}
			else
			{
				child.GetComponent<Image>().color = zero;
			}
		}
	}

	/// <summary>
	/// Returns once launches exceed the design count. Otherwise it draws random cells from the 81
	/// until it finds one still set to one.
	/// </summary>
	public void AddDesignUi()
	{
		if ((totalBlockDesign - totalBlockcur) < 0)
			return;
		
		bool found = false;
		while (!found)
		{
			int o = UnityEngine.Random.Range(0 , 81);
			Transform child1 = designUi.transform.GetChild(o);
			
			if(child1.GetComponent<Image>().color == one)
			{
				child1.GetComponent<Image>().color = oneB;
				found = true;
			}
		}
		
	}
	
	public void SetIndicatorOff()
	{
		buttonIndi.SetActive(false);
	}
	#endregion
	
	#region Google Services

	/// <summary>
	/// Shows the leaderboard at once when signed in; otherwise it signs in first and shows the
	/// leaderboard only on success.
	/// </summary>
	public void OnShowLeaderBoard()
	{
		if(PlayGamesPlatform.Instance.IsAuthenticated())
			PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardID);
		else
		{
			PlayGamesPlatform.Instance.Authenticate((bool success) => 
			{
				if (success) 
				{
					print("Google Play Sign-In Success!");
					print ("Signed in as: " + Social.localUser.userName);
					PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardID);
				} 
				else
				{
					print("Google Play Sign-In Failed!");
				}
			});
		}
	}
	#endregion
	
	#region AdMob
	//AdCalls
	public void ShowBanner()
	{
		if(banner != null)
		{
			banner.Show();
		}
	}
	
	public void HideBanner()
	{
		if(banner != null)
		{
			banner.Hide();
		}
	}
	/// <summary>
	/// Requests a bottom smart banner right away; Start attaches its handlers afterwards.
	/// </summary>
	private void RequestBannerAd()
	{
		
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
		banner = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

		AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
		
		banner.LoadAd(request);
	}
	
	public void HandleAdLoaded(object sender, EventArgs args)
    {
		print("Banner Ad Loaded");
	}

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("Banner Ad Failed with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
		print("Banner Ad Opened");
	}

    public void HandleAdClosed(object sender, EventArgs args)
    {
       print("Banner Ad Closed");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("Banner Left Application");
    }
	
	/// <summary>
	/// Continues at once when either ad object is null. Otherwise it prefers the rewarded video and
	/// falls back to an interstitial that resumes play. If neither is loaded it shows two toasts
	/// and leaves the continue panel up.
	/// </summary>
	public void CallVideoAd()
	{
		if(this.rewardBasedVideo == null || this.interstitial == null)
		{
			HidePanelContinue();
			return;
		}
        else
        {
            if (this.rewardBasedVideo.IsLoaded())
            {
                print("Video Loaded");
                this.rewardBasedVideo.Show();
            }
            else if (this.interstitial.IsLoaded())
            {
                ShowInterstitial(true);
            }
            else
            {
                at.showToastOnUiThread("Failed to load Ad!");
                at.showToastOnUiThread("Try again after sometime!");
            }
        }
	}
	
	/// <summary>
	/// Detaches every handler, so the shared rewarded instance and the ad objects stop calling into
	/// this destroyed component.
	/// </summary>
	void OnDestroy()
	{
        if(this.rewardBasedVideo != null)
        {
		    this.rewardBasedVideo.OnAdLoaded -= this.HandleRewardBasedVideoLoaded;
		    this.rewardBasedVideo.OnAdFailedToLoad -= this.HandleRewardBasedVideoFailedToLoad;
		    this.rewardBasedVideo.OnAdOpening -= this.HandleRewardBasedVideoOpened;
		    this.rewardBasedVideo.OnAdStarted -= this.HandleRewardBasedVideoStarted;
		    this.rewardBasedVideo.OnAdRewarded -= this.HandleRewardBasedVideoRewarded;
		    this.rewardBasedVideo.OnAdClosed -= this.HandleRewardBasedVideoClosed;
		    this.rewardBasedVideo.OnAdLeavingApplication -= this.HandleRewardBasedVideoLeftApplication;
        }
        if(this.banner != null)
        {
		    this.banner.OnAdLoaded -= this.HandleAdLoaded;
		    this.banner.OnAdFailedToLoad -= this.HandleAdFailedToLoad;
		    this.banner.OnAdOpening -= this.HandleAdOpened;
		    this.banner.OnAdClosed -= this.HandleAdClosed;
		    this.banner.OnAdLeavingApplication -= this.HandleAdLeftApplication;
        }
        if(this.interstitial != null)
        {
		    this.interstitial.OnAdLoaded -= this.HandleOnAdLoaded;
		    this.interstitial.OnAdFailedToLoad -= this.HandleOnAdFailedToLoad;
		    this.interstitial.OnAdOpening -= this.HandleOnAdOpened;
		    this.interstitial.OnAdClosed -= this.HandleOnAdClosed;
		    this.interstitial.OnAdLeavingApplication -= this.HandleOnAdLeavingApplication;
        }
	}
	
	// VIDEO AD
	
	private void RequestRewardBasedVideo()
    {
		// Loads on the same RewardBasedVideoAd.Instance each time.
		print("Video Ad Requested");
        string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;
        AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
        this.rewardBasedVideo.LoadAd(request, adUnitId);
    }
	
	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        print("Reward Ad Loaded");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("Reward Ad Failed with message: " + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        print("Reward Ad opened");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        print("Reward Ad Started");
    }

    /// <summary>
    /// Stores 2 under "restartCount" and reloads both ad types. Closing without a reward does not
    /// continue the game.
    /// </summary>
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        print("Reward Ad Closed");
		PlayerPrefs.SetInt("restartCount" , 2);
        this.RequestRewardBasedVideo();
		this.RequestInterstitial();
    }

    /// <summary>
    /// A granted reward continues the game, then both ad types are reloaded.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
		HidePanelContinue();
		this.RequestRewardBasedVideo();
		this.RequestInterstitial();
        print("Rewarded");
    }

    /// <summary>
    /// Leaving the app from the video also continues the game.
    /// </summary>
    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
		HidePanelContinue();
        print("Reward Ad left Application");
    }
	
	// INTERSTITIAL
	
	private void RequestInterstitial()
    {
		// Replaces the interstitial with a new one, attaches its handlers and starts loading.
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

		if(this.interstitial != null)
			this.interstitial.Destroy();
        this.interstitial = new InterstitialAd(adUnitId);
        interstitial.OnAdLoaded += HandleOnAdLoaded;
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        interstitial.OnAdOpening += HandleOnAdOpened;
        interstitial.OnAdClosed += HandleOnAdClosed;
        interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplication;

        AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
		
        interstitial.LoadAd(request);
    }
	
	/// <summary>
	/// Allows the close and leave handlers to continue the game, and shows the ad only if it has
	/// loaded.
	/// </summary>
	public void ShowInterstitial()
	{
		allowResumeInterstitial = true;
		
		if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
	}
	
	public void ShowInterstitial(bool resumeGame)
	{
		allowResumeInterstitial = resumeGame;

		if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
	}
	
	/// <summary>
	/// Decides whether closing or leaving an interstitial calls HidePanelContinue.
	/// </summary>
	bool allowResumeInterstitial;
	
	public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        print("Interstitial Ad Loaded");
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("Interstitial Ad Failed with message: " + args.Message);
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        print("Interstitial Ad Opened");
    }

    /// <summary>
    /// Reloads both ad types after the interstitial closes, and continues the game when allowed.
    /// </summary>
    public void HandleOnAdClosed(object sender, EventArgs args)
    {
		this.RequestRewardBasedVideo();
		this.RequestInterstitial();
		if(allowResumeInterstitial)
			this.HidePanelContinue();
        print("Interstitial Ad Closed");
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
		if(allowResumeInterstitial)
			this.HidePanelContinue();
        print("Interstitial Ad Leaving Application");
    }

	#endregion
}
