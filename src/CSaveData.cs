/*
 * The data kept in the player's save. It holds the save's identifier, the purchase records, the
 * player's bits, rank, full-version flag and owned packages, and the auto-sync setting. Every part
 * starts out non-null and empty, so a new save can be used at once.
 */
using System.Collections.Generic;

/// <summary>
/// What the save holds.
/// </summary>
public class CSaveData
{
    public class SysInfo
    {
        /// <summary>
        /// Made once, when the save is made; it names the save's orders.
        /// </summary>
        public string identifier;
    }

    public class Record
    {
        public string ItemSku;
        public string OrderID;
        public EShopType ShopType;
        public EShopItemType ItemType;
        public string Content;
        public bool Finished;
    }

    public class PurchaseRecordInfo
    {
        /// <summary>
        /// Records are kept in the order they were added.
        /// </summary>
        public List<Record> records = new List<Record>();

        /// <summary>
        /// The new record is not stored; it has to be passed to Add.
        /// </summary>
        public Record MakeRecord()
        {
            return new Record();
        }

        public void Add(Record record)
        {
            records.Add(record);
        }
    }

    public class PlayerInfoData
    {
        public int Bits;
        public int Rank;
        public int FullVersion;
        public List<string> OwnedPackages = new List<string>();

        /// <summary>
        /// The FullVersion value of the full version.
        /// </summary>
        public int FULL
        {
            // FullVersion equals this value, 1, when the full version is owned.
            get { return 1; }
        }

        public void setPackageOwned(string id, bool owned)
        {
            // Removing first means an id added only through this method is listed at most once.
            // Passing false just removes it, and does nothing if it is absent.
            OwnedPackages.Remove(id);
            if (owned)
                OwnedPackages.Add(id);
        }
    }

    public class SettingInfo
    {
        public bool AutoSynSave;
    }

    public SysInfo sysinfo0 = new SysInfo();
    public PurchaseRecordInfo PurchaseRecord = new PurchaseRecordInfo();
    public PlayerInfoData PlayerInfo = new PlayerInfoData();
    public SettingInfo Setting = new SettingInfo();
}
