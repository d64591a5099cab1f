/*
 * Keeps inspector-editable dialogue as string arrays, one array per conversation, with each
 * element shown as its own line. DialogueMain on the same GameObject picks arrays by Dialogue
 * value and types them out.
 */
using UnityEngine;

public class DialogueLibrary : MonoBehaviour 
{

    /// <summary>
    /// This class does not read this field itself.
    /// </summary>
    public Dialogue dialogue;

    /// <summary>
    /// The first element works as a heading but is typed out like any other line.
    /// </summary>
    public string[] dialogueTutorial_000 =
    {
        "Moving:",
        "Press left and right to move horizontally",
        "Press up and down to move vertically",
    };
    public string[] dialogueTutorial_001 =
    {
        "Jumping:",
        "You can jump by pressing ( space ).",
    };
    public string[] dialogueTutorial_002 =
    {
        "Savepoint:",
        "You can save your game at these locations.",
    };  

    public string[] dialogueGame_000 = 
    {
        "Uuh.. Uuuuhh......",
        "Another landing well done.",
        "Where am i?",
        "Last thing i remember was being in the cockpit.",
        "Next i'm lying on the ground.",
        "I lost all my equipment.",
        "Better start looking for them.",
    };

    public string[] dialoguePuzzle_001 =
    {
        "A legendary creature.",
        "Lean mean roaring machine.",
        "A Venomous creature.",
    };

    /// <summary>
    /// No case in DialogueMain.Dialog selects this array.
    /// </summary>
    public string[] IntroDialogue_00 =
    {
        "Test Line 1.",
        "Test Line 2.",
        "Test Line 3.",
    };
}
