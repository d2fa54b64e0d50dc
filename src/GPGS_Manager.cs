/*
 * Static wrapper over the Google Play Games plugin and Unity's Social API for sign-in, sign-out,
 * the achievement and leaderboard screens, and milestone achievements. InitializeGPGS activates
 * the plugin as the Social platform that every later Social call goes through. The login state is
 * read live from Social.localUser rather than stored. Milestone methods report an achievement at
 * 100 percent only for exact counts, and then ask the game manager to raise its achievement alert.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GPGS_Manager : MonoBehaviour
{
	static System.Action<bool> s_delegate_login=null;
	static System.Action<bool> s_delegate_logout=null;
	/// <summary>
	/// Set by InitializeGPGS and read by CheckInitailize; nothing here clears it.
	/// </summary>
	static bool b_initailize = false;
	static System.Action<bool> s_resetCallBack = null;

	#region Initialize functions
	public static bool CheckInitailize()
	{
		return b_initailize;
	}

	public static void InitializeGPGS()
	{
		// The flag is set before configuring, so CheckInitailize returns true as soon as this
		// method has been called.
		b_initailize = true;
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.Activate();
	}
	#endregion

	public static bool CheckLogin()
	{
		return Social.localUser.authenticated;
	}

	/// <summary>
	/// Authentication starts only when signed out. On success the login achievement is reported as
	/// complete, and a failed sign-in is ignored.
	/// </summary>
	public static void LoginGPGS()
	{
		if(CheckLogin().Equals(false))
		{
			PlayGamesPlatform.Instance.Authenticate((bool success) =>
			{
				if (success)
				{

					Social.ReportProgress("ACHIEVEMENT_ID_LOGIN", 100f, null);
				}
			});
		}
	}

	public static void LogoutGPGS()
	{
		// Sign-out is skipped when no user is authenticated.
		if(CheckLogin().Equals(true))
		{
			PlayGamesPlatform.Instance.SignOut();
		}
	}

	public static void ShowAchievement()
	{
		// When signed out, the UI is opened from the sign-in callback on success.
		if(CheckLogin().Equals(false))
		{
			Social.localUser.Authenticate((bool success) =>
			{
				if (success)
				{
					Social.ShowAchievementsUI();
				}
			});
		}
		else
			Social.ShowAchievementsUI();
	}

	/// <summary>
	/// Follows the same pattern as ShowAchievement: sign in first if needed, then open the
	/// leaderboard only when sign-in succeeds.
	/// </summary>
	public static void ShowRank()
	{
		if(CheckLogin().Equals(false))
		{
            Social.localUser.Authenticate((bool success) =>
			{
				if (success)
				{
					Social.ShowLeaderboardUI();
				}
			});
		}
		else
			Social.ShowLeaderboardUI();
	}

    public static void UnlockAchievementStageClear(int stage)
    {
        // Every stage number is forwarded to the Android variant.
        UnlockAchievementStageClear_android(stage);
    }

	private static void UnlockAchievementStageClear_android(int stage)
	{
		// Only stages 1, 5, 10 and 20 do anything. For example, stage 7 falls to default and
		// neither reports nor raises the alert.
		switch(stage)
		{
            case 1:// 첫 클리어
			Social.ReportProgress("ACHIEVEMENT_ID_STAGE_1", 100, null);
                BM_GameManager.Instance.ActiveAchieveAlame();
                break;
            case 5: // 5 checkpoint
			Social.ReportProgress("ACHIEVEMENT_ID_STAGE_5", 100, null);
                BM_GameManager.Instance.ActiveAchieveAlame();
                break;
            case 10: // 10 checkpoint
			Social.ReportProgress("ACHIEVEMENT_ID_STAGE_10", 100, null);
                BM_GameManager.Instance.ActiveAchieveAlame();
                break;
            case 20: // 20 checkpoint

			Social.ReportProgress("ACHIEVEMENT_ID_STAGE_20",100,null);
                BM_GameManager.Instance.ActiveAchieveAlame();
                break;
			default:
				break;
		}
		
	}

	private static void UnlockAchievementStageClear_ios(int stage)
	{
		switch(stage)
		{
		}
	}

	public static void UnlockAchievementWatchVideo(int watchCount)
	{
		// Every watch count is forwarded to the Android variant.
		UnlockAchievementWatchVideo_android(watchCount);
	}

	private static void UnlockAchievementWatchVideo_android(int watchCount)
	{
		// The count must hit the exact value, so a count that goes from 2 to 4 never reports the
		// 3-view achievement.
		switch(watchCount)
		{
           case 1: // 첫 시청
			Social.ReportProgress("ACHIEVEMENT_ID_VIDEO_1", 100, null);
                BM_GameManager.Instance.ActiveAchieveAlame();
                break;
            case 3: // 3번 시청
			Social.ReportProgress("ACHIEVEMENT_ID_VIDEO_3", 100, null);
                BM_GameManager.Instance.ActiveAchieveAlame();
                break;
            case 10: // 10 번 시청
			Social.ReportProgress("ACHIEVEMENT_ID_VIDEO_10", 100, null);
                BM_GameManager.Instance.ActiveAchieveAlame();
                break;
			default:
				break;
		}
	}

	private static void UnlockAchievementWatchVideo_ios(int watchCount)
	{
		switch(watchCount)
		{
		}
	}

}
