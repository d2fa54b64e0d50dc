/*
 * Handles menu buttons. On start it shows a banner ad unless ActiveAhieveAlame is set.
 * UseSubButton plays a click sound, then maps numbers 1–8 to scene loads, a pausing pop-up, a
 * reward ad, or the GPGS_Manager achievement and rank screens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SubMenu : MonoBehaviour
{
    [SerializeField]
    private GameObject PopUp;

    private void Start()
    {
        if (!BM_GameManager.Instance.ActiveAhieveAlame)
        {
            AdsManager.instance.ShowBanner();
        }
    }

    /// <summary>
    /// Numbers outside 1–8 only play the click sound.
    /// </summary>
    public void UseSubButton(int bNum)
    {
        BM_SoundManager.Instance.Play("Button", false);
        switch (bNum)
        {
            case 1:
                // Each scene case sets the target through nextScene before calling
                // LoadingScene.LoadScene.
                BM_GameManager.Instance.nextScene(SceneState.SelectScene);
                LoadingScene.LoadScene();
                break;
            case 2:
                // Opens the pop-up only once and pauses time-scaled updates; nothing here restores
                // timeScale.
                if (!PopUp.activeSelf)
                {
                    PopUp.SetActive(true);
                    Time.timeScale = 0;
                }
                break;
            case 3:
                LoadingScene.BackScene();
                break;
            case 4:
                BM_GameManager.Instance.nextScene(SceneState.Title);
                LoadingScene.LoadScene();
                break;
            case 5:
                //Play Reward Advertisement
                AdsManager.instance.ShowRewardAd(ReWardCount, false);
                // Requests the next reward video right after asking to show the current one.
                AdsManager.instance.RequestRewardVideo();
                break;
            case 6:
                BM_GameManager.Instance.nextScene(SceneState.Shop);
                LoadingScene.LoadScene();
                break;
            case 7:
                GPGS_Manager.ShowAchievement();
                break;
            case 8:
                GPGS_Manager.ShowRank();
                break;                
        }
    }

    /// <summary>
    /// Passed as the reward callback in case 5.
    /// </summary>
    private void ReWardCount()
    {
        BM_GameManager.Instance.PlayReWardCount();
    }
}
