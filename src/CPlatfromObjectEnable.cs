using UnityEngine;

public class CPlatfromObjectEnable : MonoBehaviour
{

    public enum Platfrom
    {
        GPG,
        IOS
    }

    [System.Serializable]
    public class PlatfromObj
    {
        public Platfrom platfrom;
        public bool active;
    }

    public PlatfromObj[] platfromObj;

    // Use this for initialization
    void Start()
    {
        Platfrom platfrom = Platfrom.GPG;

#if UNITY_IOS
		platfrom = Platfrom.IOS;
#endif

        // Every matching entry calls SetActive, so the last match decides.
        for (int i = 0; i < platfromObj.Length; i++)
        {
            if (platfromObj[i].platfrom == platfrom)
            {
                gameObject.SetActive(platfromObj[i].active);
            }
        }

        // Removes itself so the check runs only once per object.
        Destroy(this);
    }
}
