/*
 * Types dialogue into an on-screen box one character at a time. Dialog picks a line array from
 * DialogueLibrary, and BuildText flattens it into one char array while recording each line's
 * length. Update appends characters at waitTime intervals and adds newlines at line ends. It stops
 * for Enter after every three lines and after the last line. OnGUI draws the accumulated text, and
 * clearing showDialogue resets the typing state on the next frame.
 */
using UnityEngine;

public class DialogueMain : MonoBehaviour {

    private DialogueLibrary dialogueLibrary;
    
    public bool showDialogue;

    public int i = 0;
    public bool stop = false;
    public string tempString;
    public char[] charArray;
    public int[] charsPerLine; 
    public int _charTemp;

    public int currentLine = 0;

    public string inputString = string.Empty;

    public bool waitFor;
	public float waitTime;
	public float nextTime;

    private string[] dialogue = new string[0];
    public int linesPerContent = 3;

    public float pauseTime = 2;

	public GUISkin guiSkin;

	void Awake()
	{
        // DialogueLibrary must be on the same GameObject. Fetching it in Awake makes it available
        // before Dialog is called.
        dialogueLibrary = gameObject.GetComponent<DialogueLibrary>();
	}

	void Start () 
	{
	
	}

	void Update () 
	{
        if (showDialogue == false)
        {
            // These values are reset on every hidden frame so the next dialogue starts clean, and
            // nextTime keeps tracking the clock.
            nextTime = Time.time + waitTime;
            i = 0;
            linesPerContent = 3;
            inputString = string.Empty;
            currentLine = 0;

            waitTime  = 0.1f;
            pauseTime = 2;

            stop = false;
            return;
        }

        if (Input.GetKeyDown(KeyCode.Return))
        {
            // Pressing Enter while text is still typing zeroes both delays, so the rest appears
            // one character per frame.
            if (stop == false)
            {
                waitTime = 0;
                pauseTime = 0;
                return;
            }
            // After the last line _charTemp was not raised, so i equals it and Enter closes the
            // box. Otherwise the next line's length was already added, and typing resumes.
            if (i == _charTemp)
            {
                showDialogue = false;
            }
            else
            {
                inputString = string.Empty;
                nextTime = Time.time + waitTime;
                linesPerContent += 3;
                stop = false;
            }
        }

        if (stop == true)
            return;
        
        // _charTemp is the running character total through currentLine, so this types up to the
        // end of the current line.
        if ((Time.time > nextTime) && (currentLine < dialogue.Length) && i < _charTemp)
		{
			inputString += charArray[i];
            i++;

            if (i == _charTemp)
			{
				// The last character of a line waits pauseTime instead of waitTime.
				nextTime += pauseTime;
			}
			else
			{
				nextTime += waitTime;
            }
		}


        if (i == _charTemp)
		{
			// With linesPerContent 3, the prompt appears after line index 2. Enter raises it to 6,
			// so the next stop comes after index 5.
			if (currentLine == linesPerContent - 1)
			{
				inputString += " ( Press Enter to continue )";
				stop = true;
			}
			else if (currentLine == charsPerLine.Length - 1)
			{
				inputString += " ( Press Enter to continue )";
				stop = true;
			}

			if (currentLine < dialogue.Length - 1)
			{
				inputString += "\n";
				currentLine++;
				// With lines of length 5 and 7, _charTemp goes from 5 to 12.
				_charTemp += charsPerLine[currentLine];
			}
		}

	}

	void OnGUI()
	{
        if (showDialogue == false)
            return;

		GUI.skin = guiSkin;

		// The box is 500 wide, centered horizontally, and placed 150 px above the bottom edge.
		GUI.BeginGroup(new Rect(Screen.width / 2 - 250, Screen.height - 150, 500, 100));
		GUI.Label(new Rect(0, 0, 500, 60), inputString);
		GUI.EndGroup();
    }

    void BuildText(string[] txt)
    {
        dialogue = new string[txt.Length];
        // dialogue now refers to the library's own array.
        dialogue = txt;

        tempString = string.Empty;

        foreach (string s in dialogue)
        {
            tempString += s;
        }

        charArray = tempString.ToCharArray(); // string to array of chars
        charsPerLine = new int[dialogue.Length]; // array of lenght everyline

        for (int j = 0; j < dialogue.Length; j++)
        {
            charsPerLine[j] = dialogue[j].Length;
        }

        // An empty txt array throws here.
        _charTemp = charsPerLine[0];
    }

    public void Dialog(Dialogue dialogue)
    {
        // Calls are ignored while a dialogue is showing. A value with no case keeps the previous
        // text but still shows the box.
        if (showDialogue == true)
            return;

        switch (dialogue)
        {
            case Dialogue.tutorial_000:

                BuildText(dialogueLibrary.dialogueTutorial_000);
                break;

            case Dialogue.tutorial_001:

                BuildText(dialogueLibrary.dialogueTutorial_001);
                break;

            case Dialogue.tutorial_002:

                BuildText(dialogueLibrary.dialogueTutorial_002);
                break;

            case Dialogue.game_000:

                BuildText(dialogueLibrary.dialogueGame_000);
                break;

            case Dialogue.puzzle_001:

                BuildText(dialogueLibrary.dialoguePuzzle_001);
                break;
        }

        showDialogue = true;
    }
}
