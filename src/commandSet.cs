/// <summary>
/// A script command. A choice command's message holds the choices, each ended by '\n'.
/// </summary>
public class commandSet
{
    public string message = "";
}
