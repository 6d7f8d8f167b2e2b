/*
 * Drives a scripted run of gift-code entry. The constructor resets the engine, points the save
 * folder and CDnxServer's two URLs at a CodeServer, then each Enter calls codeEntry, steps frames
 * until the wait box is gone while recording every new box's text, and presses OK on each open
 * box. Run enters an empty code, a short code, a code while the network is unreachable and the
 * same code again once reachable. It then prints the open boxes, purchase records and Bits, and
 * the server's request log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>Scene `code`: gift codes entered in CDnxServer against the stand-in code server.</summary>
public class CodeScene
{
    public CodeServer server;
    public CDnxServer dnx;
    public string saveDir;
    public List<string> shown = new List<string>();
    /// <summary>
    /// Boxes already recorded, so each box's text enters shown once though it stays open over many
    /// frames.
    /// </summary>
    HashSet<CUI_MessageBox> seen = new HashSet<CUI_MessageBox>();

    /// <summary>A new run; a save folder and a server of an earlier run carry over, as after a restart.</summary>
    public CodeScene(string saveDir = null, CodeServer server = null)
    {
        Engine.Reset();
        // A fresh temp folder unless one is passed; passing an earlier run's folder reloads that
        // save.
        this.saveDir = saveDir ?? Path.Combine(Path.GetTempPath(), "rhythm-save-" + Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = this.saveDir;
        // Its Start calls checkAllLocalRecord on a later frame, after the URLs below are set.
        new GameObject("GlobalMgr").AddComponent<CGlobalMgr>();
        this.server = server ?? new CodeServer();
        dnx = CDnxServer.Instance;
        dnx.addEntryUrl = this.server.AddEntryUrl;
        dnx.commitCodeUrl = this.server.CommitCodeUrl;
    }

    public CUI_MessageBox[] Boxes() { return CUILayer.Instance.GetComponentsInChildren<CUI_MessageBox>(); }

    /// <summary>Steps frames until no wait box is left, noting each box as it opens.</summary>
    public void Settle()
    {
        // At most 3000 frames of about 1 ms each; if the wait box never closes, Settle returns
        // with it still open.
        for (int i = 0; i < 3000; i++)
        {
            Engine.Step();
            foreach (CUI_MessageBox box in Boxes().Where(b => seen.Add(b)))
            {
                shown.Add(box.text);
                Console.WriteLine("  box: \"" + box.text + "\"");
            }
            // Boxes with any other text stay open for PressOK.
            if (!Boxes().Any(b => b.text == CMultiLangMgr.getString("_mess_wait"))) return;
            Thread.Sleep(1);
        }
    }

    /// <summary>Presses OK on every open box.</summary>
    public void PressOK()
    {
        foreach (CUI_MessageBox box in Boxes()) Engine.Click(box.GetComponentInChildren<CUI_Button>().gameObject);
        Engine.Step();
    }

    /// <summary>
    /// Throws while no box has been seen.
    /// </summary>
    public string Last { get { return shown.Last(); } }

    public void Enter(string code)
    {
        Console.WriteLine("codeEntry(\"" + code + "\")");
        dnx.codeEntry(code);
        Settle();
        PressOK();
    }

    public void Run()
    {
        Enter("");
        Enter("AB-12");
        // Unreachable for this one entry only; restored before the same code is tried again.
        Application.internetReachability = NetworkReachability.NotReachable;
        Enter("GIFT2026");
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Enter("GIFT2026");
        Console.WriteLine("Open boxes: {0}; purchase records: {1}; Bits {2}", Boxes().Length,
            CGlobalMgr.SaveMgr.saveData.PurchaseRecord.records.Count, CGlobalMgr.SaveMgr.saveData.PlayerInfo.Bits);
        Console.WriteLine("Server saw: " + string.Join(", ", server.requests));
        server.Stop();
    }
}
