/// <summary>
/// A note of a map.
/// </summary>
public interface INote
{
}
