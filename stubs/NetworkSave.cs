// Stands in for the cloud save, a sign-in service that is not rebuilt here: Save keeps the save it
// was handed, so a run can read what would have been uploaded.
public class NetworkSave
{
    public string uploaded;
    public int uploads;

    public void Save(ENetworkSource source, ENetworkSaveAction action, bool flag)
    {
        uploaded = CGlobalMgr.SaveMgr.ToJson();
        uploads++;
    }
}
