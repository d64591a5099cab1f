/*
 * Forwards to MessageSystem: Update lets it handle the menu each frame. OnGUI applies the skin,
 * then draws the message until delayTime passes and the game menu while showMenu is set.
 */
using UnityEngine;

public class GUIMain : MonoBehaviour {

    MessageSystem messageSystem;
    public GUISkin guiSkin;

    void Awake() {
        messageSystem = gameObject.GetComponent<MessageSystem>();
    }

    void Update() {
        messageSystem.ShowMenu();
    }

    void OnGUI() {
        GUI.skin = guiSkin;
        if (messageSystem.delayTime > Time.time) {
            messageSystem.ShowMessage(messageSystem.message);
        }
        if (messageSystem.showMenu) {
            messageSystem.Game_Menu();
        }
    }
}
