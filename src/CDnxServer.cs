/*
 * Redeems letter-and-digit codes through two server round trips and grants the reward locally.
 * codeEntry validates a code and starts codeEntryCorotine, which asks addEntryUrl what the code
 * grants, stores an unfinished CODE purchase record, saves, and calls codeCommit.
 * codeCommitCorotine asks commitCodeUrl to confirm, finds the matching unfinished record by code
 * and order ID, applies bits, package, rank or premium, marks the record finished and saves.
 * checkAllLocalRecord resubmits every unfinished CODE record, so a grant interrupted between the
 * two requests can be completed later.
 */
using MiniJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class CDnxServer : CSingletonGlobal<CDnxServer>
{
    /// <summary>
    /// Format string for the lookup request: argument 0 receives the upper-cased code and argument
    /// 1 the order ID.
    /// </summary>
    public string addEntryUrl;
    /// <summary>
    /// Format string for the confirm request, filled with the same two arguments as addEntryUrl.
    /// </summary>
    public string commitCodeUrl;

    static Dictionary<string, int> _s;
    static Dictionary<string, int> _v;
    static Dictionary<string, int> _t;

    /// <summary>
    /// Checks the code before any network call. A null or empty code, or one with anything other
    /// than ASCII letters and digits, shows the format error, and no connection shows the network
    /// error. Only a passing code is upper-cased and passed to the lookup coroutine; for example,
    /// "ab12" is sent as "AB12".
    /// </summary>
    public void codeEntry(string code)
    {
        if (!string.IsNullOrEmpty(code))
        {
            // The pattern uses * and so would match an empty string, which is why emptiness is
            // rejected by the check above.
            Regex r = new Regex("^[a-zA-Z0-9]*$");
            if (r.IsMatch(code))
            {
                if (CNetwork.isNetworkConnected())
                {
                    // The coroutine is started on the global manager rather than on this object,
                    // so it runs for as long as that manager's behaviour is active.
                    CGlobalMgr.get().StartCoroutine(this.codeEntryCorotine(code.ToUpper()));
                }
                else
                {
                    CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_network_error"));
                }
            }
            else
            {
                CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_entry_format_error"));
            }
        }
        else
        {
            CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_entry_format_error"));
        }
    }

    /// <summary>
    /// Sends the lookup request and, for a recognised reward, stores a pending purchase before
    /// asking the server to commit. The order ID is the save's sysinfo0 identifier, so every code
    /// redeemed from one save shares it, and records are told apart by code plus order ID.
    /// </summary>
    IEnumerator codeEntryCorotine(string code)
    {
        // Modal wait box with no button; each branch below dismisses it before showing its own
        // message.
        CUI_MessageBox mb = CUILayer.MessageBoxNoBtn(CMultiLangMgr.getString("_mess_wait"));
        var orderID = CGlobalMgr.SaveMgr.saveData.sysinfo0.identifier.ToString();
        var u = string.Format(this.addEntryUrl,code,orderID);
        using WWW w = new WWW(u);
        // Waits until the WWW request finishes. A non-empty error means the request failed and
        // leads to the generic code error at the end.
        yield return w;

        if (string.IsNullOrEmpty(w.error))
        {
            // Any response that does not parse to a JSON object, such as an array or plain text,
            // leaves res null and ends with the generic code error.
            var res = Json.Deserialize(w.text) as Dictionary<string, object>;
            if (res == null)
            {
                mb.Dismiss();
                CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_code_error"));
                yield break;
            }

            // A server-reported error takes precedence over any reward fields. Known error strings
            // map to specific messages and unknown ones to the generic error.
            if (res.ContainsKey("error"))
            {
                mb.Dismiss();
                var err = res["error"].ToString();
                switch (err)
                {
                    case "Server Maintenance":
                        CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_server_maintenance"));
                        break;
                    case "Code Invalid":
                        CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_entry_format_error"));
                        break;
                    case "Code Used":
                        CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_code_used"));
                        break;
                    case "Code Invalid Or Used":
                        CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_code_used_or_error"));
                        break;
                    default:
                        CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_code_error"));
                        break;
                }
            }
            else
            {
                mb.Dismiss();
                // The response must carry both type and content. The type letter picks the reward,
                // and the content is checked before anything is stored, so an unusable reward
                // writes no record.
                if (res.ContainsKey("type") && res.ContainsKey("content"))
                {
                    var type = res["type"].ToString();
                    var content = res["content"].ToString();
                    switch (type)
                    {
                        // Bits: the content must parse as an int, e.g. "500". The string itself is
                        // stored and parsed again at commit time.
                        case "B":
                            int bits = 0;
                            if (int.TryParse(content, out bits))
                            {
                                // The record is saved with Finished false before the commit
                                // request. If that request fails or the app stops,
                                // checkAllLocalRecord can still find and resubmit it. ItemSku
                                // holds the upper-cased code that codeCommitCorotine matches
                                // against.
                                var pc = CGlobalMgr.SaveMgr.saveData.PurchaseRecord.MakeRecord();
                                pc.ItemSku = code;
                                pc.OrderID = orderID;
                                pc.ShopType = EShopType.CODE;
                                pc.ItemType = EShopItemType.BITS;
                                pc.Content = content;
                                pc.Finished = false;
                                CGlobalMgr.SaveMgr.saveData.PurchaseRecord.Add(pc);
                                CGlobalMgr.SaveMgr.Save();
                                // codeCommit repeats the format and connectivity checks; if it
                                // fails, the record simply stays unfinished.
                                this.codeCommit(code, orderID);
                            }
                            else
                            {
                                CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_code_error"));
                            }
                            break;
                        case "I":
                            // Item: only the exact content Premium is accepted, and any other item
                            // name is a code error.
                            if (content == "Premium")
                            {
                                var pc = CGlobalMgr.SaveMgr.saveData.PurchaseRecord.MakeRecord();
                                pc.ItemSku = code;
                                pc.OrderID = orderID;
                                pc.ShopType = EShopType.CODE;
                                pc.ItemType = EShopItemType.PREMIUM;
                                pc.Content = content;
                                pc.Finished = false;
                                CGlobalMgr.SaveMgr.saveData.PurchaseRecord.Add(pc);
                                CGlobalMgr.SaveMgr.Save();
                                this.codeCommit(code, orderID);
                            }
                            else
                            {
                                CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_code_error"));
                            }
                            break;
                        case "R":
                            // Rank: the content must parse as an int. At commit it is applied only
                            // if it is higher than the current rank.
                            int ranks = 0;
                            if (int.TryParse(content, out ranks))
                            {
                                var pc = CGlobalMgr.SaveMgr.saveData.PurchaseRecord.MakeRecord();
                                pc.ItemSku = code;
                                pc.OrderID = orderID;
                                pc.ShopType = EShopType.CODE;
                                pc.ItemType = EShopItemType.RANK;
                                pc.Content = content;
                                pc.Finished = false;
                                CGlobalMgr.SaveMgr.saveData.PurchaseRecord.Add(pc);
                                CGlobalMgr.SaveMgr.Save();
                                this.codeCommit(code, orderID);
                            }
                            else
                            {
                                CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_code_error"));
                            }
                            break;
                        case "P":
                            // Package: the content must name a package that getPackageMap
                            // resolves, and the same lookup is repeated at commit.
                            if (CGameSetting.getPackageMap(content) != null)
                            {
                                var pc = CGlobalMgr.SaveMgr.saveData.PurchaseRecord.MakeRecord();
                                pc.ItemSku = code;
                                pc.OrderID = orderID;
                                pc.ShopType = EShopType.CODE;
                                pc.ItemType = EShopItemType.PACKAGE;
                                pc.Content = content;
                                pc.Finished = false;
                                CGlobalMgr.SaveMgr.saveData.PurchaseRecord.Add(pc);
                                CGlobalMgr.SaveMgr.Save();
                                this.codeCommit(code, orderID);
                            }
                            else
                            {
                                CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_code_error"));
                            }
                            break;
                        default:
                            CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_code_error"));
                            break;
                    }                    
                }
                else
                {
                    CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_code_error"));
                }
            }
        }
        else
        {
            mb.Dismiss();
            CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_code_error"));
        }
    }


    /// <summary>
    /// Applies the same validation as codeEntry, then starts the confirm coroutine with the
    /// upper-cased code and the given order ID. It is called both right after a lookup and from
    /// checkAllLocalRecord for stored records.
    /// </summary>
    public void codeCommit(string code, string orderID)
    {
        if (!string.IsNullOrEmpty(code))
        {
            Regex r = new Regex("^[a-zA-Z0-9]*$");
            if (r.IsMatch(code))
            {
                if (CNetwork.isNetworkConnected())
                {
                    CGlobalMgr.get().StartCoroutine(this.codeCommitCorotine(code.ToUpper(), orderID));
                }
                else
                {
                    CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_network_error"));
                }
            }
            else
            {
                CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_entry_format_error"));
            }
        }
        else
        {
            CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_entry_format_error"));
        }
    }

    /// <summary>
    /// Asks the server to confirm the code and, on result Succeed, applies the first unfinished
    /// local record whose ItemSku and OrderID match. Transport, parse and server errors are handled
    /// the same way as in codeEntryCorotine.
    /// </summary>
    IEnumerator codeCommitCorotine(string code,string orderID)
    {
        CUI_MessageBox mb = CUILayer.MessageBoxNoBtn(CMultiLangMgr.getString("_mess_wait"));
        var u = string.Format(this.commitCodeUrl,code,orderID);
        using WWW w = new WWW(u);
        yield return w;

        if (string.IsNullOrEmpty(w.error))
        {
            var res = Json.Deserialize(w.text) as Dictionary<string, object>;
            if (res == null)
            {
                mb.Dismiss();
                CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_code_error"));
                yield break;
            }

            if (res.ContainsKey("error"))
            {
                mb.Dismiss();
                var err = res["error"].ToString();
                switch (err)
                {
                    case "Server Maintenance":
                        CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_server_maintenance"));
                        break;
                    case "Code Invalid":
                        CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_entry_format_error"));
                        break;
                    case "Code Used":
                        CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_code_used"));
                        break;
                    case "Code Invalid Or Used":
                        CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_code_used_or_error"));
                        break;
                    default:
                        CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_code_error"));
                        break;
                }
            }
            else
            {
                mb.Dismiss();
                // Any response whose result is not Succeed, including one with no result key,
                // shows the generic error and leaves the records unfinished for a later retry.
                if (res.ContainsKey("result") && res["result"].ToString() == "Succeed")
                {
                    foreach (var v in CGlobalMgr.SaveMgr.saveData.PurchaseRecord.records)
                    {
                        // Only unfinished records with the same code and order ID qualify, so a
                        // second confirm for an already finished record grants nothing.
                        if (!v.Finished && v.ItemSku == code && v.OrderID == orderID)
                        {
                            switch (v.ItemType)
                            {
                                case EShopItemType.BITS:
                                    int bits = 0;
                                    // If the content no longer parses, the record is left
                                    // unfinished and nothing is granted.
                                    if (int.TryParse(v.Content, out bits))
                                    {
                                        v.Finished = true;
                                        // Bits are added to the balance; for example, a balance of
                                        // 100 and content "500" give 600.
                                        CGlobalMgr.SaveMgr.saveData.PlayerInfo.Bits += bits;
                                        CGlobalMgr.SaveMgr.Save();
                                        var mess = string.Format(CMultiLangMgr.getString("_mess_code_added_bit"), bits);
                                        CUILayer.MessageBoxOK(mess);
                                    }
                                    break;
                                case EShopItemType.PACKAGE:
                                    // The package must still resolve; otherwise the record stays
                                    // unfinished.
                                    if (CGameSetting.getPackageMap(v.Content) != null)
                                    {
                                        v.Finished = true;
                                        CGlobalMgr.SaveMgr.saveData.PlayerInfo.setPackageOwned(v.Content, true);
                                        CGlobalMgr.SaveMgr.Save();

                                        var packName = CGameSetting.getPackageMap(v.Content).packageName;
                                        var mess = string.Format(CMultiLangMgr.getString("_mess_code_added_package"), packName);
                                        // The OK callback dismisses the box and, when the
                                        // free-play page is showing, reloads that page with its
                                        // current page type after ownership has changed.
                                        CUILayer.MessageBox(mess, CUI_MessageBox.MB_Type.OK, delegate (CUI_MessageBox mmb, CUI_MessageBox.MB_ActionType yes)
                                        {
                                            mmb.Dismiss();

                                            if (CGlobalMgr.get().page == CGlobalMgr.Page.FREE_PLAY)
                                            {
                                                CGlobalMgr.FreePlay.load(CFreePlaySceneMgr.InstanceGameObject, CGlobalMgr.FreePlay.get().pageType, null);
                                            }
                                        }
                                        );
                                    }
                                    break;
                                case EShopItemType.RANK:
                                    int ranks = 0;
                                    if (int.TryParse(v.Content, out ranks))
                                    {
                                        v.Finished = true;
                                        // Rank only moves up: at rank 3, content 5 sets rank 5,
                                        // while content 2 keeps rank 3. The record is marked
                                        // finished either way.
                                        if (ranks > CGlobalMgr.SaveMgr.saveData.PlayerInfo.Rank)
                                        {
                                            CGlobalMgr.SaveMgr.saveData.PlayerInfo.Rank = ranks;
                                        }
                                        CGlobalMgr.SaveMgr.Save();
                                        var mess = CMultiLangMgr.getString("_mess_code_added_rank");
                                        CUILayer.MessageBoxOK(mess);
                                    }
                                    break;
                                case EShopItemType.PREMIUM:
                                    v.Finished = true;
                                    // Premium needs no content check; it sets FullVersion to the
                                    // FULL value.
                                    CGlobalMgr.SaveMgr.saveData.PlayerInfo.FullVersion = CGlobalMgr.SaveMgr.saveData.PlayerInfo.FULL;
                                    CGlobalMgr.SaveMgr.Save();
                                    CUILayer.MessageBoxOK(CMultiLangMgr.getString("_mess_code_added_premium"));
                                    break;
                                default:
                                    break;
                            }                            
                            // Leaves the loop after the first matching record, whether or not it
                            // was granted, so at most one record is applied per confirm.
                            break;
                        }
                    }

                    // Runs after any Succeed response, even when no matching record was found, and
                    // requests a network save write only when AutoSynSave is on.
                    if(CGlobalMgr.SaveMgr.saveData.Setting.AutoSynSave)
                    {
                        CGlobalMgr.NetworkSave.Save(ENetworkSource.LOCAL_OR_REMOTE, ENetworkSaveAction.WRITE, true);
                    }
                }
                else
                {
                    CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_code_error"));
                }
            }
        }
        else
        {
            mb.Dismiss();
            CUILayer.MessageBoxOK(CMultiLangMgr.getString("_error_code_error"));
        }
    }

    /// <summary>
    /// Resubmits every unfinished CODE record through codeCommit and ignores records from other
    /// shop types. Each call starts its own coroutine and wait box, so several pending records send
    /// several confirm requests at the same time.
    /// </summary>
    public void checkAllLocalRecord()
    {
        foreach (var v in CGlobalMgr.SaveMgr.saveData.PurchaseRecord.records)
        {
            if (!v.Finished && v.ShopType == EShopType.CODE)
            {
                this.codeCommit(v.ItemSku, v.OrderID);
            }
        }
    }
}
