/*
 * Holds the intro sequence text as static string arrays, one struct per step from 03 to 09. Each
 * array element is a separate line for that step. The structs carry no instance data, so callers
 * read the static text field directly.
 */
using UnityEngine;

namespace DialogueDatabase
{
    public struct Dialogue_Intro_03
    {
        public static string[] text
            = { "// A SMALL SPACE SHIP IS CLOSING IN ON THE SYSTEM AFTER PICKING UP AN ANOMALY ORIGINATING FROM THE NEARBY PLANET." };
    }

    public struct Dialogue_Intro_04
    {
        /// <summary>
        /// This step has two lines, while the other steps have one to three.
        /// </summary>
        public static string[] text
            = { "// A SMALL RECON SHUTTLE IS ENTERING THE PLANET'S ATMOSPHERE TO INVESTIGATE THE SOURCE OF THE ANOMALY.",
                "// SCANNING THE PLANET'S SURFACE AND ATMOSPHERE... NITROGEN LEVEL... OK. HYDROGEN LEVEL... OK."
}

        ;
    }

    public struct Dialogue_Intro_05
    {
        public static string[] text
            = { "// ALERT.", "// ENERGY SPIKE DETECTED.", "// WARNING! TARGET LOCKED." };
    }

    public struct Dialogue_Intro_06
    {
        public static string[] text
            = { "// KADOOSH!" };
    }

    public struct Dialogue_Intro_07
    {
        public static string[] text
            = { "// WARNING!", "// SYSTEMS CRITICAL.", "// ENGINE FAILURE." };
    }

    public struct Dialogue_Intro_08
    {
        /// <summary>
        /// The countdown is a single element, so it is shown as one line.
        /// </summary>
        public static string[] text
            = { "// CRASH IMMINENT.", "// IMPACT IN .....5.....4.....3.....2.....1....." };
    }

    public struct Dialogue_Intro_09
    {
        public static string[] text
            = { "// SEVERAL HOURS LATER..." };
    }
}
