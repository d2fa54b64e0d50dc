/*
 * Loads scenes in two steps. The static LoadScene or BackScene records a build index from the game
 * manager and opens the loading scene. That scene's Start then loads the recorded index in the
 * background while easing a slider and a fill image toward the load progress. isLoading blocks
 * further requests until the bar is full and the target scene is allowed to activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScene : MonoBehaviour
{
    public Slider LoadingGauge;
    public Image LoadingGaugeText;
    private static int sceneNumber;
    /// <summary>
    /// The flag is static, so it survives scene changes; it is cleared only when the bar reaches 1.
    /// </summary>
    private static bool isLoading = false;
    private void Start()
    {
        AdsManager.instance.HideBanner();
        StartCoroutine("LoadingUpdate");

    }
    public static void LoadScene()
    {
        if(isLoading.Equals(false))
        {
            isLoading = true;
            sceneNumber = (int)BM_GameManager.Instance.CurrentScreen;
            // Time scale is reset because the loading coroutine advances by deltaTime, which stays
            // 0 while the game is paused.
            Time.timeScale = 1f;
            SceneManager.LoadSceneAsync("LoadingScene");
        }

    }
    public static void BackScene()
    {
        if (isLoading.Equals(false))
        {
            isLoading = true;
            sceneNumber = (int)BM_GameManager.Instance.PreviousScreen;
            Time.timeScale = 1f;
            SceneManager.LoadSceneAsync("LoadingScene");
        }

    }
    private IEnumerator LoadingUpdate()
    {
        AsyncOperation op = SceneManager.LoadSceneAsync(sceneNumber);
        // Activation is held back so the new scene appears only once the bar has filled.
        op.allowSceneActivation = false;

        float timer = 0.0f;
        while (!op.isDone) //로드를 끝마칠때까지 반복입니다.
        {
            timer += Time.deltaTime;

            if (op.progress >= 0.9f) //0.9는 100%를 의미합니다. 
            {
                // timer keeps growing, and Lerp clamps t at 1, so the value lands exactly on 1.
                // The equality check below needs that exact value.
                LoadingGauge.value = Mathf.Lerp(LoadingGauge.value, 1f, timer);
                LoadingGaugeText.fillAmount = LoadingGauge.value;
                if (LoadingGauge.value.Equals(1))
                {
                    isLoading = false;
                    op.allowSceneActivation = true;
                }
            }
            else //로딩화면입니다.
            {
                LoadingGauge.value = Mathf.Lerp(LoadingGauge.value, op.progress, timer);
                LoadingGaugeText.fillAmount = LoadingGauge.value;
                // Once the bar catches up, timer is reset so the next easing starts with a small t
                // again.
                if (LoadingGauge.value >= op.progress)
                {
                    timer = 0f;
                }
            }
            yield return null;
        }
    }
}
