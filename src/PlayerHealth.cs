/*
 * Tracks the player's lives, short invulnerability after hits, and death, and drives hit sounds,
 * event callbacks and ragdoll spawning. Damage lowers lives and may call KillPlayer. The kill
 * methods set dead, report through the delegates, spawn ragdoll copies posed from the live
 * skeleton, and hide the mount or the whole object. Update then disables the component once dead
 * is set. RevivePlayer undoes all of this, and ClearRagdolls hides and forgets every spawned
 * ragdoll.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerHealth : MonoBehaviour {

	public int lifes;
	public bool invulnerability;
	private float invulTimer;
	public bool dead;
	public bool wentRagdoll;	//player's ragdoll is spawned only for visual effect
    public bool hit;

	private PlayerEffectStatus playerEffectStatus;

	public GameObject spiderwebPiece1;
	public GameObject spiderwebPiece2;
	public bool stuck;

	public GameObject playerRagdoll;
	public Transform topPlayerBone;
	public GameObject skateRagdoll;
	public Transform skateTopBone;

	public delegate void PlayerHealthDelegate(int lifes);
	public delegate void PlayerHealthDelegateNoArgs();

	public PlayerHealthDelegate OnPlayerDamaged;
	public PlayerHealthDelegate OnPlayerHealed;
    public PlayerHealthDelegateNoArgs OnPlayerKilled;

	public AudioClip[] firstHits;
	public AudioClip[] secondHits;
	public AudioClip[] lastHits;
	private AudioSource audioSource;
	/// <summary>
	/// Integer third of maxLife, used to pick hit sounds: maxLife 3 gives 1, and maxLife 5 also
	/// gives 1.
	/// </summary>
	private int oneThird;

    [SerializeField] private SkateSoundController skateSoundController;
    [SerializeField] private Vector3 ragdollImpulse;

	public int maxLife = 3;
	public float invulnerabilityTime = 0.5f;
	public float force = 250;
	public int totalDamage = 0;

	private ScoreController scoreController;
	private float sfxVolumeScale;
	private PlayerConfiguration playerConfiguration;

	public List<GameObject> ragdollInstances = new List<GameObject>();

	// Use this for initialization
	void Start () {
		lifes = maxLife;
		oneThird = maxLife / 3;
		scoreController = GameObject.FindGameObjectWithTag ("ScoreController").GetComponent<ScoreController> ();
		playerEffectStatus = GetComponent<PlayerEffectStatus> ();

		audioSource = GetComponent<AudioSource> ();

		skateSoundController = GetComponentInChildren<SkateSoundController>();

		// A missing preference falls back to full volume, 1.
		sfxVolumeScale = PlayerPrefs.GetFloat (GameManager.SoundEffectVolumePref, 1f);
		audioSource.volume = sfxVolumeScale;

		playerConfiguration = GetComponentInParent<PlayerConfiguration> ();
	}

	void Update()
	{
		// Reached after any kill method has set dead. KillPlayer does nothing then because of its
		// own check, so this branch only switches the component off.
		if (dead) {
			KillPlayer ();
			enabled = false;
		} else {
			if (invulnerability) {
				invulTimer += Time.deltaTime;
				// Time builds up frame by frame, so with 0.5 seconds the flag clears on the first
				// frame at or past 0.5s.
				if (invulTimer >= invulnerabilityTime) {
					invulnerability = false;
					invulTimer = 0;
				}
			}
		}
	}

	//Heal the player
	public void Heal()
	{
		lifes += 1;
		if (lifes > maxLife) {
			lifes = maxLife;
		}
		OnPlayerHealed (1);
	}

	//max life
	public void HealMax()
	{
		// The event gets the amount restored before lifes is overwritten, e.g. lifes 1 of 3
		// reports 2.
		OnPlayerHealed (maxLife - lifes);
		lifes = maxLife;
	}

	//enable invulnerability externally
	public void EnableInvulnerability()
	{
		invulnerability = true;
	}

	//Check if the player has been hit
	//lifes=1 is used as default parameter
	public void Damage (int lifes = 1)
	{
		lock (this)
		{
		if (!invulnerability) {
				// Lives are checked before this hit is taken off: with maxLife 3, the threshold is
				// 2, so at 3 lives a first-hit clip plays and at 2 or 1 a second-hit clip plays.
				if (this.lifes <= oneThird * 2) {
					audioSource.PlayOneShot (secondHits[Random.Range(0, secondHits.Length)]);
				} else {
					audioSource.PlayOneShot (firstHits[Random.Range(0, firstHits.Length)]);
				}

                skateSoundController.TriggerHit();

                // The parameter shadows the field, so this.lifes is the stored count and lifes is
                // the damage amount.
                this.lifes -= lifes;
			if (this.lifes <= 0) {
				KillPlayer (true);
			}
			invulnerability = true;
				hit = true;
			if (playerEffectStatus.hitEffect != null) {
				playerEffectStatus.hitEffect.Play ();
			}
			scoreController.ResetMultiplier ();
			// On a hit that kills, the damaged event was already raised inside KillPlayer, so it
			// is not raised again here.
			if (!dead) {
				OnPlayerDamaged (lifes);
			}
			totalDamage += lifes;
		}
		}
	}

	public void KillPlayer(bool goRagdoll = false){
		if (!dead) {
			OnPlayerDamaged (lifes);
			totalDamage += lifes;
			lifes = 0;
			dead = true;

			// Played at the main camera, with the clip detached from this source, so it is heard
			// even though the object may be deactivated just below.
			AudioSource.PlayClipAtPoint (lastHits [Random.Range (0, lastHits.Length)], Camera.main.transform.position, audioSource.volume);

            skateSoundController.TriggerDestruction();
			
			OnPlayerKilled ();
			// With both ragdolls set, the body and the board are thrown with their shop skins and
			// the live object is hidden. Without the ragdoll request, only the board is thrown,
			// and the player stays in place with its mount hidden and colliders off.
			if (goRagdoll && playerRagdoll != null && skateRagdoll != null) {
				wentRagdoll = true;
				ThrowRagdoll (playerRagdoll, topPlayerBone, playerConfiguration.bodySkin);
				Mounts activeMountsObj = GetComponentInChildren<Mounts> ();
				ThrowRagdoll (skateRagdoll, activeMountsObj.mounts[activeMountsObj.activeMount].topMountBone, playerConfiguration.skateSkin);
				gameObject.SetActive (false);
			} else if (!goRagdoll && skateRagdoll != null) {
				Mounts activeMountsObj = GetComponentInChildren<Mounts> ();
                ThrowRagdoll (skateRagdoll, activeMountsObj.mounts[activeMountsObj.activeMount].topMountBone);
				activeMountsObj.mounts [activeMountsObj.activeMount].mountObject.SetActive (false);
				Collider[] allColliders = GetComponents<Collider> ();
				foreach (Collider collisor in allColliders) {
					collisor.enabled = false;
				}
			}
		}
	}

	//Kill player with ragdoll
	public Transform KillPlayerRagdoll(Vector3 impulse)
	{
		if (!dead) {
				OnPlayerDamaged (lifes);
				lifes = 0;
				dead = true;
				wentRagdoll = true;
                // The extra impulse is added only to the body's throw; it is zeroed before the
                // board is thrown.
                ragdollImpulse = impulse;
				Transform playerTopBone = ThrowRagdoll (playerRagdoll, topPlayerBone);
                ragdollImpulse = Vector3.zero;
                Mounts activeMountsObj = GetComponentInChildren<Mounts> ();
				ThrowRagdoll (skateRagdoll, activeMountsObj.mounts[activeMountsObj.activeMount].topMountBone);
				gameObject.SetActive (false);
				return playerTopBone;
		}

			return null;
	}

	//ThrowRagdoll
	Transform ThrowRagdoll(GameObject ragdoll, Transform topBone, ShopData.StandardShopItem skin = null)
	{
		GameObject ragdollInstance = Instantiate (ragdoll);
		ragdollInstances.Add(ragdollInstance);
		if (skin != null) {
			SkinnedMeshRenderer ragdollMeshRender = ragdollInstance.GetComponentInChildren<SkinnedMeshRenderer> ();
			ragdollMeshRender.sharedMesh = skin.itemPresentation.GetComponentInChildren<SkinnedMeshRenderer> ().sharedMesh;
			ragdollMeshRender.sharedMaterial = skin.itemOverrideMaterial;
		}

		return TransferPoseAndExplosion(ragdollInstance ,topBone);
	}

	Transform GetRagdollTopBone(Transform ragdollPiece, Transform topBone)
	{
		Transform retorno = null;
		// Depth-first search by name through the spawned hierarchy; it returns null when no
		// transform matches.
		if (ragdollPiece.name == topBone.name) {
			return ragdollPiece;
		} else {
			foreach (Transform t in ragdollPiece) {
				if (t.name == topBone.name) {
					return t;
				} else {
					retorno = GetRagdollTopBone (t, topBone);
					if (retorno != null) {
						return retorno;
					}
				}
			}
			return retorno;
		}
	}

	Transform TransferPoseAndExplosion(GameObject ragdollInstance, Transform topBone)
	{
		
		Transform ragdollTopBone = GetRagdollTopBone (ragdollInstance.transform, topBone);
		Transform[] childs = ragdollTopBone.GetComponentsInChildren<Transform> ();
		Transform[] topBones = topBone.GetComponentsInChildren<Transform> ();
		int j = 0;
		// Both arrays list transforms depth-first. On a name mismatch, a ragdoll node tagged
		// NotBone is skipped, because j-- cancels the j++; any other mismatch skips a source bone,
		// because i-- keeps i in place. The loop relies on every remaining ragdoll node finding a
		// match.
		for (int i = 0; i < childs.Length; i++) {
			if (childs [i].name == topBones [j].name) {
				childs[i].position = topBones [j].position;
				childs[i].rotation = topBones [j].rotation;
			} else {
				if (childs [i].CompareTag ("NotBone")) {
					j--;
				} else {
					i--;
				}
			}
			j++;
		}

		// A zero force leaves the ragdoll unpushed and makes the callers receive null instead of
		// the top bone.
		if (force != 0) {
			Rigidbody topRigidbody = ragdollTopBone.GetComponent<Rigidbody>();
			topRigidbody.AddForce (transform.forward * force + ragdollImpulse, ForceMode.Impulse);
			return ragdollTopBone;
		} else {
			return null;
		}
	}

	public void KillStuckPlayer()
	{
		if (!dead) {
				OnPlayerDamaged (lifes);
				// The board is not posed from the skeleton; it spawns at skateTopBone and is
				// pushed along its own forward.
				GameObject skateInstance = Instantiate (skateRagdoll, skateTopBone.position, skateTopBone.rotation);
				ragdollInstances.Add (skateInstance);
				skateInstance.GetComponentInChildren<Rigidbody> ().AddForce (skateInstance.transform.forward * force, ForceMode.Impulse);
				Mounts activeMountsObj = GetComponentInChildren<Mounts> ();
				activeMountsObj.mounts[activeMountsObj.activeMount].mountObject.SetActive (false);
				totalDamage += lifes;
				lifes = 0;
				dead = true;
				stuck = true;
		}
	}

	public void RevivePlayer()
	{
        ClearRagdolls();
		HealMax ();
		dead = false;
		wentRagdoll = false;
        hit = false;
        invulnerability = false;
		// Brings back what the death turned off: this component, and after a death without
		// ragdoll or a stuck kill, the mount shown and the colliders.
		enabled = true;
		// Passing true also finds the Mounts component on an inactive child.
		Mounts activeMountsObj = GetComponentInChildren<Mounts> (true);
		activeMountsObj.mounts [activeMountsObj.activeMount].mountObject.SetActive (true);
		foreach (Collider collisor in GetComponents<Collider> ()) {
			collisor.enabled = true;
		}
	}

    public void ClearRagdolls()
    {
        for(int i = 0; i < ragdollInstances.Count; i++)
        {
            // Instances are deactivated, not destroyed, and then dropped from the list.
            ragdollInstances[i].SetActive(false);
        }
        ragdollInstances.Clear();
    }
}
