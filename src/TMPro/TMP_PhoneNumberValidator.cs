/*
 * TextMeshPro input validator that rejects non-digits and formats digits as (xxx) xxx-xxxx while
 * typing, inserting the bracket, space and dash itself. Each keystroke appends to the end of the
 * text, whatever the caret position, and sets pos to the new text length.
 */
using UnityEngine;

namespace TMPro
{
    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");

            // Valid characters are characters '0' through '9'
            if (ch < '0' || ch > '9')
                return (char)0;

            int length = text.Length;

            // Format input text to the format:
            //  (xxx) xxx-xxxx

            for (int i = 0; i <= length; i++)
            {
                if (i == 0)
                {
                    if (i == length)
                        text = "(" + ch;
                    pos = 2;
                }
                else if (i == 1)
                {
                    if (i == length)
                        text = text + ch;
                    pos = 2;
                }
                else if (i == 2)
                {
                    if (i == length)
                        text = text + ch;
                    pos = 3;
                }
                else if (i == 3)
                {
                    if (i == length)
                        text = text + ch + ") ";
                    pos = 6;
                }
                else if (i == 4)
                {
                    // Lengths 1, 4, 5 and 9 cover text that lacks a separator: "(555" at length 4
                    // gets ") " before the digit, ending at length 7 with pos 7.
                    if (i == length)
                        text = text + ") " + ch;
                    pos = 7;
                }
                else if (i == 5)
                {
                    if (i == length)
                        text = text + " " + ch;
                    pos = 7;
                }
                else if (i == 6)
                {
                    if (i == length)
                        text = text + ch;
                    pos = 7;
                }
                else if (i == 7)
                {
                    if (i == length)
                        text = text + ch;
                    pos = 8;
                }
                else if (i == 8)
                {
                    if (i == length)
                        text = text + ch + "-";
                    pos = 10;
                }
                else if (i == 9)
                {
                    if (i == length)
                        text = text + "-" + ch;
                    pos = 11;
                }
                else if (i == 10)
                {
                    if (i == length)
                        text = text + ch;
                    pos = 11;
                }
                else if (i == 11)
                {
                    if (i == length)
                        text = text + ch;
                    pos = 12;
                }
                else if (i == 12)
                {
                    if (i == length)
                        text = text + ch;
                    pos = 13;
                }
                else if (i == 13)
                {
                    if (i == length)
                        text = text + ch;
                    pos = 14;
                }
            }

            return ch;
        }
    }
}
