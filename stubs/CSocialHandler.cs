// Stand-in for the leaderboard, share and store-rating services: each board keeps its best score here; the
// leaderboard UI, share and rating prompt are printed.
using System.Collections.Generic;
using UnityEngine;

public class CSocialHandler : MonoBehaviour
{
    static CSocialHandler _Instance;
    Dictionary<string, int> mBoards = new Dictionary<string, int>();

    public static CSocialHandler Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new GameObject("CSocialHandler").AddComponent<CSocialHandler>();
                DontDestroyOnLoad(_Instance.gameObject);
            }
            return _Instance;
        }
    }

    public void ReportScore(int score, string board)
    {
        int iBest;
        if (!mBoards.TryGetValue(board, out iBest) || score > iBest) mBoards[board] = score;
        Debug.Log("leaderboard " + board + " reported " + score);
    }

    public void ShowLeaderboardUI()
    {
        Debug.Log("leaderboard shown");
        foreach (KeyValuePair<string, int> board in mBoards) Debug.Log("leaderboard " + board.Key + " best " + board.Value);
    }

    public void DoShare() { Debug.Log("share"); }
    public void CheckRatePopUp() { Debug.Log("rating prompt checked"); }
}
