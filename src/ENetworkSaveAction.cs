/// <summary>
/// Network save actions; WRITE is the only value.
/// </summary>
public enum ENetworkSaveAction
{
    WRITE
}
