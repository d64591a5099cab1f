/*
 * Lists the screen sizes the display driver reports and sorts them in natural order.
 * GetResolutions walks the driver's mode list through a Win32 call and reduces each mode to a
 * "width x height" string, dropping repeats. SortResolutions then orders those strings with
 * AlphanumComparator, so numbers compare by value and not by character.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;

namespace DralaRioLauncher
{
    class Resolution
    {
        /// <summary>
        /// Sequential layout with ANSI strings mirrors the Win32 DEVMODE structure field for field.
        /// Reordering or resizing a field would shift every later field the call fills in.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct DEVMODE
        {
            private const int CCHDEVICENAME = 32;
            private const int CCHFORMNAME = 32;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHDEVICENAME)]
            public string dmDeviceName;
            public short dmSpecVersion;
            public short dmDriverVersion;
            public short dmSize;
            public short dmDriverExtra;
            public int dmFields;
            public int dmPositionX;
            public int dmPositionY;
            public int dmDisplayOrientation;
            public int dmDisplayFixedOutput;
            public short dmColor;
            public short dmDuplex;
            public short dmYResolution;
            public short dmTTOption;
            public short dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHFORMNAME)]
            public string dmFormName;
            public short dmLogPixels;
            public short dmBitsPerPel;
            public int dmPelsWidth;
            public int dmPelsHeight;
            public int dmDisplayFlags;
            public int dmDisplayFrequency;
            public int dmICMMethod;
            public int dmICMIntent;
            public int dmMediaType;
            public int dmDitherType;
            public int dmReserved1;
            public int dmReserved2;
            public int dmPanningWidth;
            public int dmPanningHeight;
        }

        /// <summary>
        /// Declared without CharSet, so the ANSI entry point is used, matching the ANSI layout of
        /// DEVMODE. A null device name asks about the current display device.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool EnumDisplaySettings(string deviceName, int modeNum, ref DEVMODE devMode);
        private const int ENUM_CURRENT_SETTINGS = -1;
        private const int ENUM_REGISTRY_SETTINGS = -2;

        public static string[] GetResolutions()
        {
            DEVMODE vDevMode = new DEVMODE();
            // The API reads dmSize to learn which structure version it is filling, so it is set
            // before the first call.
            vDevMode.dmSize = (short)Marshal.SizeOf(typeof(DEVMODE));
            int i = 0;
            List<string> resolutions = new List<string>();

            // Mode numbers start at 0 and rise until the call returns false past the last mode.
            while(EnumDisplaySettings(null, i++, ref vDevMode))
            {
                string res = (vDevMode.dmPelsWidth.ToString() + " x " + vDevMode.dmPelsHeight.ToString());
                // Modes that differ only in color depth or refresh rate produce the same string,
                // so only the first is kept.
                if (!resolutions.Contains(res))
                    resolutions.Add(res);
            }

            return resolutions.ToArray();
        }

        public static string[] SortResolutions(string[] resolutions)
        {
            if (resolutions.Length < 1)
                return resolutions;
            Array.Sort(resolutions, new Resolution.AlphanumComparator());
            return resolutions;
        }

        public class AlphanumComparator : IComparer
        {
            /// <summary>
            /// Splits both strings into runs of digits or non-digits and compares run by run: digit
            /// runs by integer value, others by string comparison. "800 x 600" against "1024 x 768"
            /// compares 800 with 1024 and sorts first, where plain text order would put "1024"
            /// first. A non-string argument counts as equal.
            /// </summary>
            public int Compare(object x, object y)
            {
                string a = x as string;
                if (a == null)
                {
                    return 0;
                }
                string b = y as string;
                if (b == null)
                {
                    return 0;
                }

                int lenA = a.Length;
                int lenB = b.Length;
                int indexA = 0;
                int indexB = 0;

                while (indexA < lenA && indexB < lenB)
                {
                    char chA = a[indexA];
                    char chB = b[indexB];

                    // Buffers are sized to the whole string so any run fits.
                    char[] numA = new char[lenA];
                    int iAA = 0;
                    char[] numB = new char[lenB];
                    int iBB = 0;

                    // The first character is always taken. The run then continues while each
                    // character's digit status matches the run's first character.
                    do
                    {
                        numA[iAA++] = chA;

                        if (++indexA >= lenA)
                            break;
                        chA = a[indexA];
                    }
                    while (Char.IsDigit(chA) == Char.IsDigit(numA[0]));

                    do
                    {
                        numB[iBB++] = chB;

                        if (++indexB >= lenB)
                            break;
                        chB = b[indexB];
                    }
                    while (Char.IsDigit(chB) == Char.IsDigit(numB[0]));

                    string strValueA = new string(numA);
                    string strValueB = new string(numB);

                    int result;

                    if (Char.IsDigit(numA[0]) && Char.IsDigit(numB[0]))
                    {
                        int nValueA = Int32.Parse(strValueA);
                        int nValueB = Int32.Parse(strValueB);
                        result = nValueA.CompareTo(nValueB);
                    }
                    else
                    {
                        result = strValueA.CompareTo(strValueB);
                    }

                    if (result != 0)
                        return result;
                }

                // When all compared runs are equal, the shorter string sorts first.
                return (lenA - lenB);
            }
        }
    }
}
