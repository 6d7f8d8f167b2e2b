using UnityEngine;

/// <summary>
/// On a title prefab: the ids of the pieces it is shown with.
/// </summary>
public class CAvatorParts : MonoBehaviour
{
    public string avatorId;
    public string titleId;
    public string frontId;
    public string backgroundId;

    public void setAvatorParts(string avatorId, string titleId, string frontId, string backgroundId)
    {
        this.avatorId = avatorId;
        this.titleId = titleId;
        this.frontId = frontId;
        this.backgroundId = backgroundId;
    }
}
