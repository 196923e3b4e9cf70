// Stand-in for the game's HUD: it keeps the message it shows and writes each to the console.
public class MonoSingleton<T> where T : new()
{
    public static T Instance = new();
}

public class HudMessageReceiver : MonoSingleton<HudMessageReceiver>
{
    public string Message = "";

    public void SendHudMessage(string message, string text2, string text3, int number, bool flag)
    {
        Message = message;
        Console.WriteLine($"[HUD] {message}");
    }

    public void ClearMessage() => Message = "";
}
