/*
 * Opens the all-time leaderboard or the achievements screen, and reports scores, through the
 * platform game services.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

public class Services : MonoBehaviour
{
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ShowLeaderBoard(string id)
    {
        NPBinding.GameServices.ShowLeaderboardUIWithGlobalID(id, eLeaderboardTimeScope.ALL_TIME, (string _error) => { });
        

    }
    public void ShowArchieves()
    {
        NPBinding.GameServices.ShowAchievementsUI((string _error) => { });
    }

    public void ReportLeaderboardScore(string id, long score)
    {
        // Each callback here ignores its result, so failures pass silently.
        NPBinding.GameServices.ReportScoreWithGlobalID(id, score, (bool _success, string _error) => { });
    }
    
}
