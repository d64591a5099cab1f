/*
 * Types a dialogue out one character at a time into textOut, which CutsceneController copies into
 * a text mesh. Start loads the lines chosen by dialogueText. While isActive, Update appends a
 * character each time the character timer fires and plays soundFX for it. It moves to the next
 * line one second after a line is complete, and sets isFinished four seconds after the last line
 * is done. Return skips to the next line once the current one is complete, or speeds up typing
 * part-way through a line.
 */
using UnityEngine;
using DralaRio.TimerEvents;

    public class DialogueController : MonoBehaviour 
    {
        public string 		    textOut = string.Empty;
        private int linesPerPage = 2;
        private bool takeTime = true;
        public bool isActive = false;
        public bool isFinished = false;
        private float charRate = 0.1f;
        private TextLine[] 	    lines;
        private TimerClass 	    characterRate;
        /// <summary>
        /// i is the next character index in the current line; it stops at the line's length.
        /// </summary>
        private int 		    i, currentLine;
        public DialogueDatabase.DialogueText    dialogueText;
        public AudioClip soundFX;

        void Start()
        {
            characterRate = new TimerClass(charRate);

            switch (dialogueText)
            {
                case DialogueDatabase.DialogueText.None:
                    textOut = string.Empty;
                    break;
                case DialogueDatabase.DialogueText.Dialogue_Intro_01:
                    GetText(DialogueDatabase.Dialogue_Intro_01.text);
                    break;
                case DialogueDatabase.DialogueText.Dialogue_Intro_02:
                    GetText(DialogueDatabase.Dialogue_Intro_02.text);
                    break;
                case DialogueDatabase.DialogueText.Dialogue_Intro_03:
                    GetText(DialogueDatabase.Dialogue_Intro_03.text);
                    break;
                case DialogueDatabase.DialogueText.Dialogue_Intro_04:
                    GetText(DialogueDatabase.Dialogue_Intro_04.text);
                    break;
                case DialogueDatabase.DialogueText.Dialogue_Intro_05:
                    GetText(DialogueDatabase.Dialogue_Intro_05.text);
                    break;
                case DialogueDatabase.DialogueText.Dialogue_Intro_06:
                    GetText(DialogueDatabase.Dialogue_Intro_06.text);
                    break;
                case DialogueDatabase.DialogueText.Dialogue_Intro_07:
                    GetText(DialogueDatabase.Dialogue_Intro_07.text);
                    break;
                case DialogueDatabase.DialogueText.Dialogue_Intro_08:
                    GetText(DialogueDatabase.Dialogue_Intro_08.text);
                    break;
                case DialogueDatabase.DialogueText.Dialogue_Intro_09:
                    GetText(DialogueDatabase.Dialogue_Intro_09.text);
                    break;
            }

            // Sound FX
            audio.clip = soundFX;
        }

	    void Update() 
        {
            if (!isActive)
                return;

            if (isFinished)
            {
                isActive = false;
            }

		    // A finished dialogue is switched off just above, so it clears its text here and
		    // stops.
		    if (lines == null || lines.Length == 0 || !isActive) 
            {
			    textOut = string.Empty;
			    return;
		    }

            if (takeTime)
            {
                // Schedules the next character nextTime seconds from now, 0.1 normally; takeTime
                // is re-armed only while characters remain, so after the last one waitTime keeps
                // the time it was scheduled.
                characterRate.waitTime = Time.time + characterRate.nextTime;
                takeTime = false;
            }

		    if (TimerEvents.ApplyNextTime(characterRate.waitTime, Time.time)) 
            {
                UpdateText();
                if (i < lines[currentLine].characterArray.Length)
                {
                    takeTime = true;
                }
		    }

            // Example: a 70-character line typed at 0.1 s per character takes about 7 seconds, and
            // the next line starts 1 second after that.
            if (i == lines[currentLine].characterArray.Length && Time.time > characterRate.waitTime + 1 && currentLine < lines.Length - 1)
            {
                NextLine();
                takeTime = true;
            }

            if (Input.GetKeyDown(KeyCode.Return))
            {
                NextLine();
                FasterRate();
            }

            // The 4 seconds are counted from when the last character of the last line was
            // scheduled.
            if (i == lines[lines.Length-1].characterArray.Length && Time.time > characterRate.waitTime + 4)
            {
                isFinished = true;
            }
	    }

	    void GetText(string[] text) 
        {
		    lines = new TextLine[text.Length];

		    for (int i = 0; i < lines.Length; i++) 
            {
			    lines[i] = new TextLine();
			    lines[i].characterArray = text[i].ToCharArray();
		    }
		    i = 0;
		    currentLine = 0;
            linesPerPage = 2;
		    textOut = ClearLine(textOut);
	    }

	    /// <summary>
	    /// Ignores its argument and always returns an empty string.
	    /// </summary>
	    string ClearLine(string text)
        {
		    return string.Empty;
	    }

	    void UpdateText () 
        {
		    textOut += AddCharacter(lines[currentLine], i);
            // The sound plays only when a character was actually appended.
            if (AddCharacter(lines[currentLine], i) != string.Empty && i < lines[currentLine].characterArray.Length)
            {
                audio.PlayOneShot(soundFX);
            }
            if (i < lines[currentLine].characterArray.Length)
            {
                i++;
            }
	    }

        void NextLine()
        {
            if (i == lines[currentLine].characterArray.Length)
            {
                if (currentLine < lines.Length - 1)
                {
                    textOut += "\n";
                    currentLine++;
                    i = 0;
                    characterRate.nextTime = charRate;
                }
                if (currentLine > linesPerPage && i == 0)
                {
                    linesPerPage += 3;
                    textOut = string.Empty;
                }

            }
        }

        void FasterRate()
        {
            // Only speeds up a line that is part-way typed, from 0.1 to 0.01 seconds per
            // character; NextLine restores the normal rate.
            if (i > 0 && i < lines[currentLine].characterArray.Length)
            {
                characterRate.nextTime = 0.01f;
            }
        }

	    string AddCharacter(TextLine line, int index) 
        {
		    if (index < line.characterArray.Length) 
            {
			    return line.characterArray[index].ToString();
		    }
		    return string.Empty;	
	    }

    }
