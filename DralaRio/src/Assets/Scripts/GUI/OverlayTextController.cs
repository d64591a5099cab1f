/*
 * Shows a TextMesh string in one of two ways. With showAlways it stays visible in col. Otherwise
 * it fades in as white from transparent each time startEvent is raised and is hidden after
 * duration seconds. Start and Update both reapply the always-visible state.
 */
using UnityEngine;

public class OverlayTextController : MonoBehaviour
{
    GameObject gameobj;
    TextMesh textMesh;
    CameraController cameraController;

    public bool showAlways;
    public bool startEvent;

    float intensity;
    public float duration;
    float nextTime;

    public Color col;
    public string text = string.Empty;
    public float speed = 0.5f;
    
    void Awake ()
    {
        gameobj = gameObject;
        textMesh = gameobj.GetComponent<TextMesh>();
        cameraController = GameObject.Find("Camera_Target").GetComponent<CameraController>();
    }

	void Start ()
    {
        intensity = 0.0f;
        if(showAlways)
        {
            intensity = 1.0f;
            textMesh.text = text;
            textMesh.renderer.material.color = col;
        }
	}
	
	void Update ()
    {
      if(showAlways)
      {
         intensity = 1.0f;
         textMesh.text = text;
         textMesh.renderer.material.color = col;
         return;
      }

      // Raising startEvent restarts the fade from 0 and sets the expiry time; clearing the flag
      // makes this happen once per raise.
      if(startEvent)
      {
          intensity = 0.0f;
          nextTime = Time.time + duration;
          startEvent = false;
      }

      // Lerping by speed * deltaTime closes a fixed share of the remaining gap each frame: with
      // speed 0.5 at 60 fps, that is about 0.83% per frame.
      intensity = Mathf.Lerp(intensity, 1.0f, speed * Time.deltaTime);
      textMesh.text = text;
      textMesh.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, intensity);

      // A duration of 0 means the text never expires.
      if(duration == 0.0f)
          return;

      // After expiry the alpha is forced back to 0 each frame, after the fade has written its
      // value, so the text stays hidden until the next startEvent.
      if(Time.time > nextTime)
      {
          textMesh.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
          startEvent = false;
      }
    }
}
