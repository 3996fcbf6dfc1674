/*
 * Formats digits typed into a TextMeshPro input field as (ddd) ddd-dddd. Validate rejects
 * non-digits, then walks every index from 0 up to the current text length. Only the case whose
 * index equals the length appends, so each call adds one digit plus any separators due there, and
 * pos ends at the value set by that last case.
 */
using UnityEngine;

namespace TMPro
{
    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function which returns acceptable (or modified) input.
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");
            // The null char is returned for anything outside 0–9.
            if (ch < '0' || ch > '9') return (char)0;

            int length = text.Length;
            // The bound is <= length so that the slot one past the end is visited; at 14 or more
            // characters no case matches it, the text stays unchanged and pos stays 14.
            for (int i = 0; i <= length; i++)
            {
                switch (i)
                {
                    case 0:
                        if (i == length)
                            text = "(" + ch;

                        pos = 2;

                        continue;

                    case 1:
                        if (i == length)
                            text += ch;

                        pos = 2;
                        continue;

                    case 2:
                        if (i == length)
                            text += ch;

                        pos = 3;
                        continue;

                    case 3:
                        // Typing the third digit into "(12" gives "(123) " with pos 6, past the
                        // separator.
                        if (i == length)
                            text += ch + ") ";

                        pos = 6;
                        continue;

                    case 4:
                        // Catches text that ends right before a separator, so "(123" becomes
                        // "(123) 4"; cases 5 and 9 do the same for the space and the hyphen.
                        if (i == length)
                            text += ") " + ch;

                        pos = 7;
                        continue;

                    case 5:
                        if (i == length)
                            text += " " + ch;

                        pos = 7;
                        continue;

                    case 6:
                        if (i == length)
                            text += ch;

                        pos = 7;
                        continue;

                    case 7:
                        if (i == length)
                            text += ch;

                        pos = 8;
                        continue;

                    case 8:
                        // "(123) 45" plus 6 gives "(123) 456-" and pos 10.
                        if (i == length)
                            text += ch + "-";

                        pos = 10;
                        continue;

                    case 9:
                        if (i == length)
                            text += "-" + ch;

                        pos = 11;
                        continue;

                    case 10:
                        if (i == length)
                            text += ch;

                        pos = 11;
                        continue;

                    case 11:
                        if (i == length)
                            text += ch;

                        pos = 12;
                        continue;

                    case 12:
                        if (i == length)
                            text += ch;

                        pos = 13;
                        continue;

                    case 13:
                        if (i == length)
                            text += ch;

                        pos = 14;
                        continue;
                }
            }
            return ch;
        }
    }
}
