using UnityEngine;

public class CommonStateScreenManager : MonoBehaviour
{
	public void TriggerCountdown()
	{
		GetComponent<Animator>().SetTrigger("Countdown");
	}
}
