/*
 * Runs a scripted five-step tutorial for spawning and launching colored blocks. Update turns each
 * touch or left-mouse press on an object whose name contains Quad into clickDown, then clickTimer
 * and clickPosition each frame while held, and clickUp on release. A hold longer than one second
 * made with the selected button (curID) matching the target color (curColor) colors the block and
 * throws it, and in steps 2 to 4 it also advances step. CallGUI, clickDown and clickUp swap the
 * hint texts for the current step, and the palette handlers Cb1 to Cb4 set curID, with Cb3 the
 * only way out of step 1. The shared scratch field tempColor carries the last parsed color from
 * one method to the next.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class tutorial : MonoBehaviour
{
	/// <summary>
	/// kcube is cloned on each press, color1UI to color4UI are the four palette buttons, and the
	/// heart objects display heartLife.
	/// </summary>
	public GameObject kcube, color1UI, color2UI, color3UI, color4UI, heart1UI, heart2UI, heart3UI, fillTimer;
	GameObject filler;
	public GameObject destroyFx;
	public Canvas canvas;
	string color1BG = "#111";
	/// <summary>
	/// Palette of four HTML colors. Index curID selects the chosen button's color, and after Start
	/// curColor always holds one of these entries.
	/// </summary>
	string[] color1 = { "#4885ed", "#f44336", "#f4c20d", "#3cba54" };
	string curColor = "", prevColor = "", prevColor2 = "";
	GameObject ikcube;
	public Slider sl;
	/// <summary>
	/// timerM counts down only in step 4. A successful hold refills it to 5, while running out
	/// refills it to maxtimerM and costs a heart.
	/// </summary>
	public float timerM = 5, maxtimerM = 8;
	Vector2 oldtpos, dir;
	Color tempColor;
	public Material BG, ColorM, ColorMUI;
	public bool pressed, endDone;
	public float timer;
	/// <summary>
	/// Stays -1 until a palette button is pressed. Because it indexes color1, no press may reach
	/// FillTimerUI or clickUp before then; checkQuad guarantees this by refusing every hit in step
	/// 1, and only Cb3 leaves step 1.
	/// </summary>
	int curID = -1;
	public Text step1, step2, step3, step4, step5;
	/// <summary>
	/// Tutorial progress from 1 to 5. Step 1 waits for Cb3, steps 2 to 4 each need one successful
	/// block, and step 5 shows the done button.
	/// </summary>
	int step = 1;
	public GameObject background, doneButton, step2burst, hand;
	public Animator power;


	void Start()
	{
		ripe = GetComponent<AudioSource>();
		at = GetComponent<androidToast>();
		listC = new List<GameObject>();
		// With this off, touches do not also raise mouse events, so the touch and mouse branches
		// of Update never both handle the same press.
		Input.simulateMouseWithTouches = false;
		kcube.GetComponent<randomForce>().inMenuTut = true;

		color1UI.GetComponent<Image>().color = GetColor(color1[0]);
		color2UI.GetComponent<Image>().color = GetColor(color1[1]);
		color3UI.GetComponent<Image>().color = GetColor(color1[2]);
		color4UI.GetComponent<Image>().color = GetColor(color1[3]);
		ColorUtility.TryParseHtmlString(color1BG, out tempColor);
		BG.color = tempColor;

		// The first target is the third palette color, which matches the Cb3 press that ends step
		// 1.
		curColor = color1[2];
		ColorUtility.TryParseHtmlString(color1[2], out tempColor);
		ColorM.color = tempColor;
		ColorMUI.color = tempColor;

		pressed = false;
		endDone = false;

		step1.gameObject.SetActive(true);
		step2.gameObject.SetActive(false);
		step2burst.SetActive(false);
		step3.gameObject.SetActive(false);
		hand.SetActive(true);
		step4.gameObject.SetActive(false);
		step5.gameObject.SetActive(false);
		background.SetActive(true);
		doneButton.SetActive(false);
	}


	/// <summary>
	/// Besides returning the color, this overwrites the shared tempColor.
	/// </summary>
	Color GetColor(string s){
		ColorUtility.TryParseHtmlString(s, out tempColor);
		return tempColor;
	}

	/// <summary>
	/// Each branch shows its own step's hint and hides the others; steps 4 and 5 both play the
	/// step4 animation on power.
	/// </summary>
	void CallGUI(){
		if (step == 2){
			step1.gameObject.SetActive(false);
			step2.gameObject.SetActive(true);
			step2burst.SetActive(true);
			power.Play("step2");
			step4.gameObject.SetActive(false);
		}

		if(step == 3){
			step1.gameObject.SetActive(false);
			step2.gameObject.SetActive(false);
			step2burst.SetActive(false);
			hand.SetActive(false);
			step3.gameObject.SetActive(true);
			step4.gameObject.SetActive(false);
		}

		if(step == 4){
			step1.gameObject.SetActive(false);
			step2.gameObject.SetActive(false);
			step2burst.SetActive(false);
			hand.SetActive(true);
			power.Play("step4");
			step3.gameObject.SetActive(false);
			step4.gameObject.SetActive(true);
		}

		if(step == 5){
			step1.gameObject.SetActive(false);
			step2.gameObject.SetActive(false);
			step2burst.SetActive(false);
			hand.SetActive(false);
			power.Play("step4");
			step3.gameObject.SetActive(false);
			step4.gameObject.SetActive(false);
			step5.gameObject.SetActive(true);
			background.SetActive(false);
			doneButton.SetActive(true);
		}
	}

	/// <summary>
	/// Example: starting from 5 at 60 fps, timerM drops about 0.0167 per frame and reaches 0.01
	/// after roughly 300 frames. It then resets to maxtimerM (8) and one heart is lost, and the
	/// slider mirrors timerM throughout.
	/// </summary>
	void MainTimer(){
		timerM -= Time.deltaTime;
		if (timerM <= 0.01f)
		{
			timerM = maxtimerM;
			heartLife--;
			CallHeartUI();
		}
		sl.value = timerM;
	}

	void Update()
	{
		// The countdown runs only during step 4.
		if (step == 4) MainTimer(); 

		if (Input.touchCount > 0)
		{
			// Only the first touch is tracked.
			Touch t = Input.GetTouch(0);

			if (t.phase == TouchPhase.Began)
			{
				if (!checkQuad(t.position))
				{
					// A press off the Quad clears ikcube and ends this frame's input handling,
					// which also skips the mouse branch below.
					ikcube = null;
					return;
				}

				FillTimerUI(t.position);
				Vector2 t1 = Camera.main.ScreenToWorldPoint(t.position);
				clickDown(t1);
				// dir is the world-space movement since the previous sample; at press time it is
				// measured from the last position of the previous press.
				dir = t1 - oldtpos;
				oldtpos = t1;
			}
			// Stationary counts as well as Moved, so a finger held still keeps the hold timer
			// running.
			if ((t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary) && pressed)
			{
				Vector2 t1 = Camera.main.ScreenToWorldPoint(t.position);
				clickTimer();
				clickPosition(t1);

				dir = t1 - oldtpos;
				oldtpos = t1;
			}
			if (t.phase == TouchPhase.Ended && pressed)
			{
				clickUp();
			}
		}

		//for mouse
		if (Input.GetMouseButtonDown(0))
		{
			if (!checkQuad(Input.mousePosition))
			{
				ikcube = null;
				return;
			}

			FillTimerUI(Input.mousePosition);
			Vector2 wspos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			clickDown(wspos);
			dir = wspos - oldtpos;
			oldtpos = wspos;
		}
		// Dragging the mouse off the Quad drops the ikcube reference, so the later clickUp can no
		// longer color, list or launch that block.
		if (Input.GetMouseButton(0) && pressed)
		{
			if (!checkQuad(Input.mousePosition))
			{
				ikcube = null;
				return;
			}

			Vector2 wspos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			clickTimer();
			clickPosition(wspos);
			dir = wspos - oldtpos;
			oldtpos = wspos;
		}
		if (Input.GetMouseButtonUp(0))
		{
			// A release is ignored only when it is both off the Quad and not holding a block.
			if (!checkQuad(Input.mousePosition) && !pressed) return;
			clickUp();
		}

	}

	/// <summary>
	/// Turns screen pixels into offsets from the screen center, and SetParent with
	/// worldPositionStays false keeps those values as the local position under canvas. Example: on
	/// a 1080 by 1920 screen, a touch at (540, 960) gives (0, 0). Screen.width / 2 uses integer
	/// division.
	/// </summary>
	void FillTimerUI(Vector2 tpos){
		// Tints the template with the selected button's color before cloning it, which also leaves
		// that color in tempColor for the comparison in clickTimer.
		ColorUtility.TryParseHtmlString(color1[curID], out tempColor);
		fillTimer.GetComponent<Image>().color = tempColor;
		fillTimer.GetComponent<Image>().fillAmount = 0;
		filler = Instantiate(fillTimer, new Vector3(tpos.x - Screen.width / 2, tpos.y - Screen.height / 2, 0), Quaternion.identity);
		filler.transform.SetParent(canvas.transform, false);
		// Moves the filler four places earlier among the canvas children, so the four siblings
		// after it draw over it.
		filler.transform.SetSiblingIndex(filler.transform.GetSiblingIndex() - 4);
	}

	/// <summary>
	/// Example: losing the last heart sets heartLife to 0. The first branch resets it to 3, clears
	/// cubeCount and hides all hearts, and then the heartLife == 3 branch below shows all three
	/// again in the same call.
	/// </summary>
	void CallHeartUI()
	{
		if (heartLife == 0)
		{
			heartLife = 3;
			cubeCount = 0;
			heart1UI.SetActive(false);
			heart2UI.SetActive(false);
			heart3UI.SetActive(false);
		}
		if (heartLife == 1)
		{
			heart1UI.SetActive(true);
			heart2UI.SetActive(false);
			heart3UI.SetActive(false);
		}
		if (heartLife == 2)
		{
			heart1UI.SetActive(true);
			heart2UI.SetActive(true);
			heart3UI.SetActive(false);
		}
		if (heartLife == 3)
		{
			heart1UI.SetActive(true);
			heart2UI.SetActive(true);
			heart3UI.SetActive(true);
		}
	}


	public bool checkQuad(Vector2 tpos)
	{
		// Step 1 refuses every press until Cb3 is pressed.
		if (step == 1) return false;
		Ray ray = Camera.main.ScreenPointToRay(tpos);

		// Casts along the camera ray in 2D and accepts only a hit whose GameObject name contains
		// Quad.
		RaycastHit2D hit2D = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity);
		if (hit2D)
		{
			if (hit2D.collider.gameObject.name.Contains("Quad")) return true;
			else return false;
		}
		else return false;
	}

	void clickDown(Vector2 tpos)
	{
		// The current step's hint stays hidden while a block is held, and clickUp shows it again.
		if (step == 2){
			step2.gameObject.SetActive(false);
			step2burst.SetActive(false);
			hand.SetActive(false);
		}else if(step == 3){
			hand.SetActive(false);
			step3.gameObject.SetActive(false);
		}else if(step == 4){
			step4.gameObject.SetActive(false);
		}


		pressed = true;
		// auto is false on kcube only while it is being cloned, and is set back to true right
		// after.
		kcube.GetComponent<randomForce>().auto = false;
		ikcube = Instantiate(kcube, new Vector3(tpos.x, tpos.y, 0), Quaternion.identity);
		// The new block records the target color at press time and stays gray and raw until
		// clickUp colors and launches it; tutoriale hands it this component.
		ikcube.GetComponent<randomForce>().colorID = ColorM.color;
		kcube.GetComponent<randomForce>().auto = true;
		ikcube.GetComponent<Renderer>().material.color = Color.gray;
		ikcube.GetComponent<randomForce>().raw = true;
		ikcube.GetComponent<randomForce>().inMenuTut = true;
		ikcube.GetComponent<randomForce>().tutoriale = this;
	}

	void clickPosition(Vector2 tpos)
	{
		if (ikcube != null){
			// MovePosition moves the held block through its Rigidbody2D rather than through its
			// transform.
			ikcube.GetComponent<Rigidbody2D>().MovePosition(tpos);
		}

		if (filler != null){
			// The filler follows the same world point as the block.
			filler.transform.position = tpos;
		}
	}

	public void DestroyActiveBlock(){
		Destroy(ikcube);
	}

	public bool bgnotified;
	AudioSource ripe;

	void clickTimer()
	{
		// timer measures the current hold in seconds and is reset only by clickUp.
		timer += Time.deltaTime;

		// The ring fills only while the target color ColorM equals tempColor, which FillTimerUI
		// set to the selected button's color. timer is used directly as the fill fraction, so the
		// ring is full after about one second.
		if (filler != null && timer <= 1.1 && ColorM.color == tempColor)
		{
			filler.GetComponent<Image>().fillAmount = timer;
		}

		// bgnotified makes this block run once per hold; clickUp clears it.
		if (timer > 1f && !bgnotified)
		{
			ColorUtility.TryParseHtmlString(color1[curID], out tempColor);
			// On a color match the hold succeeds: timerM refills to 5, the filler plays its burst
			// and the audio source plays.
			if (ColorM.color == tempColor)
			{
				timerM = 5;
				filler.GetComponent<Animator>().Play("fillerburst");
				ripe.Play();

			}
			bgnotified = true;
		}
	}

	List<GameObject> listC;
	private androidToast at;
	public int heartLife = 3, cubeCount;

	/// <summary>
	/// Destroys every block that clickUp added, then resets the list and cubeCount.
	/// </summary>
	void DeleteAllCubes()
	{
		foreach (GameObject go in listC)
		{
			Destroy(go);
		}
		listC = new List<GameObject>();
		cubeCount = 0;
	}

	public bool toggle;

	public Animator anim;

	void clickUp()
	{
		// Clearing pressed stops the hold branches in Update, and the current step's hint
		// reappears.
		pressed = false;
		bgnotified = false;
		if (step == 2){
			step2.gameObject.SetActive(true);
			step2burst.SetActive(true);
			hand.SetActive(true);
		}else if(step == 3){
			hand.SetActive(false);
			step3.gameObject.SetActive(true);
		}else if(step == 4){
			step4.gameObject.SetActive(true);
		}

		// A block made with the wrong button is discarded with a toast, however long it was held.
		if (!curColor.Equals(color1[curID]) && !curColor.Equals(""))
		{
			at.showToastOnUiThread("match the buttons!");
			Destroy(ikcube);
			Destroy(filler);
			timer = 0;
			return;
		}

		// Holds shorter than one second discard both the block and the filler.
		if (timer < 1f)
		{
			Destroy(ikcube);
			Destroy(filler);
			timer = 0;
			return;
		}

		if (ikcube == null)
		{
			timer = 0;
			return;
		}

		// After a successful hold the filler is removed half a second later instead of at once.
		Destroy(filler, 0.5f);

		// The block takes the current target color before step and curColor change below.
		ColorUtility.TryParseHtmlString(curColor, out tempColor);
		ikcube.GetComponent<Renderer>().material.color = tempColor;
		ikcube.GetComponent<randomForce>().itsColor = tempColor;

		listC.Add(ikcube);

		// Only steps 2 to 4 advance; from step 5 on, successful blocks are still launched but
		// change nothing else. Trace: going from step 2 to 3 sets the target to color1[1] (Cb2's
		// button), from 3 to 4 to color1[3] (Cb4's button), and from 4 to 5 shows the done button.
		if (step == 2 || step == 3 || step == 4)
		{
			step++;
		}

		if(step == 3){
			curColor = color1[1];
			CallGUI();
		}

		if(step == 4){
			curColor = color1[3];
			CallGUI();
		}

		if (step == 5)
		{
			CallGUI();
		}


		// ColorM and ColorMUI follow the new target, which clickDown and clickTimer compare
		// against.
		ColorUtility.TryParseHtmlString(curColor, out tempColor);
		ColorM.color = tempColor;
		ColorMUI.color = tempColor;

		timer = 0;
		if (ikcube == null) return;

		// A pointer that did not move leaves dir at zero, so the block gets addForceR instead of
		// addForce along the last movement.
		if (dir == Vector2.zero) ikcube.GetComponent<randomForce>().addForceR();
		else ikcube.GetComponent<randomForce>().addForce(dir);

		ikcube.GetComponent<randomForce>().raw = false;
		cubeCount++;
	}

	//colors
	public void Cb1()
	{
		// Each palette handler sets curID, lowers the chosen button to y -670 and returns the
		// other three to y -640, 30 units higher.
		curID = 0;
		Vector3 p1 = color1UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 p2 = color2UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 p3 = color3UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 p4 = color4UI.GetComponent<RectTransform>().anchoredPosition;
		p2.y = -640; p3.y = -640; p4.y = -640;
		color2UI.GetComponent<RectTransform>().anchoredPosition = p2;
		color3UI.GetComponent<RectTransform>().anchoredPosition = p3;
		color4UI.GetComponent<RectTransform>().anchoredPosition = p4;
		p1.y = -670;
		color1UI.GetComponent<RectTransform>().anchoredPosition = p1;
	}
	public void Cb2()
	{
		curID = 1;
		Vector3 p1 = color1UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 p2 = color2UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 p3 = color3UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 p4 = color4UI.GetComponent<RectTransform>().anchoredPosition;
		p1.y = -640; p3.y = -640; p4.y = -640;
		color1UI.GetComponent<RectTransform>().anchoredPosition = p1;
		color3UI.GetComponent<RectTransform>().anchoredPosition = p3;
		color4UI.GetComponent<RectTransform>().anchoredPosition = p4;
		p2.y = -670;
		color2UI.GetComponent<RectTransform>().anchoredPosition = p2;
	}
	public void Cb3()
	{
		curID = 2;
		Vector3 p1 = color1UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 p2 = color2UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 p3 = color3UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 p4 = color4UI.GetComponent<RectTransform>().anchoredPosition;
		p1.y = -640; p2.y = -640; p4.y = -640;
		color1UI.GetComponent<RectTransform>().anchoredPosition = p1;
		color2UI.GetComponent<RectTransform>().anchoredPosition = p2;
		color4UI.GetComponent<RectTransform>().anchoredPosition = p4;
		p3.y = -670;
		color3UI.GetComponent<RectTransform>().anchoredPosition = p3;
		// Only Cb3 advances out of step 1. At later steps, CallGUI just reapplies the current
		// step's hints and replays any animation.
		if (step == 1) step++;
		CallGUI();
	}
	public void Cb4()
	{
		curID = 3;
		Vector3 p1 = color1UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 p2 = color2UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 p3 = color3UI.GetComponent<RectTransform>().anchoredPosition;
		Vector3 p4 = color4UI.GetComponent<RectTransform>().anchoredPosition;
		p1.y = -640; p2.y = -640; p3.y = -640;
		color1UI.GetComponent<RectTransform>().anchoredPosition = p1;
		color2UI.GetComponent<RectTransform>().anchoredPosition = p2;
		color3UI.GetComponent<RectTransform>().anchoredPosition = p3;
		p4.y = -670;
		color4UI.GetComponent<RectTransform>().anchoredPosition = p4;
	}

	public void donePressed(){
		at.showToastOnUiThread("Tutorial Available in Game Menu!");
		PlayerPrefs.SetInt("firstRun", 0);
		SceneManager.LoadScene("MainMenu");	
	}


}
