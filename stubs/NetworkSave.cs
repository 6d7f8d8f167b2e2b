// Stands in for the cloud save, a sign-in service that is not rebuilt here: Save counts the
// uploads it was asked for, so a run can read how often the save would have been uploaded.
public class NetworkSave
{
    public int uploads;

    public void Save(ENetworkSource source, ENetworkSaveAction action, bool flag)
    {
        uploads++;
    }
}
