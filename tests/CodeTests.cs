/*
 * Drives redeem-code handling end to end. CodeScene builds the game on a save directory with a
 * local test server, and codes are registered on that server with a type letter and a value. The
 * codes are then submitted through dnx.codeEntry or scene.Enter, and Settle lets the requests and
 * replies run. Each test checks the save data, the message shown last and the requests the server
 * saw. A second CodeScene on the same save directory and server stands for a restart, so records
 * and finished states must survive the reload, and every test stops its server at the end.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CodeTests
{
    /// <summary>
    /// Always reads through CGlobalMgr, so after a restart it gives the new scene's save data, not
    /// the old one's.
    /// </summary>
    static CSaveData Save { get { return CGlobalMgr.SaveMgr.saveData; } }

    [Fact]
    public void ABitsCodeAddsBitsFinishesAndSavesItsRecord()
    {
        CodeScene scene = new CodeScene();
        scene.server.Register("BITS500", "B", "500");
        // Entered in lower case, yet the saved record's sku is "BITS500".
        scene.dnx.codeEntry("bits500");
        scene.Settle();
        Assert.Equal(500, Save.PlayerInfo.Bits);
        Assert.Equal("500 Bits have been added.", scene.Last);
        // The wait message must have been shown at some point during the exchange, not only the
        // final one.
        Assert.Contains("Please wait...", scene.shown);

        // After the restart Bits are still 500, not 1000, so the finished record is expected to
        // keep the code from being granted twice.
        CodeScene restarted = new CodeScene(scene.saveDir, scene.server);
        CSaveData.Record record = Save.PurchaseRecord.records.Single();
        Assert.Equal(500, Save.PlayerInfo.Bits);
        Assert.True(record.Finished);
        Assert.Equal("BITS500", record.ItemSku);
        Assert.Equal(EShopType.CODE, record.ShopType);
        Assert.Equal(EShopItemType.BITS, record.ItemType);
        // The order id of a code record is expected to be the device identifier from sysinfo0.
        Assert.Equal(Save.sysinfo0.identifier, record.OrderID);
        restarted.server.Stop();
    }

    [Fact]
    public void ABadlyFormedCodeOrNoNetworkIsRefusedBeforeTheServer()
    {
        CodeScene scene = new CodeScene();
        // An empty code and "AB-12" are both refused as format errors, and with no network the
        // request is refused too; the empty request list confirms none of the three reached the
        // server.
        scene.Enter("");
        Assert.Equal(CMultiLangMgr.getString("_error_entry_format_error"), scene.Last);
        scene.Enter("AB-12");
        Assert.Equal(CMultiLangMgr.getString("_error_entry_format_error"), scene.Last);
        Application.internetReachability = NetworkReachability.NotReachable;
        scene.Enter("GIFT2026");
        Assert.Equal(CMultiLangMgr.getString("_error_network_error"), scene.Last);
        Assert.Empty(scene.server.requests);
        scene.server.Stop();
    }

    [Fact]
    public void EachServerErrorShowsItsMessage()
    {
        CodeScene scene = new CodeScene();
        scene.server.Register("RANK5", "R", "5");
        scene.dnx.codeEntry("NOSUCHCODE");
        scene.Settle();
        Assert.Equal(CMultiLangMgr.getString("_error_code_used_or_error"), scene.Last);
        // Committing with order "1" is expected to give the format error message, not the code
        // error.
        scene.dnx.codeCommit("NOSUCHCODE", "1");
        scene.Settle();
        Assert.Equal(CMultiLangMgr.getString("_error_entry_format_error"), scene.Last);
        scene.dnx.codeEntry("RANK5");
        scene.Settle();
        Assert.Equal(5, Save.PlayerInfo.Rank);
        // Committing RANK5 a second time after it was entered gives the used message, and the rank
        // stays 5.
        scene.dnx.codeCommit("RANK5", Save.sysinfo0.identifier);
        scene.Settle();
        Assert.Equal(CMultiLangMgr.getString("_error_code_used"), scene.Last);
        scene.server.Register("RANK9", "R", "9");
        scene.dnx.codeEntry("RANK9");
        // Replacing the {1} order placeholder with "other" makes the commit for RANK9 go out under
        // a wrong order, which should end in the code error.
        scene.dnx.commitCodeUrl = scene.server.CommitCodeUrl.Replace("{1}", "other");
        scene.Settle();
        Assert.Equal(CMultiLangMgr.getString("_error_code_error"), scene.Last);
        // With the server in maintenance the maintenance message shows, and the rank still being 5
        // proves RANK9 was never granted.
        scene.server.maintenance = true;
        scene.dnx.codeEntry("RANK9");
        scene.Settle();
        Assert.Equal(CMultiLangMgr.getString("_error_server_maintenance"), scene.Last);
        Assert.Equal(5, Save.PlayerInfo.Rank);
        scene.server.Stop();
    }

    [Fact]
    public void AnUnknownPackageAndTextThatIsNoJsonGiveTheCodeError()
    {
        CodeScene scene = new CodeScene();
        // A package code whose package id is unknown should give the code error, not a grant.
        scene.server.Register("PACKX", "P", "nopack");
        scene.dnx.codeEntry("PACKX");
        scene.Settle();
        Assert.Equal(CMultiLangMgr.getString("_error_code_error"), scene.Last);
        // Sending the entry request to the status path gives a reply the game cannot use as an
        // entry result, so it should end in the code error without saving any record.
        scene.dnx.addEntryUrl = scene.server.baseUrl + "status?code={0}&order={1}";
        scene.server.Register("BITS1", "B", "1");
        scene.dnx.codeEntry("BITS1");
        scene.Settle();
        Assert.Equal(CMultiLangMgr.getString("_error_code_error"), scene.Last);
        Assert.Empty(Save.PurchaseRecord.records);
        scene.server.Stop();
    }

    [Fact]
    public void PremiumAndPackageCodesGrantTheirItems()
    {
        CodeScene scene = new CodeScene();
        // With AutoSynSave on, the test expects two network save uploads after the two codes are
        // granted.
        Save.Setting.AutoSynSave = true;
        scene.server.Register("PREMIUM1", "I", "Premium");
        scene.server.Register("PACK2", "P", "pack2");
        scene.dnx.codeEntry("PREMIUM1");
        scene.Settle();
        Assert.Equal(Save.PlayerInfo.FULL, Save.PlayerInfo.FullVersion);
        // Creating and stepping a free play scene gives CGlobalMgr.FreePlay a page. Granting the
        // package and pressing OK must then replace that page with a new one whose pageType is 0.
        new GameObject("FreePlayScene").AddComponent<CFreePlaySceneMgr>();
        Engine.Step();
        CFreePlayPage page = CGlobalMgr.FreePlay.get();
        scene.dnx.codeEntry("PACK2");
        scene.Settle();
        Assert.Contains("pack2", Save.PlayerInfo.OwnedPackages);
        Assert.Equal("Duo Pack has been added.", scene.Last);
        scene.PressOK();
        Assert.Empty(scene.Boxes());
        Assert.NotSame(page, CGlobalMgr.FreePlay.get());
        Assert.Equal(0, CGlobalMgr.FreePlay.get().pageType);
        Assert.Equal(2, CGlobalMgr.NetworkSave.uploads);
        scene.server.Stop();
    }

    [Fact]
    public void CheckAllLocalRecordCommitsOnlyUnfinishedCodeRecords()
    {
        CodeScene scene = new CodeScene();
        scene.server.Register("BITS300", "B", "300");
        // Pointing the commit at the "down" path leaves the BITS300 record unfinished, which the
        // restart below must then commit.
        scene.dnx.commitCodeUrl = scene.server.baseUrl + "down?code={0}&order={1}";
        scene.dnx.codeEntry("BITS300");
        scene.Settle();
        Assert.False(Save.PurchaseRecord.records.Single().Finished);
        // Adds a finished CODE record and an unfinished STORE record, neither of which the restart
        // may commit.
        foreach (EShopType shop in new[] { EShopType.CODE, EShopType.STORE })
        {
            CSaveData.Record other = Save.PurchaseRecord.MakeRecord();
            other.ItemSku = "OTHER" + shop;
            other.ShopType = shop;
            other.Finished = shop == EShopType.CODE;
            Save.PurchaseRecord.Add(other);
        }
        CGlobalMgr.SaveMgr.Save();

        CodeScene restarted = new CodeScene(scene.saveDir, scene.server);
        restarted.Settle();
        Assert.Equal(300, Save.PlayerInfo.Bits);
        Assert.True(Save.PurchaseRecord.records[0].Finished);
        // The restart sends only one new request, the commit for BITS300. Bits stay at 300 rather
        // than 600, so the code is committed again but not granted again.
        Assert.Equal(new[] { "add BITS300", "down BITS300", "commit BITS300" }, scene.server.requests);
        scene.server.Stop();
    }
}
