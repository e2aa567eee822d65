/*
 * Pages a list of out-of-game friends in from the server, serves page requests from a local cache
 * and ranks cached friends against a name search. GetInviteFriendData queues a request and calls
 * evaluate, which answers every queued request whose index range is cached, or all of them once
 * the list is fully loaded, and starts a server fetch if any still wait. Each successful full page
 * triggers the next fetch, so loading runs on until a short page marks the end. The static state
 * is shared by all callers until Reset clears it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Protocol;
using UnityEngine;

public class ssFriendInviteData
{
  /// <summary>
  /// Items requested per server page; a reply with a different count marks the list as fully
  /// loaded.
  /// </summary>
  const uint PageSize = 30;

  static uint CurrentPage = 1;
  /// <summary>
  /// Keyed by zero-based position in the overall list: item i of server page p is stored at (p - 1)
  /// * PageSize + i.
  /// </summary>
  static Dictionary<int, Protocol.OutgameFriendInfo> inviteData = new Dictionary<int, Protocol.OutgameFriendInfo>();
  static List<GetInviteFriendRequest> requests = new List<GetInviteFriendRequest>();
  static bool FullyLoaded = false;
  static bool Fetching = false;
  static Reverse reverseComparer = new Reverse();

  /// <summary>
  /// number is one-based and stored as a zero-based page index; size is the caller's own page size,
  /// independent of the server's PageSize. The callback runs inside this call if the range is
  /// already cached.
  /// </summary>
  public static void GetInviteFriendData(uint number, uint size, OnFriendInviteResponse callback)
  {
    requests.Add(new GetInviteFriendRequest
    {
      PageNum = number - 1,
      PageSize = size,
      Callback = callback,
    });

    evaluate();
  }

  /// <summary>
  /// Returns at most 40 friends, best match first. The first pass keeps names containing friendName
  /// ignoring case, scored by where it occurs: for "Alice" and "li" both searches hit index 1,
  /// giving 1/5 + 2*1/5 = 0.6; for "LI" the case-sensitive search misses and counts as 5, giving 1
  /// + 0.4 = 1.4. A name with no case-insensitive hit scores exactly 3 and is dropped.
  /// </summary>
  public static List<OutgameFriendInfo> SearchByName(string friendName)
  {
    List<OutgameFriendInfo> r = new List<OutgameFriendInfo>();
    List<float> dist = new List<float>();
    foreach (OutgameFriendInfo f in inviteData.Values)
    {
      string title = StringUtility.UTF8BytesToString(ref f.szUserName);
      if (string.IsNullOrEmpty(title))
      {
        continue;
      }

      int left = title.IndexOf(friendName);
      int leftignorecase = title.IndexOf(friendName, StringComparison.InvariantCultureIgnoreCase);
      if (left == -1)
        left = title.Length;
      if (leftignorecase == -1)
        leftignorecase = title.Length;

        float diff = left / (float)title.Length + 2.0f * leftignorecase / (float)title.Length;
        if (diff < 3f)
        {
          dist.Add(diff);
          r.Add(f);
        }
    }
    // Runs only when nothing contained the query: keeps every name sharing at least one character
    // with it, ignoring case, ranked by edit distance.
    if (r.Count == 0)
    {
      dist.Clear();
      r.Clear();

      foreach (OutgameFriendInfo f in inviteData.Values)
      {
        string title = StringUtility.UTF8BytesToString(ref f.szUserName);
        if(string.IsNullOrEmpty(title))
        {
          continue;
        }

        char i;
        foreach (char ch in friendName)
        {
          i = ch;
          int indexOf = title.IndexOf(i.ToString(), StringComparison.InvariantCultureIgnoreCase);
          if (indexOf >= 0)
          {
            float diff = Dist(title, friendName);
            r.Add(f);
            dist.Add(diff);
            break;
          }
        }
      }
    }

    var distArray = dist.ToArray();
    var friendArray = r.ToArray();

    // Sorts both arrays by the scores in distArray, ascending, so each friend keeps its score's
    // position.
    Array.Sort(distArray, friendArray);
    r.Clear();
    int resultCount = 40;
    for (int i = 0; i < resultCount && i < friendArray.Length; i++)
    {
      r.Add(friendArray[i]);
    }
    return r;
  }

  /// <summary>
  /// Each string in info is compared with every cached friend's channel ID, and matches get
  /// bNeedSendInviteRequest set to 0. Friends not yet loaded are not affected.
  /// </summary>
  public static void SetInviteState(List<string> info)
  {
    foreach (string uid in info)
    {
      foreach (OutgameFriendInfo f in inviteData.Values)
      {
        if (uid == StringUtility.UTF8BytesToString(ref f.szFriendChannelID))
        {
          f.bNeedSendInviteRequest = 0;
        }
      }
    }
  }

  /// <summary>
  /// Pending callbacks are dropped without being called.
  /// </summary>
  public static void Reset()
  {
    inviteData.Clear();
    FullyLoaded = false;
    Fetching = false;
    CurrentPage = 1;
    requests.Clear();
  }

  static void evaluate()
  {
    bool getfriend = false;
    List<GetInviteFriendRequest> processed = new List<GetInviteFriendRequest>();
    foreach (GetInviteFriendRequest f in requests)
    {
      // Requests that cannot be served yet stay queued for the next evaluate pass.
      if (processRequest(f))
        processed.Add(f);
      else
        getfriend = true;
    }
    foreach (GetInviteFriendRequest f in processed)
    {
      requests.Remove(f);
    }


    // Only one server fetch per pass, however many requests are still waiting, and none while a
    // page is still on its way.
    if (getfriend && !Fetching)
    {
      getFriendFromServer();
    }
  }

  static bool processRequest(GetInviteFriendRequest req)
  {
    // Example: PageNum 2 and PageSize 10 cover keys 20 to 29. Before the end of the list one
    // missing key defers the whole request; once FullyLoaded, missing keys are skipped, so the
    // last page can be short or empty.
    int start = (int)(req.PageNum * req.PageSize);
    int end = start + (int)req.PageSize;
    int count = inviteData.Count;

    List<OutgameFriendInfo> Data = new List<OutgameFriendInfo>();
    for (int i = start; i < end; i++)
    {
      if (inviteData.ContainsKey(i))
        Data.Add(inviteData[i]);
      else if (!FullyLoaded)
        return false;
    }

    req.Callback(Data);
    return true;
  }

  static void getFriendFromServer()
  {
    var msg = ssProtocolUtility.BuildCSMsg( CSMSGIDS.CSMSGID_REQUESTGETOUTGAMEFIREDNLISTBYPAGE);

    var para = msg.stMsgPara.stReqGetOutgameFriendListByPage;
    // OpenId must parse as a uint.
    para.dwUID = uint.Parse(TransScr.OpenId);
    para.bIDType = (byte)OutgameFriendIDType.OUTGAME_FRIEND_IDTYPE_OPEN;
    para.dwPageNum = CurrentPage;
    para.dwPageSize = PageSize;

    Fetching = true;
    Network.Instance.SendCSMsg(ref msg, responseFromServer);
  }

  static void responseFromServer(CSMsgResult result, CSMsg msg)
  {
    // Cleared at once so that after a failed reply a later evaluate can start a new fetch; queued
    // requests stay queued on failure.
    Fetching = false;
    if (result == 0)
    {
      var sr = msg.stMsgPara.stResGetOutgameFriendListByPage;

      if (ssUtil.IsSuccessfulResponse(sr.stResultInfo))
      {
        uint page = sr.dwPageNum;
        // dwPageSize in the reply is taken as the number of entries in astOutgameFriendInfo.
        uint total = sr.dwPageSize;
        for (int i = 0; i < total; i++)
        {
          // Dictionary.Add throws when the key already exists, so the same page must not be stored
          // twice.
          inviteData.Add(((int)page - 1) * (int)PageSize + i, sr.astOutgameFriendInfo[i]);
        }

        if (total != PageSize)
        {
          FullyLoaded = true;
        }

        // Served before the next page is requested, so callbacks for the loaded range do not wait
        // on later pages. After a full page the next one is fetched below, not by evaluate.
        Fetching = total == PageSize;
        evaluate();

        if (total == PageSize)
        {
          CurrentPage++;
          getFriendFromServer();
        }
      }
      else
      {
        if(sr.stResultInfo.wID == (ushort)ss_ErrorID.CANT_FIND_FRIEND_OPENID)
        {
          MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, MenuSetting.ConnectLogout, null, Localization.instance.Get("Lanmeza_TokenInvalidRelogin"));
        }
        else
        {
          MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(sr.stResultInfo));
        }

        if(MenuComponent<MenuInviteFriend>.IsEnabled)
        {
          MenuComponent<MenuInviteFriend>.Instance.OnClose();
        }
      }
    }
    else
    {
      MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("MenuInviteFriends_GetFriendsList_Error: " + result));

      if(MenuComponent<MenuInviteFriend>.IsEnabled)
      {
        MenuComponent<MenuInviteFriend>.Instance.OnClose();
      }
    }
  }


  /// <summary>
  /// Counts the length difference plus the differing positions within the shorter length, comparing
  /// case-sensitively: "cat" and "cart" differ at index 2 and by one in length, giving 2.
  /// </summary>
  public static int HammingDist(string s, string t)
  {
    int smallLen = s.Length < t.Length ? s.Length : t.Length;
    int dist = s.Length < t.Length ? t.Length - s.Length : s.Length - t.Length;
    for (int i = 0; i < smallLen; i++)
    {
      if (s[i] != t[i])
        ++dist;
    }

    return dist;
  }

  public class Reverse : IComparer<float>
  {
    public Reverse()
    {

    }

    int IComparer<float>.Compare(float x, float y)
    {
      float diff = x - y;
      return (int)diff;
    }
  }

  //下面是calc edit distance的函數
  public static int Dist(string s, string t)
  {
    if (s == t)
    {
      return 0;
    }
    if (s.Length == 0)
    {
      return t.Length;
    }
    if (t.Length == 0)
    {
      return s.Length;
    }
    // Only the previous row v0 and current row v1 of the distance table are kept. Characters
    // compare case-insensitively, while the equality shortcut above is case-sensitive; "Bob" and
    // "bop" give 1.
    int[] v0 = new int[t.Length + 1];
    int[] v1 = new int[t.Length + 1];
    for (int i = 0; i < v0.Length; i++)
    {
      v0[i] = i;
    }
    for (int i = 0; i < s.Length; i++)
    {
      v1[0] = i + 1;
      for (int j = 0; j < t.Length; j++)
      {
        int cost = (s[i].ToString().ToLower() == t[j].ToString().ToLower()) ? 0 : 1;
        int tmp = v1[j] + 1;
        int tmp2 = v0[j + 1] + 1;
        int tmp3 = v0[j] + cost;
        tmp = ((tmp < tmp2) ? tmp : tmp2);
        tmp = ((tmp < tmp3) ? tmp : tmp3);
        v1[j + 1] = tmp;
      }
      for (int j = 0; j < v0.Length; j++)
      {
        v0[j] = v1[j];
      }
    }
    return v1[t.Length];
  }
}
