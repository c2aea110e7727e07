/// <summary>
/// The script player; while it is paused, dialogs take no input.
/// </summary>
public class scriptPlayer
{
    public static bool pause = false;
}
