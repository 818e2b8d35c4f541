/*
 * Unity property attribute that stores the condition string passed to its constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
 

public class ConditionalPropertyAttribute : PropertyAttribute
{
    public string condition;

    public ConditionalPropertyAttribute(string condition)
    {
        this.condition = condition;
    }
}
