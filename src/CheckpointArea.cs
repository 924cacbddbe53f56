/*
 * Trigger zone that records a level checkpoint when the player enters: it hands itself to
 * GameManager.SetCheckpoint, then shows the optional effect, plays the optional sound and marks
 * the progression bar.
 */
using UnityEngine;
using System;

[Serializable]
public class CheckpointArea : MonoBehaviour
{
    // Player respawn reference target
    public Transform respawnLocation;
    public GameObject yujuEffect;
    public AudioClip yujuSound;

    private GameManager gameManager;

    private bool playerInside;
    [SerializeField]
    public float distanceFromStart;

    private ProgressionBarUI progressionBar;

    private AudioSource audioSource;

	// Use this for initialization
	void Start ()
    {
        // References are found by tag, so the scene needs objects tagged GameManager and HUD.
        this.gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        this.progressionBar = GameObject.FindGameObjectWithTag("HUD").GetComponentInChildren<ProgressionBarUI>();
        this.audioSource = GetComponent<AudioSource>();
    }

    void OnTriggerEnter(Collider other)
    {
        // playerInside is set once and never cleared, so each checkpoint fires only on its first
        // entry in a scene load.
        if (!playerInside && other.tag == "Player")
        {
            playerInside = true;
            gameManager.SetCheckpoint(this);
            if (yujuEffect != null)
            {
                yujuEffect.SetActive(true);
            }
            if (yujuSound != null && audioSource != null)
            {
                audioSource.PlayOneShot(yujuSound);
            }
            if (progressionBar != null)
            {
                progressionBar.ActivateCheckpointMarker();
            }
        }
    }

}
