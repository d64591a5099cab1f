/*
 * Drives one cutscene object each frame once startEvent is set, in one of three modes chosen by
 * cutsceneType. Default mode lets the attached DialogueControllers pace the scenes: the number of
 * finished dialogues becomes activeScene, and only that scene's image and text are shown. Intro
 * mode is a hand-written state machine on activeScene. It uses WaitAndGotoNext and the Wait
 * coroutine for timed steps, then a two-item menu, then a fade-out. DemoEnd fades one image in and
 * reloads level 0. Default and Intro both finish by setting eventFinished, clearing startEvent and
 * calling EndCutscene then End on the shared CutsceneEventHandler.
 */
using UnityEngine;
using System.Collections;

public class CutsceneController : MonoBehaviour
{
    /// <summary>
    /// Intro mode indexes entries 0 to 7 directly and DemoEnd uses entries 1 and 2, so those modes
    /// need at least 8 and 3 entries; in Default mode the array length is the number of scenes.
    /// </summary>
    public GameObject[] cutsceneImages = new GameObject[0];
    /// <summary>
    /// Each entry must carry a DialogueController; entry i pairs with dialogueController[i] and
    /// cutsceneImages[i].
    /// </summary>
    public TextMesh[] textMeshes = new TextMesh[0];
    public CutsceneType cutsceneType;
    public bool startEvent = false;
    /// <summary>
    /// Set when the whole cutscene ends, but in Intro mode it also signals that the current step's
    /// timer has run out; CutsceneEventHandler reads this flag on its first cached controller.
    /// </summary>
    public bool eventFinished = false;
    /// <summary>
    /// In Default mode this is recomputed every frame as the number of finished dialogues; in Intro
    /// and DemoEnd it is the current state number of the switch.
    /// </summary>
    public int activeScene = 0;
    DialogueController[] dialogueController;
    Camera cutsceneCamera;
    /// <summary>
    /// Arms WaitAndGotoNext: while this is true, the next call starts a new timer.
    /// </summary>
    public bool wait = false;
    /// <summary>
    /// In the Intro menu, 0 highlights image 2, 1 highlights image 3 and 2 highlights image 4.
    /// </summary>
    public int menuItem = 0;
    Color colorOut = new Color(0, 0, 0, 1);
    CutsceneEventHandler cutsceneEventHandler;
    AudioController audioController;
    /// <summary>
    /// One-shot guard, so ApplyDefaultCutscene starts the handler's cutscene and activates the
    /// dialogues only on its first frame.
    /// </summary>
    bool enableScripts = true;
    /// <summary>
    /// Latched by SkipCutscene; CutsceneMainMenu jumps to state 9 while it is set, and state 9
    /// clears it.
    /// </summary>
    public bool skipCutscene = false;

    void Awake()
    {
        // Looks up scene objects by exact name; if one is missing, Find returns null and the
        // member access on this line throws.
        cutsceneCamera = GameObject.Find("Camera_Cutscene").camera;
        cutsceneEventHandler = GameObject.Find("Cutscenes").GetComponent<CutsceneEventHandler>();
        audioController = GameObject.Find("System_Audio").GetComponent<AudioController>();
        CacheDialogueControllers();
    }

    void Start()
    {
        // Default scenes start fully transparent so UpdateCutsceneImages can fade the active one
        // in.
        if (cutsceneType == CutsceneType.Default)
        {
            foreach (var image in cutsceneImages)
            {
                image.renderer.material.color = new Color32(255, 255, 255, 0);
            }
        }

        if (cutsceneType == CutsceneType.Intro)
        {
            // The Intro text starts invisible, and wait is set so the first WaitAndGotoNext call
            // in state 0 starts its timer; without it the intro would never leave state 0.
            textMeshes[0].renderer.material.color = new Color(1, 1, 1, 0);
            wait = true;
        }

    }

    void Update()
    {
        // Nothing runs until startEvent is set; it is cleared again when the cutscene ends, which
        // stops all further updates.
        if (!startEvent)
            return;

        // Skip input is polled only during the timed intro steps (states below 6); in the menu and
        // later states, Return and Select are handled by the state itself.
        if (activeScene < 6)
        {
            SkipCutscene();
        }
        switch(cutsceneType)
        {
            case CutsceneType.Default:
                ApplyDefaultCutscene();
                break;
            case CutsceneType.Intro:
                CutsceneMainMenu();
                break;
            case CutsceneType.DemoEnd:
                CutsceneDemoEnd();
                break;
        }

    }

    void ApplyDefaultCutscene()
    {
        // First frame only: every controller is switched on here, but UpdateTextMeshes, later in
        // the same frame, switches all but the active one off again.
        if (enableScripts)
        {
            cutsceneEventHandler.StartCutscene();
            foreach (var controller in dialogueController)
            {
                controller.isActive = true;
            }
            enableScripts = false;
        }

        int checkScene = 0;
        foreach (var item in dialogueController)
        {
            if (item.isFinished)
            {
                checkScene++;
            }
        }
        // Example with 3 images: after two dialogues finish, activeScene is 2 and only image 2 and
        // text 2 are shown; when the third finishes, activeScene equals 3, the array length, and
        // the cutscene ends.
        activeScene = checkScene;
        UpdateCutsceneImages();
        UpdateTextMeshes();

        // Ending order: EndCutscene re-enables controls and sound, then End deactivates the
        // handler so its Update stops forcing sound off again.
        if (activeScene == cutsceneImages.Length)
        {
            eventFinished = true;
            startEvent = false;
            cutsceneEventHandler.EndCutscene();
            cutsceneEventHandler.End();
        }
    }

    /// <summary>
    /// Proportional blend: each call covers the fraction speed of the remaining distance, so the
    /// target is reached only when speed is 1 or more.
    /// </summary>
    Color ImageColorLerp(Color color, Color target, float speed)
    {
        return Color.Lerp(color, target, speed);
    }

    /// <summary>
    /// Unlike Color.Lerp, this moves each channel by at most speed per call, so a fade is linear
    /// and lands exactly on the target, which the == checks in the Intro states depend on. Example:
    /// alpha 0 toward 1 at 0.1 * deltaTime takes 10 seconds.
    /// </summary>
    Color ColorLerp(Color color, Color target, float speed)
    {
        return new Color(
            Mathf.MoveTowards(color.r, target.r, speed),
            Mathf.MoveTowards(color.g, target.g, speed),
            Mathf.MoveTowards(color.b, target.b, speed),
            Mathf.MoveTowards(color.a, target.a, speed)
            );
    }

    /// <summary>
    /// Same constant-step approach applied per axis to scales, with one step size for all axes.
    /// </summary>
    Vector3 ScaleLerp(Vector3 scale, Vector3 target, float speed)
    {
        return new Vector3(
            Mathf.MoveTowards(scale.x, target.x, speed),
            Mathf.MoveTowards(scale.y, target.y, speed),
            Mathf.MoveTowards(scale.z, target.z, speed)
            );
    }

    /// <summary>
    /// Overload that takes a separate step size for each axis.
    /// </summary>
    Vector3 ScaleLerp(Vector3 scale, Vector3 target, Vector3 speed)
    {
        return new Vector3(
            Mathf.MoveTowards(scale.x, target.x, speed.x),
            Mathf.MoveTowards(scale.y, target.y, speed.y),
            Mathf.MoveTowards(scale.z, target.z, speed.z)
            );
    }

    /// <summary>
    /// If any text mesh lacks a DialogueController, only an error is logged and the method returns
    /// before filling dialogueController, leaving it null.
    /// </summary>
    void CacheDialogueControllers()
    {
        foreach (var item in textMeshes)
        {
            if (item.GetComponent<DialogueController>() == null)
            {
                Debug.LogError("Dialogue Controller Missing");
                return;
            }
        }
        // Built in step with textMeshes so index i refers to the same text mesh in both arrays.
        dialogueController = new DialogueController[textMeshes.Length];
        for (int i = 0; i < dialogueController.Length; i++)
        {
            dialogueController[i] = textMeshes[i].GetComponent<DialogueController>();
        }
    }

    /// <summary>
    /// Only the dialogue at activeScene keeps running, and each text mesh shows its controller's
    /// current textOut every frame; when activeScene equals the length, every dialogue is switched
    /// off.
    /// </summary>
    void UpdateTextMeshes()
    {
        for (int i = 0; i < textMeshes.Length; i++)
        {
            if (i == activeScene)
            {
                dialogueController[i].isActive = true;
            }
            else
            {
                dialogueController[i].isActive = false;
            }
            textMeshes[i].text = dialogueController[i].textOut;
        }
    }
    /// <summary>
    /// Only the image at activeScene is rendered and faded toward opaque white at 0.1 per second;
    /// its paired text mesh is shown with it, and the length and null checks allow fewer text
    /// meshes than images.
    /// </summary>
    void UpdateCutsceneImages()
    {
        for (int i = 0; i < cutsceneImages.Length; i++)
        {
            if (i == activeScene)
            {
                cutsceneImages[i].renderer.enabled = true;
                if (textMeshes.Length > i && textMeshes[i] != null)
                {
                    textMeshes[i].renderer.enabled = true;
                }
                cutsceneImages[i].renderer.material.color = ColorLerp(cutsceneImages[i].renderer.material.color, Color.white, 0.10f * Time.deltaTime);
            }
            else
            {
                cutsceneImages[i].renderer.enabled = false;
                if (textMeshes.Length > i && textMeshes[i] != null)
                {
                    textMeshes[i].renderer.enabled = false;
                }
            }
        }
    }

#region Custom_Cutscene
    /// <summary>
    /// Intro and main menu as a state machine: states 0 to 5 are timed steps, 6 is the menu, 9
    /// handles a skip and 10 plays the start transition; 90 to 93 wait for Return, switch music and
    /// fade out before finishing.
    /// </summary>
    void CutsceneMainMenu()
    {
        float speed1 = 0.2f;

        // A skip overrides whatever state is current and lands in 9, which restores the menu look
        // directly.
        if (CutsceneSkipped())
        {
            activeScene = 9;
        }

        // Demo Cutscene
        switch (activeScene)
        {
            case 0:
                // Called every frame while in state 0, not just once.
                cutsceneEventHandler.StartCutscene();
                // Each timed step calls WaitAndGotoNext with its next state and a duration in
                // seconds, here 10 seconds before state 1.
                WaitAndGotoNext(1, 10);
                break;
            case 1:
                WaitAndGotoNext(2, 10);
                // Image 0 fades out at 0.1 per second, so from full opacity it needs the whole
                // 10-second step.
                cutsceneImages[0].renderer.material.color = ColorLerp(cutsceneImages[0].renderer.material.color, new Color(1, 1, 1, 0), 0.10f * Time.deltaTime);
                break;
            case 2:
                WaitAndGotoNext(3, 5);
                // At 0.2 per second, images 6 and 7 can go from transparent to fully opaque within
                // this 5-second step.
                cutsceneImages[6].renderer.material.color = ColorLerp(cutsceneImages[6].renderer.material.color, new Color(1, 1, 1, 1), speed1 * Time.deltaTime);
                cutsceneImages[7].renderer.material.color = ColorLerp(cutsceneImages[7].renderer.material.color, new Color(1, 1, 1, 1), speed1 * Time.deltaTime);
                break;
            case 3:
                WaitAndGotoNext(4, 2);
                // This step lasts only 2 seconds at 0.2 per second, so image 2 gains at most 0.4
                // alpha before the menu takes over its alpha.
                cutsceneImages[2].renderer.material.color = ColorLerp(cutsceneImages[2].renderer.material.color, new Color(1, 1, 1, 1), speed1 * Time.deltaTime);
                break;
            case 4:
                WaitAndGotoNext(5, 2.0f);
                // Images 3 and 4 (in the next state) rise toward a dim 0.25 alpha, the unselected
                // menu look.
                cutsceneImages[3].renderer.material.color = ColorLerp(cutsceneImages[3].renderer.material.color, new Color(1, 1, 1, 0.25f), speed1 * Time.deltaTime);
                break;
            case 5:
                WaitAndGotoNext(6, 2.0f);
                cutsceneImages[4].renderer.material.color = ColorLerp(cutsceneImages[4].renderer.material.color, new Color(1, 1, 1, 0.25f), speed1 * Time.deltaTime);
                break;
            // Menu state. pulseAlpha swings between 15 and 255 with one full pulse per second:
            // PingPong(Time.time * 2, 1) rises from 0 to 1 in 0.5 s and falls back, so at
            // Time.time 0.25 it gives 0.5 and an alpha byte of 135.
            case 6:
                // Input Checks
                float pulseAlpha = Mathf.Lerp(15, 255, Mathf.PingPong(Time.time * 2, 1.0f));
                // Left on the horizontal axis selects item 0, and down on the vertical axis
                // selects item 1.
                if (Input.GetAxis("Horizontal") < 0.0f)
                {
                    menuItem = 0;
                }
                if (Input.GetAxis("Vertical") < 0.0f)
                {
                    menuItem = 1;
                }
                // Confirming item 0 starts the game transition (state 10); confirming item 1 quits
                // the application.
                if ((Input.GetButtonDown("Select") || Input.GetKeyDown(KeyCode.Return)) && menuItem == 0)
                {
                    activeScene = 10;
                }
                if ((Input.GetButtonDown("Select") || Input.GetKeyDown(KeyCode.Return)) && menuItem == 1)
                {
                    Application.Quit();
                }

                // The highlighted image pulses its alpha and grows toward 0.2 scale on x and z,
                // while the other two fade to 0.25 alpha and shrink toward 0.15, both at 0.5 units
                // per second.
                switch(menuItem)
                {
                    case 0:
                        cutsceneImages[2].renderer.material.color = new Color32(255, 255, 255, (byte)pulseAlpha);
                        cutsceneImages[3].renderer.material.color = ColorLerp(cutsceneImages[3].renderer.material.color, new Color(1, 1, 1, 0.25f), 0.5f * Time.deltaTime);
                        cutsceneImages[4].renderer.material.color = ColorLerp(cutsceneImages[4].renderer.material.color, new Color(1, 1, 1, 0.25f), 0.5f * Time.deltaTime);

                        cutsceneImages[2].transform.localScale = ScaleLerp(cutsceneImages[2].transform.localScale, new Vector3(0.2f, 1, 0.2f), 0.5f * Time.deltaTime);
                        cutsceneImages[3].transform.localScale = ScaleLerp(cutsceneImages[3].transform.localScale, new Vector3(0.15f, 1, 0.15f), 0.5f * Time.deltaTime);
                        cutsceneImages[4].transform.localScale = ScaleLerp(cutsceneImages[4].transform.localScale, new Vector3(0.15f, 1, 0.15f), 0.5f * Time.deltaTime);
                        break;
                    case 1:
                        cutsceneImages[3].renderer.material.color = new Color32(255, 255, 255, (byte)pulseAlpha);
                        cutsceneImages[2].renderer.material.color = ColorLerp(cutsceneImages[2].renderer.material.color, new Color(1, 1, 1, 0.25f), 0.5f * Time.deltaTime);
                        cutsceneImages[4].renderer.material.color = ColorLerp(cutsceneImages[4].renderer.material.color, new Color(1, 1, 1, 0.25f), 0.5f * Time.deltaTime);

                        cutsceneImages[3].transform.localScale = ScaleLerp(cutsceneImages[3].transform.localScale, new Vector3(0.2f, 1, 0.2f), 0.5f * Time.deltaTime);
                        cutsceneImages[2].transform.localScale = ScaleLerp(cutsceneImages[2].transform.localScale, new Vector3(0.15f, 1, 0.15f), 0.5f * Time.deltaTime);
                        cutsceneImages[4].transform.localScale = ScaleLerp(cutsceneImages[4].transform.localScale, new Vector3(0.15f, 1, 0.15f), 0.5f * Time.deltaTime);
                        break;
                    case 2:
                        cutsceneImages[4].renderer.material.color = new Color32(255, 255, 255, (byte)pulseAlpha);
                        cutsceneImages[2].renderer.material.color = ColorLerp(cutsceneImages[2].renderer.material.color, new Color(1, 1, 1, 0.25f), 0.5f * Time.deltaTime);
                        cutsceneImages[3].renderer.material.color = ColorLerp(cutsceneImages[3].renderer.material.color, new Color(1, 1, 1, 0.25f), 0.5f * Time.deltaTime);

                        cutsceneImages[4].transform.localScale = ScaleLerp(cutsceneImages[4].transform.localScale, new Vector3(0.2f, 1, 0.2f), 0.5f * Time.deltaTime);
                        cutsceneImages[2].transform.localScale = ScaleLerp(cutsceneImages[2].transform.localScale, new Vector3(0.15f, 1, 0.15f), 0.5f * Time.deltaTime);
                        cutsceneImages[3].transform.localScale = ScaleLerp(cutsceneImages[3].transform.localScale, new Vector3(0.15f, 1, 0.15f), 0.5f * Time.deltaTime);
                        break;
                }
                break;
            case 9:
                // Skip: image 0 fades out at 1 per second, then all menu images snap to the exact
                // values the timed states and the menu would have produced.
                cutsceneImages[0].renderer.material.color = ColorLerp(cutsceneImages[0].renderer.material.color, new Color(1, 1, 1, 0), 1.0f * Time.deltaTime);
                if (cutsceneImages[0].renderer.material.color == new Color(1,1,1,0))
                {
                    cutsceneImages[2].transform.localScale = new Vector3(0.15f, 1, 0.15f);
                    cutsceneImages[3].transform.localScale = new Vector3(0.15f, 1, 0.15f);
                    cutsceneImages[4].transform.localScale = new Vector3(0.15f, 1, 0.15f);
                    cutsceneImages[1].renderer.material.color = new Color(1, 1, 1, 1);
                    cutsceneImages[2].renderer.material.color = new Color(1, 1, 1, 0.25f);
                    cutsceneImages[3].renderer.material.color = new Color(1, 1, 1, 0.25f);
                    cutsceneImages[4].renderer.material.color = new Color(1, 1, 1, 0.25f);
                    cutsceneImages[5].renderer.material.color = new Color(1, 1, 1, 0);
                    cutsceneImages[6].renderer.material.color = new Color(1, 1, 1, 1);
                    cutsceneImages[7].renderer.material.color = new Color(1, 1, 1, 1);
                    // Clearing the flag matters: while it is set, every frame jumps back to state
                    // 9.
                    skipCutscene = false;
                    activeScene = 6;
                }
                break;
            case 10:

                // The camera drifts toward x -1000, y -100 at fixed small rates, with z pinned to
                // 0.
                cutsceneCamera.transform.position = new Vector3(
                    Mathf.MoveTowards(cutsceneCamera.transform.position.x, -1000, 0.33575f * Time.deltaTime),
                    Mathf.MoveTowards(cutsceneCamera.transform.position.y, -100, 0.25f * Time.deltaTime),
                    0
                    );

                cutsceneImages[4].renderer.material.color = ColorLerp(cutsceneImages[4].renderer.material.color, new Color(1, 1, 1, 0), 0.5f * Time.deltaTime);
                cutsceneImages[2].renderer.material.color = ColorLerp(cutsceneImages[2].renderer.material.color, new Color(1, 1, 1, 0), 0.5f * Time.deltaTime);
                cutsceneImages[3].renderer.material.color = ColorLerp(cutsceneImages[3].renderer.material.color, new Color(1, 1, 1, 0), 0.5f * Time.deltaTime);
                cutsceneImages[6].renderer.material.color = ColorLerp(cutsceneImages[6].renderer.material.color, new Color(1, 1, 1, 0), 0.5f * Time.deltaTime);
                cutsceneImages[7].renderer.material.color = ColorLerp(cutsceneImages[7].renderer.material.color, new Color(1, 1, 1, 0), 0.5f * Time.deltaTime);
                // Image 0 fades in at 0.25 per second, 4 seconds from transparent, and the exact
                // match with white then moves on to state 90.
                cutsceneImages[0].renderer.material.color = ColorLerp(cutsceneImages[0].renderer.material.color, new Color(1, 1, 1, 1), 0.25f * Time.deltaTime);
                if (cutsceneImages[0].renderer.material.color == Color.white)
                {
                    activeScene = 90;
                }
                break;
                case 11:
                // Shows the first dialogue, with its text mesh fading toward 0.75 alpha.
                dialogueController[0].isActive = true;
                textMeshes[0].renderer.material.color = ColorLerp(textMeshes[0].renderer.material.color, new Color(1,1,1,0.75f), 0.5f * Time.deltaTime);
                textMeshes[0].renderer.enabled = true;
                textMeshes[0].text = dialogueController[0].textOut;
                break;
            case 90:
                cutsceneImages[5].renderer.material.color = ColorLerp(cutsceneImages[5].renderer.material.color, new Color(1, 1, 1, 1), 0.75f * Time.deltaTime);
                // Called every frame while in this state.
                audioController.AudioFadeOut(0.25f, 0);
                // Advances only when image 0 is fully opaque and Return is pressed on this frame.
                if (cutsceneImages[0].renderer.material.color == new Color(1,1,1,1) && Input.GetKeyDown(KeyCode.Return))
                {
                    activeScene = 91;
                }
                break;
            case 91:
                // Runs for a single frame: it switches the music once and moves straight on to 92.
                audioController.audioControlsEnabled = true;
                audioController.FadeToNextAudioTrack(1);
                activeScene = 92;
                break;
            case 92:
                cutsceneImages[1].renderer.material.color = new Color(1, 1, 1, 0);
                // Image 0 fades out at 0.2 per second, about 5 seconds from opaque, and reaching
                // exact transparency ends the state.
                cutsceneImages[0].renderer.material.color = ColorLerp(cutsceneImages[0].renderer.material.color, new Color(1, 1, 1, 0), 0.2f * Time.deltaTime);
                cutsceneImages[5].renderer.material.color = ColorLerp(cutsceneImages[5].renderer.material.color, new Color(1, 1, 1, 0), 0.75f * Time.deltaTime);
                if (cutsceneImages[0].renderer.material.color == new Color(1,1,1,0))
                {
                    activeScene = 93;
                }
                break;
            case 93:
                // Same ending sequence as Default mode.
                eventFinished = true;
                cutsceneEventHandler.EndCutscene();
                cutsceneEventHandler.End();
                startEvent = false;
                break;
        }
    }
#endregion

    /// <summary>
    /// Ending for the demo: state 0 hides images 1 and 2, state 1 fades image 1 in at 0.5 per
    /// second (2 seconds from transparent), and state 2 loads level 0.
    /// </summary>
    void CutsceneDemoEnd()
    {
        switch (activeScene)
        {
            case 0:
                cutsceneImages[2].renderer.material.color = new Color(1, 1, 1, 0);
                cutsceneImages[1].renderer.material.color = new Color(1, 1, 1, 0);
                activeScene = 1;
                break;
            case 1:
                cutsceneImages[1].renderer.material.color = ColorLerp(cutsceneImages[1].renderer.material.color, new Color(1, 1, 1, 1), 0.5f * Time.deltaTime);
                if (cutsceneImages[1].renderer.material.color == new Color(1,1,1,1))
                {
                    activeScene = 2;
                }
                break;
            case 2:
                Application.LoadLevel(0);
                break;
        }
    }

    /// <summary>
    /// Timer handshake with Wait. Example for state 0 with t = 10: with wait true, the first call
    /// starts Wait, which clears wait at once so no second timer starts, and eventFinished is
    /// cleared; 10 seconds later Wait sets eventFinished, the next call moves to state 1 and sets
    /// wait again, and state 1's first call starts its own timer.
    /// </summary>
    void WaitAndGotoNext(int nextScene, float t)
    {
        if (wait)
        {
            eventFinished = false;
            StartCoroutine(Wait(t));
        }

        if (eventFinished)
        {
            activeScene = nextScene;
            wait = true;
        }
    }

    /// <summary>
    /// The code before the yield runs inside StartCoroutine, so wait is already false when
    /// WaitAndGotoNext continues.
    /// </summary>
    IEnumerator Wait(float t)
    {
        wait = false;
        yield return new WaitForSeconds(t);
        eventFinished = true;
    }

    void SkipCutscene()
    {
        // Only latches the flag; state 9 of CutsceneMainMenu clears it.
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("Select"))
        {
            if(!skipCutscene)
                skipCutscene = true;
        }
    }

    bool CutsceneSkipped()
    {
        return skipCutscene;
    }
}
