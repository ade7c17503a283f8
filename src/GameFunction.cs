/// <summary>The part of the client the player is in, as GameManager keeps it; null before the lobby.</summary>
public sealed class GameFunction
{
    public static readonly GameFunction enFunc_Default = new GameFunction("Default");
    public static readonly GameFunction enFunc_Lottery = new GameFunction("Lottery");

    private readonly string name;

    private GameFunction(string name)
    {
        this.name = name;
    }

    public override string ToString()
    {
        return name;
    }
}
