/*
 * TextMeshPro input validator that accepts only ASCII digits, appending each one at the end of the
 * text and rejecting anything else by returning char 0.
 */
using UnityEngine;
using TMPro;

namespace TMPro
{
    [System.Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            if (ch >= '0' && ch <= '9')
            {
                text += ch;
                pos += 1;
                return ch;
            }

            return (char)0;
        }
    }
}
