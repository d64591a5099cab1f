/*
 * Holds each dialogue as a static array of strings, one string per line, which DialogueController
 * passes to GetText when its dialogueText enum names that entry.
 */
using UnityEngine;

namespace DialogueDatabase
{
    public struct Dialogue_Intro_01
    {
        public static string[] text = new string[]
    {
        "ANCIENT SCRIPTURES TELL A STORY ABOUT A MYTHICAL PLACE IN THE UNIVERSE.",
        "A PLACE SO POWERFUL THAT IT COULD CHANGE THE BALANCE OF THE UNIVERSE.",
        "IT IS WRITTEN THAT THE PLACE HOLDS THE KEY OF UNLIMITED POWER."
    };
    }

    public struct Dialogue_Intro_02
    {
        public static string[] text = new string[]
    {     
        "// 4425 A.D – LAZARUS NEBULA.",
        "// 76 BILLION LIGHT YEARS BEYOND THE KNOWN UNIVERSE.",
        "// ENDOLON SYSTEM.",
    };
    }
}
