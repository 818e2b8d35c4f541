/// <summary>
/// One element that Advanced_InputNavigator can move to: its type says which of the property
/// objects holds it.
/// </summary>
[System.Serializable]
public class Navigatable
{
    public enum objecttype { Button, MenuButton, Selectable, Dropdown, Toggle, EditInputField }

    public objecttype Type;
    public Buttonproperties Buttonobject;
    public MenuButtonproperties MenuButtonobject;
    public SelectableButtonproperties Selectableobject;
    public DropdownButtonproperties Dropdownobject;
    public Toggleproperties Toggleobject;
    public EditInputfieldproperties EditInputfieldobject;
}
