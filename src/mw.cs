/// <summary>The part of the client the player is in, as GameManager keeps it; null before the lobby.</summary>
public sealed class mw
{
    public static readonly mw enFunc_Default = new mw("Default");
    public static readonly mw enFunc_Lottery = new mw("Lottery");

    private readonly string name;

    private mw(string name)
    {
        this.name = name;
    }

    public override string ToString()
    {
        return name;
    }
}
