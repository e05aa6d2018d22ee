/*
 * Drives one cutscene actor. MoveEntourage sets a destination and a facing, shows or hides the
 * actor's animator object according to an optional lock requirement, and starts the "Moving"
 * animation. LateUpdate then calls MovePerSec every frame, which steps the actor at 2 units per
 * second until its x position reaches the target and StopMoving clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class CinematicEntity : GameClass
{
    public CinematicEntityID conversationID;

    public ConversationEntity conversationEntity;

    //POSITION STUFF
    Vector2 targetDestination; 
    bool moving = false;
    bool faceLeft;
    public Vector2 offset;

	public Animator animator;

    public ExtraLockRequirements extraLockRequirement;
	
	public bool IsFacingLeft()
	{
		return faceLeft;
	}

	public virtual void MoveEntourage(Vector2 newPosition, bool newFaceLeft)
	{
        // Check if character is still locked
        bool isLocked = false;
        if (extraLockRequirement != null && !extraLockRequirement.IsUnlocked())
        {
            isLocked = true;
        }

        // Hide the character while it is locked
        if (isLocked)
        {
            animator.gameObject.SetActive(false);
        }
        else
        {
            animator.gameObject.SetActive(true);
        }



		// The stored destination already includes the offset, so the comparison adds it too.
		// Repeating a call with the same position returns here without restarting the walk or
		// changing the facing, though the show or hide step above still runs.
		if(targetDestination == newPosition + offset)
		{
			return;
		}
        
        targetDestination = newPosition + offset;
        moving = true;
        faceLeft = newFaceLeft;
        FacePosition();

        // The animator is only touched while it is active and enabled, so a hidden locked actor
        // keeps its moving flag but gets no animation change.
        if (animator.isActiveAndEnabled)
        {
            animator.SetBool("Moving", moving);
        }
	}

    public virtual void StopMoving()
    {
        if (animator.isActiveAndEnabled)
        {
            animator.SetBool("Moving", false);
        }
        moving = false;
    }

	public virtual void OnStop()
	{
	}

	void FaceLeft()
	{
		// A y rotation of 0 counts as facing left, and 180 mirrors the actor to face right; that
		// rotation also turns the local axis that Move translates along.
		transform.eulerAngles = new Vector3(0, 0, 0);
	}

	void FaceRight()
	{
		transform.eulerAngles = new Vector3(0, 180, 0);
	}

	void FacePosition()
	{
		if(faceLeft)
		{
			FaceLeft();
		}
		else
		{	
			FaceRight();
		}
	}

	void Move()
	{
		transform.Translate(Vector2.left * Time.deltaTime * 2f);
	}

	/// <summary>
	/// Reaching the x target from either side ends the move. The y axis steps toward its target at
	/// the same speed but never ends the move itself, so y stops adjusting once x arrives. For
	/// example, going from x 0 to x 3 takes about 1.5 seconds.
	/// </summary>
	public virtual void MovePerSec()
	{
		if(moving)
		{
			if(transform.position.x < targetDestination.x)
			{
				Move();
				if(transform.position.x >= targetDestination.x)
				{
					StopMoving();
				}
			}

			if(transform.position.x > targetDestination.x)
			{
				Move();
				if(transform.position.x <= targetDestination.x)
				{
					StopMoving();
				}
			}

			if(transform.position.y < targetDestination.y)
			{
				transform.Translate(Vector2.up * Time.deltaTime * 2f);
			}

			if(transform.position.y > targetDestination.y)
			{
				transform.Translate(Vector2.down * Time.deltaTime * 2f);
			}
		}
	}

    void LateUpdate()
    {
        MovePerSec();
    }
}
