/// <summary>
/// Holds a prop's name and its time, price and info arrays.
/// </summary>
public class Prop
{
    public string Name;
    public int[] Time;
    public int[] Price;
    public string[] Info;
}
