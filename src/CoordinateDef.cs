using UnityEngine;

/// <summary>
/// Script coordinates are pixels of a 1280x720 screen, origin top-left and y down. The canvas is
/// 1920x1080, origin at the centre and y up, and fills the screen.
/// </summary>
public static class CoordinateDef
{
    /// <summary>
    /// Canvas pixels per script pixel.
    /// </summary>
    public const float ResolutionScale = 1.5f;
    public const float FontScale = ResolutionScale;
    public const float VaildWidth = 1920f;
    public const float VaildHeight = 1080f;

    public static Vector2 FixedResolutionCoordinate(Vector2 pos)
    {
        return pos * ResolutionScale;
    }

    /// <summary>
    /// Moves canvas pixels counted from the top-left to the centre origin with y up.
    /// </summary>
    public static Vector2 FixedCoordinate(Vector2 pos)
    {
        return new Vector2(pos.x - VaildWidth / 2, VaildHeight / 2 - pos.y);
    }
}
