/// <summary>
/// Keeps one shared GameInterface in a static field, which any instance can replace.
/// </summary>
public abstract class GameInterface
{
    public static GameInterface gameInterface;

    public void SetInterface(GameInterface ga)
    {
        gameInterface = ga;
    }
}

public class GameInterfaceImp : GameInterface
{
}
