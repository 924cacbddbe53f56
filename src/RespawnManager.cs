/*
 * Drives the continue screen after a death. An ad option counts down on a slider, and a rewarded
 * video or a diamond payment unlocks the continue button; that button reloads the level from the
 * checkpoint through GameManager.Respawn.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using System.Collections;

public class RespawnManager : MonoBehaviour
{

    public float countdownSeconds = 10f;
    public GameObject continueButton;
    public GameObject watchAdOption;
    public Slider watchAdCountdown;
    public GameObject payDiamondOption;

    private GameManager gameManager;
    private RewardedVideoLoader rewardedVideoLoader;
    private RespawnManager respawnManager;

    private bool shown;
    private bool callback;
    private string type = string.Empty;
    private double amount;
    private object sender;


    private void Start()
    {
        this.gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        this.rewardedVideoLoader = GameObject.FindGameObjectWithTag("HUD").GetComponent<RewardedVideoLoader>();
        this.respawnManager = this;

        StartCoroutine(this.AnimateCountdown());

        // Grey out pay diamond option
        if (GameDataController.gameData.diamondCurrency < 1)
        {
            payDiamondOption.GetComponent<Button>().interactable = false;
        }
    }

    private void Update()
    {
        // The property clears its flag when read, so each reward unlocks the button only once.
        if (this.rewardedVideoLoader.rewardedVideoRewarded)
        {
            ActivateContinue();
        }
    }

    public void ActivateContinue()
    {
        // Stops the countdown coroutine so it cannot hide options later, then hides both paid
        // options and enables the continue button.
        StopAllCoroutines();
        this.watchAdOption.SetActive(false);
        this.watchAdCountdown.gameObject.SetActive(false);
        this.payDiamondOption.SetActive(false);
        continueButton.GetComponent<Button>().interactable = true;
        continueButton.GetComponentInChildren<Text>().color = Color.white;
    }

    public void ContinueFromCheckpoint()
    {
        this.gameManager.Respawn();
    }

    public void RespawnWithAd()
    {
        Debug.Log("ADMOB - Rewarded video loaded: " + RewardedVideoLoader.rewardedVideo.IsLoaded());

        if (RewardedVideoLoader.rewardedVideo.IsLoaded())
        {
            Debug.Log("ADMOB - Trying to show video...");
            RewardedVideoLoader.rewardedVideo.Show();
            shown = true;
        }
    }

    public void RespawnWithDiamonds(int diamonds)
    {
        // Zero or negative prices are ignored. The purchase checks the balance itself and changes
        // nothing when it is short.
        if (diamonds <= 0)
        {
            return;
        }

        if(GameManager.BuyWithDiamonds((uint)diamonds))
        {
            ActivateContinue();
        }
    }

    IEnumerator AnimateCountdown()
    {
        float timer = 0;
        while (timer < this.countdownSeconds)
        {
            timer += Time.deltaTime;
            // The slider runs from 1 to 0: with 10 seconds, it shows 0.75 after 2.5 seconds. When
            // time runs out, the ad option is hidden.
            float perc = timer / this.countdownSeconds;
            this.watchAdCountdown.value = 1 - perc;
            yield return null;
        }

        this.watchAdCountdown.gameObject.SetActive(false);
        this.watchAdOption.SetActive(false);
    }
}
