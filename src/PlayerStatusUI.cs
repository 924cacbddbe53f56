using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD's lives and idol count: it listens to the player's health and to the level's idols.
/// </summary>
public class PlayerStatusUI : MonoBehaviour
{
	public Text lifesText;
	public Text idolsText;

	private PlayerHealth playerHealth;
	private GameManager gameManager;
	private int lifes;

	void Start ()
	{
		this.playerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>();
		this.gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		this.playerHealth.OnPlayerDamaged += PlayerDamaged;
		this.playerHealth.OnPlayerHealed += PlayerHealed;
		this.playerHealth.OnPlayerKilled += PlayerKilled;
		this.gameManager.OnIdolTaken += ShowIdols;
		ShowLifes(this.playerHealth.maxLife);
		ShowIdols();
	}

	// The callbacks report the lives lost or healed, so the count shown moves by that amount.
	void PlayerDamaged (int lost)
	{
		ShowLifes(this.lifes - lost);
	}

	void PlayerHealed (int healed)
	{
		ShowLifes(this.lifes + healed);
	}

	void PlayerKilled ()
	{
		ShowLifes(0);
	}

	void ShowLifes (int lifes)
	{
		this.lifes = (int)Mathf.Clamp(lifes, 0, this.playerHealth.maxLife);
		this.lifesText.text = this.lifes.ToString();
	}

	void ShowIdols ()
	{
		this.idolsText.text = this.gameManager.idolCounter.ToString();
	}
}
