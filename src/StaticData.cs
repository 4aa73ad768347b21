/// <summary>
/// Global static play time counter, starting at zero.
/// </summary>
public static class StaticData
{
    public static int playTime = 0;
}
