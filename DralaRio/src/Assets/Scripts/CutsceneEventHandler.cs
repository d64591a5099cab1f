/*
 * Central switch between cutscenes and gameplay. It caches one CutsceneController for each object
 * in cutScenes, starts the one at activeScene when startEvent is set, and keeps game sound off
 * while active. CutsceneController calls StartCutscene to lock player controls, then EndCutscene
 * followed by End to hand control back and stop this handler.
 */
using UnityEngine;

public class CutsceneEventHandler : MonoBehaviour
{
    GameController gameController;
    CameraController cameraController;
    public GameObject[] cutScenes = new GameObject[0];
    CutsceneController[] cutsceneController = new CutsceneController[0];
    public int activeScene;
    public bool isActive = true;
    public bool startEvent;

    AudioController audioController;

    void Awake()
    {
        gameController = GameObject.Find("System").GetComponent<GameController>();
        cameraController = GameObject.Find("Camera_Target").GetComponent<CameraController>();
        audioController = GameObject.Find("System_Audio").GetComponent<AudioController>();
        // Every entry in cutScenes needs a CutsceneController, and Update reads entry 0, so the
        // array must not be empty.
        cutsceneController = new CutsceneController[cutScenes.Length];
        for (int i = 0; i < cutScenes.Length; i++)
        {
            cutsceneController[i] = cutScenes[i].GetComponent<CutsceneController>();
        }
    }

    void Start()
    {
        
    }

    void Update()
    {
        if (!isActive)
            return;
        // Forced off every frame while the handler is active, which is why End must follow
        // EndCutscene for sound to stay on.
        gameController.soundEnabled = false;

        if (startEvent)
        {
            PlayCutscene(activeScene);
            // One-shot: the flag is cleared so the cutscene is started only once.
            startEvent = false;
        }

        int index = 0;
        for (int i = 0; i < cutsceneController.Length; i++)
        {
            if (cutsceneController[i].eventFinished)
            {
                index++;
            }
        }

        if (cutsceneController[0].eventFinished)
        {
            audioController.EnableGameAudio();
        }
    }

    void PlayCutscene(int index)
    {
        cutsceneController[index].startEvent = true;
    }

    void PlayCutscene(int index, int audioTrack)
    {
        cutsceneController[index].startEvent = true;
        audioController.FadeToNextAudioTrack(10);
    }

    public void StartCutscene()
    {
        gameController.playerControlsDisabled = true;
        gameController.soundEnabled = false;
    }
    
    public void EndCutscene()
    {
        cameraController.index = -1;
        gameController.playerControlsDisabled = false;
        gameController.soundEnabled = true;
    }

    public void EnablePlayer()
    {
        gameController.playerControlsDisabled = false;
    }

    public void End()
    {
        isActive = false;
        startEvent = false;
    }
}
