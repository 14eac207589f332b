/*
 * Controls one player character in a charge-and-hop game. Awake loads the selected character's
 * animated model and voice clips, and Start caches scene objects and starts the first charge.
 * While the global state is GamePlay, Update works the input: holding the mouse raises Speed, and
 * releasing it rounds Speed to whole MIN_SPEED steps and pushes the rigidbody forward. Falling
 * below the water line drowns the character. OnCollisionEnter ends the jump, snaps z, scores, and
 * sends obstacle tags to GameOver. GameOver plays the death effects once, then takes a screenshot
 * and asks the GameController for the replay screen; Revive and Reset restore play.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class MyCharacterController : MonoBehaviour
{
    /// <summary>
    /// Gates every mouse branch in Update. Elephantdead and the turtle death clear it; Reset and
    /// Revive set it again.
    /// </summary>
    private bool canControl = true;
    public Camera mainCam;
    /// <summary>
    /// Latches inside GameOver so death effects run once. Reset and Revive clear it.
    /// </summary>
    private bool gameOver;
    private bool spawnedElephant;
    /// <summary>
    /// Keeps the water splash to one play per fall. Revive clears it for the next attempt.
    /// </summary>
    private bool waterVFXPlayed;

    /// <summary>
    /// Charge level. It starts at MIN_SPEED / 2, grows while the mouse is held, and becomes the
    /// forward force on release.
    /// </summary>
    public float Speed;
    public Animation myAnimations;

    private string charName;
    private float time;
    /// <summary>
    /// True while a charge builds. Clearing it with Speed above zero makes Update launch a jump on
    /// that same frame.
    /// </summary>
    private bool poweringUp;
    /// <summary>
    /// True from launch until the next collision. It blocks new charges and enables the water
    /// check.
    /// </summary>
    private bool jumping;
    private Transform myTransform;

    //char transforms
    private Transform charTransform;

    /// <summary>
    /// Spawn position. It is the origin for score distance and the target for Reset.
    /// </summary>
    private Vector3 initPos;
    private Quaternion initRotation;
    /// <summary>
    /// Position of the last platform landing, or the spawn position before any landing. Revive
    /// returns the character here.
    /// </summary>
    private Vector3 lastPos;

    private UIProgressBar speedIndicator;
    private GameController gameCtrl;
    /// <summary>
    /// Whole MIN_SPEED steps in the current jump. More than 4 selects the long jump sound.
    /// </summary>
    private int jumpSteps;
    private IsomatricCamera cam;
    private Thinksquirrel.Utilities.CameraShake camShake;

    /// <summary>
    /// Force per jump step. A charge starts at half of it, i.e. 31.
    /// </summary>
    private float MIN_SPEED = 62;
    /// <summary>
    /// Both the speed cap and the charge rate per second. Charging from 31 to 434 at 434 per second
    /// takes about 0.93 s.
    /// </summary>
    private float MAX_SPEED = 434;

    /// <summary>
    /// Only y is read. Below 0.75 during a jump counts as entering water, and below -4.25 counts as
    /// drowning.
    /// </summary>
    private Vector3 ground_level = new Vector3(0.0f, 0.75f, 0.0f);

    //vfx effect
    private ParticleSystem water_splash;

    private ParticleSystem pit_splash;
    //Sfx audio
    public List<AudioClip> characterSpecificAudioSFX = new List<AudioClip>();

    /// <summary>
    /// Replaced in CharacterSpecificSFX when the character name matches. GameOver plays it only if
    /// it is non-null.
    /// </summary>
    public AudioClip characterDeathSFX = new AudioClip();

    /// <summary>
    /// Moved to the death spot and animated in GameOver.
    /// </summary>
    private GameObject soul;

    /// <summary>
    /// Prefab loaded in Awake. elephantObject holds the spawned copy so Revive can destroy it.
    /// </summary>
    private GameObject elephant;
    private GameObject elephantObject;

    /// <summary>
    /// Builds the visible character. It loads the prefab named by Globals.SelectedCharacter from
    /// Resources/Characters and parents it under the "Character" child. It then turns the model 180
    /// degrees and loads its voice clips. This runs before Start, so myAnimations is set before the
    /// first Update.
    /// </summary>
    private void Awake()
    {
        elephant = Resources.Load("prefabs/Elephant") as GameObject;

        mainCam = GameObject.Find("Main Camera").camera;

        // Initial Un Animated Character Is There In The Scene.
        //   (char_name_A part.)

        charTransform = transform.Find("Character").transform;

        //instantiates animated character prefab
        // (char_name_AA part"

        GameObject currentChar = (GameObject)(Instantiate(Resources.Load("Characters/" + Globals.SelectedCharacter
            )));

        //setting animated prefab as the child of the character (char_name_A)

        currentChar.transform.parent = charTransform;
        // Zero local position and unit scale keep the model on charTransform's pivot, whatever
        // transform the prefab was saved with.
        currentChar.transform.localPosition = Vector3.zero;
        currentChar.transform.localScale = Vector3.one;
        currentChar.transform.Rotate(new Vector3(0, 180, 0));
        myAnimations = currentChar.GetComponentInChildren<Animation>();

        // Only direct children of the model are checked. Renderers nested deeper keep their shadow
        // setting.
        for (int i = 0; i < currentChar.transform.childCount; i++)
        {
            if (currentChar.transform.GetChild(i).renderer)
            {
                currentChar.transform.GetChild(i).renderer.receiveShadows = false;
            }
        }

        // characters specific audio sfx.

        CharacterSpecificSFX();
    }

    /// <summary>
    /// Caches scene objects found by name, which must exist in the scene, and records the spawn
    /// pose for Reset and scoring.
    /// </summary>
    private void Start()
    {
        myTransform = transform;
        initPos = myTransform.position;
        initRotation = myTransform.rotation;
        lastPos = myTransform.position;
        cam = GameObject.Find("IsomatricCamera").GetComponent<IsomatricCamera>();
        gameCtrl = GameObject.Find("UI").GetComponent<GameController>();
        speedIndicator = myTransform.Find("speed_indicator").GetComponent<UIProgressBar>();
        water_splash = GameObject.Find("WaterSplashVFX").GetComponent<ParticleSystem>();
        pit_splash = GameObject.Find("PitSplashVFX").GetComponent<ParticleSystem>();
        soul = GameObject.Find("Soul");

        // The shake component is on the isometric camera's first child, not on the camera itself.
        camShake = cam.transform.GetChild(0).GetComponent<Thinksquirrel.Utilities.CameraShake>();

        // The game begins already charging at Speed 31. A release with no hold gives 31 / 62 =
        // 0.5, which Convert.ToInt32 rounds to 0, so the result is a straight-up hop.
        poweringUp = true;
        Speed = MIN_SPEED / 2.0f;

        // schedule a randon sfx play.
        Invoke("PlayCharacterSpecificSFX", Random.Range(12f, 15f));
    }

    /// <summary>
    /// Runs the water check, the charge, the launch and the idle fallback, in that order. The order
    /// matters because a charge that hits the cap launches on the same frame.
    /// </summary>
    private void Update()
    {
        // Input and the water check stop outside GamePlay, including the ScreenShot state set by
        // TakeScreenShot.
        if (Globals.eGameState != eGameState.GamePlay)
        {
            return;
        }

        if (jumping)
        {
            // Below ground level mid-jump, forward velocity is zeroed so the character sinks
            // straight down while gravity still acts.
            if (myTransform.position.y < ground_level.y)
            {
                Vector3 velocity = rigidbody.velocity;
                velocity.z = 0.0f;

                rigidbody.velocity = velocity;

                // The flag stops the splash from restarting every frame while the character sinks.
                if (!water_splash.isPlaying && !waterVFXPlayed)
                {
                    waterVFXPlayed = true;

                    // position the water_splash particle vfx.
                    water_splash.transform.position = myTransform.position - new Vector3(0.0f, 1.0f, 0.0f);
                    // play the particle effect.
                    water_splash.Play();
                    AudioManager.Play("watersplash");
                }
            }
        }

        //Dies in water
        if(myTransform.position.y < ground_level.y - 5.0f)
        {
            rigidbody.useGravity = false;
            GameOver("drown");
            return;
        }

        //mouse is down
        if (Input.GetMouseButtonDown(0) && !poweringUp && canControl && !jumping)
        {
            //input not on ui
            if (Input.mousePosition.y < Screen.height * 0.9f)
            {
                poweringUp = true;
                Speed = MIN_SPEED / 2.0f;
                myAnimations.Play("anticipate");
            }
        }

        if (Input.GetMouseButton(0) && poweringUp && canControl && !jumping && !gameOver)
        {
            //Increase speed
            Speed += Time.deltaTime * MAX_SPEED;
            if (Speed >= MAX_SPEED)
            {
                Speed = MAX_SPEED;
                poweringUp = false;
            }
            //UI Indicator
            speedIndicator.Value = Speed / MAX_SPEED;
            if (!myAnimations.IsPlaying("anticipate"))
            {
                myAnimations.Play("anticipate");
            }
        }

        //releasing mouse
        if (Input.GetMouseButtonUp(0) && canControl && !gameOver)
        {
            poweringUp = false;
        }

        //If not powering up = releasing the input
        if (!poweringUp && Speed > 0)
        {
            jumpSteps = (System.Convert.ToInt32(Speed / MIN_SPEED));
            Speed = jumpSteps * MIN_SPEED;
            // The vertical push is a fixed 200 and only the forward part grows with the charge. It
            // is applied once, as a single-frame force.
            rigidbody.AddForce(new Vector3(0, 200, Speed));
            Speed = 0;
            jumping = true;
            myAnimations.Play("takeoff");
            if (jumpSteps > 4)
            {
                AudioManager.Play("jump_long");
            }
            else
            {
                AudioManager.Play("jump");
            }
            speedIndicator.Value = 0.0f;
        }

        // Falls back to idle whenever the takeoff, landing or anticipate clip has finished.
        if (!myAnimations.isPlaying)
        {
            myAnimations.Play("idle");
        }
    }

    /// <summary>
    /// Handles every contact. It stops motion and snaps z to a whole unit, ends any jump with a
    /// score, then acts on the other object's tag.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {

        rigidbody.velocity = Vector3.zero;

        Vector3 pos = myTransform.position;
        // Convert.ToInt32 rounds to the nearest whole number, ties to even. So 12.6 becomes 13 and
        // 12.5 becomes 12, keeping landings on whole units.
        pos.z = System.Convert.ToInt32(pos.z);
        myTransform.position = pos;

        if (jumping)
        {
            jumping = false;
            myAnimations.Play("landing");

            // Passes the snapped distance from spawn. For example, landing at z 13 from a spawn at
            // z 0 passes 13.
            gameCtrl.AddScore((Mathf.CeilToInt(myTransform.position.z) - (int)initPos.z));
        }

        // Tags not listed here only stop and snap the character.
        switch (collision.transform.tag)
        {
            case "platform":
                // Only platform landings move the revive point and the camera's saved position.
                lastPos = myTransform.position;
                cam.SaveLastPos(lastPos.z);
                break;

            case "shark":
                camShake.Shake();
                // Parenting the model to the obstacle makes it follow that obstacle. GameOver then
                // poses it in the obstacle's local space.
                charTransform.parent = collision.transform;
                GameOver("shark");
                break;

            case "cargofront":
                camShake.Shake();
                charTransform.parent = collision.transform;
                GameOver("cargofront");
                break;

            case "cargoright":
                camShake.Shake();
                charTransform.parent = collision.transform;
                GameOver("cargoright");
                break;

            case "cargoleft":
                camShake.Shake();
                charTransform.parent = collision.transform;
                GameOver("cargoleft");
                break;

            case "crocodile":
                camShake.Shake();
                charTransform.parent = collision.transform;
                GameOver("crocodile");
                break;

            case "pit":
                // The pit does not take the model, so the character stays where it landed.
                GameOver("pit");
                break;

            case "hippo":
                camShake.Shake();
                charTransform.parent = collision.transform;
                GameOver("hippo");
                break;
        }
    }

    /// <summary>
    /// Sets the ScreenShot state, which freezes Update. It then waits for end of frame so
    /// ReadPixels copies the finished frame into Globals.ScreenShotTexture.
    /// </summary>
    private IEnumerator TakeScreenShot()
    {
        Globals.eGameState = eGameState.ScreenShot;
        gameCtrl.EnableGameState();
        //wait till the current window is rendered
        yield return new WaitForEndOfFrame();
        //create an empty texture
        int width = Screen.width;
        int height = Screen.height;
        // The previous run's screenshot is freed before it is replaced.
        Destroy(Globals.ScreenShotTexture);
        Globals.ScreenShotTexture = new Texture2D(width, height, TextureFormat.RGB24, false);
        //read the screen buffer
        Globals.ScreenShotTexture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        // Apply uploads the copied pixels. RGB24 without mipmaps keeps no alpha.
        Globals.ScreenShotTexture.Apply();
    }

    /// <summary>
    /// Runs death effects once per life. It plays a chance of the death voice, places the soul and
    /// starts the screenshot. The deathType case then poses or hides the model, plays a sound,
    /// freezes physics and asks for the replay screen after 1.5 s.
    /// </summary>
    public void GameOver(string deathType, Transform obstacle = null)
    {
        if (!gameOver)
        {
            const int MAX_SFX_PROB_VAL = 5;
            const int MIN_SFX_PROB_VAL = 3;

            if (Globals.SFXSetting == eToggle.ENABLED && characterDeathSFX)
            {


                // The integer Random.Range excludes its maximum, so prob is 0 to 4. Values 3 and 4
                // pass, a 2-in-5 chance.
                int prob = Random.Range(0, MAX_SFX_PROB_VAL);

                if (prob >= MIN_SFX_PROB_VAL)
                {
                    audio.PlayOneShot(characterDeathSFX);
                }
            }

            soul.transform.position = myTransform.position;
            soul.animation.Play();

            //start screenshutour routine
            StartCoroutine(TakeScreenShot());

            // Each case sets gameOver itself. An unknown deathType only logs and leaves gameOver
            // false, so a later call can still run all the effects.
            switch (deathType)
            {
                case "shark":
                    gameOver = true;
                    // Local values are read in the shark's space, because OnCollisionEnter has
                    // already reparented the model.
                    charTransform.localPosition = new Vector3(0.6f, -0.22f, 0.0f);
                    charTransform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
                    AudioManager.Play("sharkbite");
                    speedIndicator.gameObject.SetActive(false);
                    rigidbody.velocity = Vector3.zero;
                    rigidbody.useGravity = false;
                    collider.enabled = false;
                    gameCtrl.ShowReplay(1.5f);
                    break;

                case "elephant":
                    gameOver = true;
                    // Sets the body to y 0.85 and squashes the model flat (y scale 0.2).
                    myTransform.position = new Vector3(myTransform.position.x, 0.85f, myTransform.position.z);
                    charTransform.localPosition = Vector3.zero;
                    charTransform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                    charTransform.localScale = new Vector3(1.5f, 0.2f, 1.5f);
                    AudioManager.Play("cargohit");
                    speedIndicator.gameObject.SetActive(false);
                    collider.enabled = false;
                    rigidbody.velocity = Vector3.zero;
                    rigidbody.useGravity = false;
                    gameCtrl.ShowReplay(1.5f);
                    break;

                case "cargofront":
                    gameOver = true;
                    charTransform.localPosition = new Vector3(-0.047f, charTransform.localPosition.y, -0.5f);
                    charTransform.localEulerAngles = new Vector3(0.0f, 270.0f, 285.0f);
                    charTransform.localScale = new Vector3(3.0f, 3.0f, 0.2f);
                    AudioManager.Play("cargohit");
                    speedIndicator.gameObject.SetActive(false);
                    collider.enabled = false;
                    rigidbody.velocity = Vector3.zero;
                    rigidbody.useGravity = false;
                    gameCtrl.ShowReplay(1.5f);
                    break;

                case "cargoleft":
                    gameOver = true;
                    charTransform.localPosition = new Vector3(charTransform.localPosition.x, charTransform.localPosition.y, -0.5f);
                    charTransform.localEulerAngles = new Vector3(90.0f, 0.0f, 0.0f);
                    charTransform.localScale = new Vector3(0.2f, 3.0f, 3.0f);
                    AudioManager.Play("cargohit");
                    speedIndicator.gameObject.SetActive(false);
                    collider.enabled = false;
                    rigidbody.velocity = Vector3.zero;
                    rigidbody.useGravity = false;
                    gameCtrl.ShowReplay(1.5f);
                    break;

                case "cargoright":
                    gameOver = true;
                    charTransform.localPosition = new Vector3(-0.1f, charTransform.localPosition.y, -0.5f);
                    charTransform.localEulerAngles = new Vector3(80.0f, 90.0f, 90.0f);
                    charTransform.localScale = new Vector3(0.2f, 3.0f, 3.0f);
                    AudioManager.Play("cargohit");
                    speedIndicator.gameObject.SetActive(false);
                    collider.enabled = false;
                    rigidbody.velocity = Vector3.zero;
                    rigidbody.useGravity = false;
                    gameCtrl.ShowReplay(1.5f);
                    break;

                case "crocodile":
                    gameOver = true;
                    // Zero scale hides the model entirely.
                    charTransform.localScale = Vector3.zero;
                    AudioManager.Play("crocodilebite");
                    speedIndicator.gameObject.SetActive(false);
                    collider.enabled = false;
                    rigidbody.velocity = Vector3.zero;
                    rigidbody.useGravity = false;
                    gameCtrl.ShowReplay(1.5f);
                    break;

                case "rhino":
                    gameOver = true;
                    myTransform.position = new Vector3(myTransform.position.x, 0.85f, myTransform.position.z);
                    charTransform.localPosition = Vector3.zero;
                    charTransform.localEulerAngles = new Vector3(0.0f, 20.0f, 0.0f);
                    charTransform.localScale = new Vector3(2.2f, 0.2f, 1.5f);
                    AudioManager.Play("rhinos_stomp");
                    speedIndicator.gameObject.SetActive(false);
                    collider.enabled = false;
                    rigidbody.velocity = Vector3.zero;
                    rigidbody.useGravity = false;
                    gameCtrl.ShowReplay(1.5f);
                    break;

                // Drowning keeps the collider enabled and leaves the model untouched.
                case "drown":
                    gameOver = true;
                    speedIndicator.gameObject.SetActive(false);
                    rigidbody.velocity = Vector3.zero;
                    rigidbody.useGravity = false;
                    gameCtrl.ShowReplay(1.5f);
                    break;

                case "turtle":
                    // Only control is removed. Physics, the collider and the speed indicator stay
                    // as they are.
                    gameOver = true;
                    canControl = false;
                    AudioManager.Play("falldown");
                    gameCtrl.ShowReplay(1.5f);
                    break;

                case "pit":
                    // Gravity stays on. The splash is placed at y 0.8 under the character.
                    gameOver = true;
                    AudioManager.Play("pitfall");
                    collider.enabled = false;
                    speedIndicator.gameObject.SetActive(false);
                    pit_splash.transform.position = new Vector3(myTransform.position.x, 0.8f, myTransform.position.z);
                    pit_splash.Play();
                    gameCtrl.ShowReplay(1.5f);
                    break;

                case "porcupine":
                    camShake.Shake();
                    gameOver = true;
                    // porcupine and truckside parent the model to the obstacle argument, so their
                    // callers supply it. Every other type ignores it.
                    charTransform.parent = obstacle;
                    charTransform.localPosition = new Vector3(-0.25f, 0.2f, 0.0f);
                    charTransform.localEulerAngles = new Vector3(270.0f, 270.0f, 0.0f);
                    AudioManager.Play("porcupinebite");
                    speedIndicator.gameObject.SetActive(false);
                    collider.enabled = false;
                    rigidbody.velocity = Vector3.zero;
                    rigidbody.useGravity = false;
                    gameCtrl.ShowReplay(1.5f);
                    break;

                case "truckside":
                    camShake.Shake();
                    gameOver = true;
                    charTransform.parent = obstacle;
                    charTransform.localPosition = new Vector3(0.0f, 0.0f, -0.7f);
                    charTransform.localEulerAngles = new Vector3(90.0f, 0.0f, 0.0f);
                    charTransform.localScale = new Vector3(0.1f, 3.0f, 3.0f);
                    AudioManager.Play("rhinos_stomp");
                    speedIndicator.gameObject.SetActive(false);
                    collider.enabled = false;
                    rigidbody.velocity = Vector3.zero;
                    rigidbody.useGravity = false;
                    gameCtrl.ShowReplay(1.5f);
                    break;

                case "hippo":
                    gameOver = true;
                    charTransform.localPosition = new Vector3(-0.09f, -0.22f, 0.09f);
                    charTransform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                    AudioManager.Play("sharkbite");
                    speedIndicator.gameObject.SetActive(false);
                    collider.enabled = false;
                    rigidbody.velocity = Vector3.zero;
                    rigidbody.useGravity = false;
                    gameCtrl.ShowReplay(1.5f);
                    break;
                default:
                    Debug.Log("gameover no death condition");
                    break;
            }

        }    
    }

    //character specific sfx.
    private void CharacterSpecificSFX()
    {
        // Chooses one to four voice clips and a death clip by the exact Globals.SelectedCharacter
        // string, the same name Awake used for the prefab. An unmatched name leaves the list empty
        // and characterDeathSFX unchanged.
        switch (Globals.SelectedCharacter)
        {
            case "Apeman":

                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/tarzan01"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/tarzan02"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/tarzan03"));

                characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/tarzandie");

                break;

            case "Batman":

                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/batman01"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/batman02"));

                characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/batmandie");

                break;

            case "Boy":
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/boy01"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/boy02"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/boy03"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/boy04"));

                characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/boydie");

                break;

            case "Brucelee":
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/brucelee01"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/brucelee02"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/brucelee03"));

                characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/bruceleedie");

                break;

            case "Dog":
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/dog01"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/dog02"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/dog03"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/dog04"));

                characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/dogdie");

                break;

            case "Doreamon":
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/doreamon01"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/doreamon02"));

                characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/doreamondie");

                break;

            case "Gorila":

                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/kong01"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/kong02"));

                characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/kongdie");

                break;

            case "Horse":

                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/horse01"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/horse02"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/horse03"));

                characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/horsedie");
                break;

            case "Hulk":
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/hulk01"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/hulk02"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/hulk03"));

                characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/hulkdie");

                break;

            case "Jane":
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/jane01"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/jane02"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/jane03"));

                characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/janedie");

                break;

            case "Kungfupanda":
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/panda01"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/panda02"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/panda03"));

                characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/pandadie");

                break;

            case "Mechanic":
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/mechanic01"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/mechanic02"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/mechanic03"));

                characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/mechanicdie");

                break;

            case "Ninja":
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/ninja01"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/ninja02"));

                characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/ninjadie");

                break;

            case "Penguine":
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/penguin01"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/penguin02"));

                characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/penguindie");

                break;

            case "Superman":
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/superman01"));

                characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/supermandie");

                break;

            case "Thor":
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/thor01"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/thor02"));

                characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/thordie");

                break;

            case "Todller":
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/baby01"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/baby02"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/baby03"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/baby04"));

                characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/babydie");
                break;

            case "Tombrider":
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/laracroft01"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/laracroft02"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/laracroft03"));

                characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/laracroftdie");

                break;

            default:
                Debug.Log("Warning No Character Selected");
                break;
        }
    }

    //to play time to time sfx.
    private void PlayCharacterSpecificSFX()
    {
        // Plays a random clip only during live GamePlay with SFX enabled and a non-empty list. The
        // reschedule below runs regardless, so the timer keeps going through menus and deaths.
        if (Globals.SFXSetting == eToggle.ENABLED && !gameOver && Globals.eGameState == eGameState.GamePlay
            && characterSpecificAudioSFX.Count > 0)
        {

            // The integer Random.Range excludes Count, so the index is always valid.
            audio.PlayOneShot(characterSpecificAudioSFX[Random.Range(0, characterSpecificAudioSFX.Count)])
                ;
        }

        //reinvoke.
        Invoke("PlayCharacterSpecificSFX", Random.Range(12f, 15f));
    }

    //Elephant Tranc
    public void Elephantdead()
    {
        // Control is taken away even after a death. The elephant is spawned only while the run is
        // still alive.
        canControl = false;
        if (!gameOver)
        {
            SpawnElephant();
        }
    }

    private void SpawnElephant()
    {
        // Spawns 25 units above the character. A second call overwrites elephantObject, and Revive
        // destroys only the latest copy.
        elephantObject = (GameObject)Instantiate(elephant, myTransform.position + new Vector3(0, 25f, 0), Quaternion.identity);
    }

    /// <summary>
    /// Restores only the flags and the spawn pose. Unlike Revive, it leaves the rigidbody,
    /// collider, indicator and model pose as they are.
    /// </summary>
    public void Reset()
    {
        gameOver = false;
        canControl = true;
        myTransform.position = initPos;
        myTransform.rotation = initRotation;
    }

    /// <summary>
    /// Undoes every GameOver path and returns the character to the last platform.
    /// </summary>
    public void Revive()
    {
        if (elephantObject)
            Destroy(elephantObject);
        canControl = true;
        gameOver = false;
        waterVFXPlayed = false;
        speedIndicator.gameObject.SetActive(true);
        rigidbody.useGravity = true;
        collider.enabled = true;
        jumpSteps = 0;
        myTransform.position = lastPos;
        charTransform.gameObject.SetActive(true);
        // Takes the model back from any obstacle it was attached to, then restores the pose
        // changed in GameOver.
        charTransform.parent = myTransform;
        // Revive uses a uniform scale of 1.5, replacing any squash or zero scale set in GameOver.
        charTransform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        charTransform.localEulerAngles = Vector3.zero;
        charTransform.localPosition = Vector3.zero;
    }
}
