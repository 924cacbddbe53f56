/*
 * Turns a touch swipe on a UI panel into a sideways move. It tracks one finger that begins inside
 * the panel. If that finger never got continuousTolerance pixels away horizontally while moving,
 * its full start-to-release offset goes to MoveSideways on release; otherwise the release sends
 * nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIMovementController : MonoBehaviour
{
	public PlayerMovementController movementController;
	public float dashTolerance = 50f;
	public float continuousTolerance = 100f;
	private RectTransform screenPanel;
	/// <summary>
	/// -1 means no finger is tracked, and a new touch is taken only in that state.
	/// </summary>
	private int fingerMovementId = -1;
	private bool touchStarted;
	private Vector2 initPos;
	private Vector2 lastPos;
	private bool longMoveMade;
	private Vector2 moveVector;

	private void Start()
	{
		this.screenPanel = base.GetComponent<RectTransform>();

		if (this.movementController == null)
		{
			Debug.LogError("UIMovementController - Some variables must be assigned");
			base.enabled = false;
		}
		else if (this.screenPanel == null)
		{
			Debug.LogError("UIMovementController - This object must be an UI object with its RectTransform component");
			base.enabled = false;
		}
	}

	private void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			switch (touch.phase)
			{
			case TouchPhase.Began:

				if (this.fingerMovementId == -1 &&
				    RectTransformUtility.RectangleContainsScreenPoint(this.screenPanel, touch.position))
				{
					this.fingerMovementId = touch.fingerId;
					this.initPos = touch.position;
					this.touchStarted = true;
					this.longMoveMade = false;
				}

				break;

			case TouchPhase.Moved:
			case TouchPhase.Stationary:

				if (this.touchStarted && this.fingerMovementId == touch.fingerId)
				{
					Vector2 offset = touch.position - this.initPos;

					// With continuousTolerance 100 and a start at x 300, reaching x 410 sets the
					// flag and cancels the release move, even if the finger comes back. Releasing
					// at 380 without that sends an x offset of 80.
					if (offset.x >= this.continuousTolerance)
					{
						this.longMoveMade = true;
					}
					else if (offset.x <= -this.continuousTolerance)
					{
						this.longMoveMade = true;
					}
				}

				break;

			case TouchPhase.Ended:

				if (this.touchStarted && this.fingerMovementId == touch.fingerId)
				{
					this.touchStarted = false;
					this.fingerMovementId = -1;

					if (this.longMoveMade)
					{
						// Exits the switch only, skipping the move for this finger.
						break;
					}

					this.lastPos = touch.position;
					this.CalculateMovement();
				}

				break;

			case TouchPhase.Canceled:

				// A cancelled touch clears tracking without moving.
				if (this.fingerMovementId == touch.fingerId)
				{
					this.touchStarted = false;
					this.fingerMovementId = -1;
				}

				break;
			}
		}
	}

	public void CalculateMovement()
	{
		this.moveVector = this.lastPos - this.initPos;
		this.movementController.MoveSideways(this.moveVector);
	}
}
