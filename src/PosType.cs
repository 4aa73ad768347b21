/// <summary>
/// Names two position spaces, world and local.
/// </summary>
public enum PosType
{
	World,
	Local
}
