/*
 * Maps title-screen button numbers to game scenes, then plays the click sound, sets the next scene
 * and starts loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Title : MonoBehaviour
{
    private void SelectGameMode(SceneState _GameMode)
    {
        BM_SoundManager.Instance.Play("Button", false);
        BM_GameManager.Instance.nextScene(_GameMode);
        LoadingScene.LoadScene();
    }

    /// <summary>
    /// 1, 2 and 3 select Game1, Game2 and Game3. Any other number leaves SceneState.None, which is
    /// still passed on, so the sound plays and a load is still requested.
    /// </summary>
    public void ChangeScene(int _GameMode)
    {
        SceneState _scene = SceneState.None;

        switch (_GameMode)
        {
            case 1:
                _scene = SceneState.Game1;
                break;
            case 2:
                _scene = SceneState.Game2;
                break;
            case 3:
                _scene = SceneState.Game3;
                break;
            default:
                break;
        }
        SelectGameMode(_scene);
    }
}
