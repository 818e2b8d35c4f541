/// <summary>Reply of users/random-tips.</summary>
public class TipResult
{
    public Tip data;

    public class Tip
    {
        public string tips;
    }
}
