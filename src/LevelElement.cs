/// <summary>
/// Declares a class with no fields or methods.
/// </summary>
public class LevelElement
{
}
