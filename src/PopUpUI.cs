/*
 * Handles every pop-up button in one place. Each press plays the button sound, then the number
 * passed in toggles the privacy policy or mute, closes the panel, quits, or moves to the shop or
 * select scene through the loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class PopUpUI : MonoBehaviour
{
	#region PopUp ui
	[SerializeField] private GameObject SoundOff;
	[SerializeField] private GameObject Panel;
	[SerializeField] private GameObject PrivacyPolicy;

	public void PupUpButton(int bNum)
	{
		BM_SoundManager.Instance.Play("Button", false);

		// Numbers with no case, such as 3, only play the sound.
		switch (bNum)
		{
			// 1 = PrivacyPolicy ,2 = Mute toggle
			case 1:
				if (PrivacyPolicy.activeSelf.Equals(false))
				{
					PrivacyPolicy.SetActive(true);
				}
				else
				{
					PrivacyPolicy.SetActive(false);
				}
				break;
			case 2:
				// The SoundOff object's visibility doubles as the mute state, so it decides
				// whether this press mutes or unmutes.
				if (SoundOff.activeSelf.Equals(false))
				{
					SoundOff.SetActive(true);
					BM_SoundManager.Instance.Mute();
				}
				else
				{
					SoundOff.SetActive(false);
					BM_SoundManager.Instance.UnMute();
				}
				break;
			case 4:
				Panel.SetActive(false);
                // Closing the panel also restores normal time.
                Time.timeScale = 1f;
				break;
			case 5:
				Application.Quit();
				break;
			case 6:
                BM_GameManager.Instance.nextScene(SceneState.Shop);
                LoadingScene.LoadScene();
                break;
			case 7:// select scene 으로 이동
                BM_GameManager.Instance.nextScene(SceneState.SelectScene);
                LoadingScene.LoadScene();
                break;
		}
	}
	#endregion

}
