/*
 * Defines named properties: a serializable base holds a name, and subclasses add an integer or a
 * string value.
 */
using System;

namespace CCGKit
{
    [Serializable]
    public class Property
    {
        public string name;
    } /* Property */

    public class IntProperty : Property
    {
        public int value;
    } /* IntProperty */

    public class StringProperty : Property
    {
        public string value;
    } /* StringProperty */

} // namespace CCGKit
