using UnityEngine;

/// <summary>
/// The HUD's state screens: the countdown, and the continue screen shown at game over.
/// </summary>
public class CommonStateScreenManager : MonoBehaviour
{
	public GameObject continueScreen;

	void Start ()
	{
		GameManager.OnGameOver += ShowContinueScreen;
		GameManager.OnGameResumed += HideContinueScreen;
	}

	public void TriggerCountdown()
	{
		GetComponent<Animator>().SetTrigger("Countdown");
	}

	void ShowContinueScreen ()
	{
		this.continueScreen.SetActive(true);
	}

	void HideContinueScreen ()
	{
		this.continueScreen.SetActive(false);
	}
}
