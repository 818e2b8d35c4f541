/// <summary>One row of the recyclable scroller example.</summary>
public class ContactInfoTest
{
    public string Name;
}
