/// <summary>
/// Interpolation helpers for fades.
/// </summary>
public static class LerpTools
{
    /// <summary>
    /// The value between from and to after elapsed of duration seconds; exactly to once elapsed
    /// reaches duration.
    /// </summary>
    public static float LerpSalce(float from, float to, float duration, float elapsed)
    {
        if (elapsed >= duration)
        {
            return to;
        }
        return from + (to - from) * elapsed / duration;
    }
}
