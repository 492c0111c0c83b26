using UnityEngine;

/// <summary>
/// The tints the game puts on its sprites.
/// </summary>
public static class GameColors
{
    // normal
    public static Color White() { return new Color(1f, 1f, 1f, 1f); }
    // fully transparent
    public static Color Hide() { return new Color(1f, 1f, 1f, 0f); }
    // hit
    public static Color Red() { return new Color(1f, 0.4f, 0.4f, 1f); }
    // poisoned
    public static Color Green() { return new Color(0.5f, 1f, 0.5f, 1f); }
    // frozen or slowed
    public static Color Blue() { return new Color(0.5f, 0.7f, 1f, 1f); }
    // slowed again
    public static Color WhiteBlue() { return new Color(0.75f, 0.85f, 1f, 1f); }
    // a disabled button
    public static Color unenableColor() { return new Color(0.5f, 0.5f, 0.5f, 1f); }
}
