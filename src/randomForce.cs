/*
 * Moves a 2D body at a constant speed. Auto bodies pick a random direction, colour and lifetime.
 * Raw bodies report collisions to touche or tutoriale. FixedUpdate applies touche's powerB flag
 * (black colour) and powerS flag (freeze) to non-raw bodies.
 */
using UnityEngine;

public class randomForce : MonoBehaviour {
    public float speed = 2;
    public bool auto = true;
    public Color colorID = Color.clear;
    private Vector2 rand;
    private string[] color1 = new string[]{"#00B8FF", "#FF4F87", "#F8DD01", "#FFFFFF"};
    private Rigidbody2D rb;
    private bool done = false, coolDown;
    public bool raw;
    private int maxDestroyT;
    public bool inMenuTut = false;
    public Color itsColor;
    public touch touche;public tutorial tutoriale;
    void Start()
    {
        // Without touche, maxDestroyT stays 0, so a non-auto body outside the tutorial is
        // destroyed at once.
        if (touche != null){maxDestroyT = touche.maxDestroyT;}
        rb = GetComponent<Rigidbody2D>();
        if (auto) {
            addForceR();
            // The integer Random.Range excludes its upper bound, so the index is 0 to 3.
            ColorUtility.TryParseHtmlString(color1[Random.Range(0,4)], out colorID);
            gameObject.GetComponent<Renderer>().material.color = colorID;
            itsColor = colorID;
            // Lifetime is a whole number of seconds from 20 to 99.
            if (!inMenuTut){Destroy(gameObject, Random.Range(20, 100));}
        }
        else {if (!inMenuTut){Destroy(gameObject, maxDestroyT);}}
    }
    public void addForceR()
    {
         rand = new Vector2(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f,1.0f));
         rb.velocity = rand.normalized * speed;
    }
    public void addForce(Vector2 dir)
    {
         rand = dir;
         rb.velocity = rand.normalized * speed;
    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        // This tutorial path runs before the cooldown and touche checks.
        if (inMenuTut && raw){tutoriale.DestroyActiveBlock();Vibration.Vibrate(400);}
        if (raw) {
            // coolDown blocks repeat reports until coolDownF clears it one second later.
            if (coolDown){return;}
            if (touche == null) {return;}
            touche.DestroyActiveBlock();
            touche.bgnotified = true;
            if (PlayerPrefs.GetInt("Vibration", 1) == 1) 
            Vibration.Vibrate(200);
            coolDown = true;
            Invoke("coolDownF", 1);
        }
    }
    void coolDownF(){
        coolDown = false;
    }

    void FixedUpdate() {
      if (raw || touche == null) {
        if (!rb.simulated) {rb.simulated = true;}
        return;
      }
      // A stopped body normalizes to zero, so it gets a fresh random direction.
      if (rb.velocity.normalized == new Vector2(0f,0f)) {
        addForceR();
      }
      // Rescales every step so collisions never change the speed.
      rb.velocity = speed * (rb.velocity.normalized);
      if (touche.powerB){gameObject.GetComponent<Renderer>().material.color = Color.black;}
      else if (gameObject.GetComponent<Renderer>().material.color != itsColor) {
          gameObject.GetComponent<Renderer>().material.color = itsColor;
      }
      // While powerS is set, the body leaves the simulation and rejoins when the flag clears.
      if (touche.powerS){rb.simulated = false;}
      else if (!rb.simulated) {rb.simulated = true;}
    }
    void OnDestroy(){
        if (!raw) {
            if (touche == null) {return;}
            // Only non-raw bodies count toward cubeCount.
            touche.cubeCount--;
        }
    }
}
