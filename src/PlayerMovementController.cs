using UnityEngine;

/// <summary>
/// Moves the player forward at its speed while it can move, and sideways toward its side target within
/// the side range.
/// </summary>
public class PlayerMovementController : MonoBehaviour
{
	public bool canMove = true;
	public bool canMoveToSides = true;
	public bool canJump = true;
	public bool isRunning;
	public Animator playerAnimator;
	public Animator skateAnimator;
	public float initSpeed = 20f;
	public float sideStep = 2f;
	public float sideSpeed = 10f;

	private float speed;
	private float minSide = -4f;
	private float maxSide = 4f;
	private float sideTarget;

	private void Awake()
	{
		this.speed = this.initSpeed;
	}

	private void Update()
	{
		Vector3 position = base.transform.localPosition;
		if (this.canMove)
		{
			position.z += this.speed * Time.deltaTime;
		}
		position.x = Mathf.MoveTowards(position.x, this.sideTarget, this.sideSpeed * Time.deltaTime);
		base.transform.localPosition = position;
	}

	public void SetSpeed(float speed)
	{
		this.speed = speed;
	}

	public void ChangeSideLimit(float min, float max)
	{
		this.minSide = min;
		this.maxSide = max;
		this.sideTarget = Mathf.Clamp(this.sideTarget, min, max);
		Vector3 position = base.transform.localPosition;
		position.x = Mathf.Clamp(position.x, min, max);
		base.transform.localPosition = position;
	}

	public void ChangeMount(PlayerMountSet.Mount mount)
	{
		Mounts mounts = GetComponentInChildren<Mounts>();
		for (int i = 0; i < mounts.mounts.Length; i++)
		{
			bool selected = mounts.mounts[i].mountType == mount;
			if (selected)
			{
				mounts.activeMount = i;
			}
			mounts.mounts[i].mountObject.SetActive(selected);
		}
	}

	public void ResetPosition()
	{
		this.sideTarget = (this.minSide + this.maxSide) / 2f;
		Vector3 position = base.transform.localPosition;
		position.x = this.sideTarget;
		base.transform.localPosition = position;
	}

	/// <summary>
	/// A swipe moves the side target one step toward its side; a tap has no side.
	/// </summary>
	public void MoveSideways(Vector2 moveVector)
	{
		if (this.canMoveToSides && moveVector.x != 0f)
		{
			this.sideTarget = Mathf.Clamp(this.sideTarget + Mathf.Sign(moveVector.x) * this.sideStep, this.minSide, this.maxSide);
		}
	}
}
