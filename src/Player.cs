using UnityEngine;

/// <summary>
/// One of the two players.
/// </summary>
public class Player : MonoBehaviour
{
	/// <summary>
	/// Whether this is the rotating player; else the moving one. Set in the scene.
	/// </summary>
	public bool Rotating;

	/// <summary>
	/// The position of the player (column, line, depth).
	/// </summary>
	public Position3D Position3D
	{
		get
		{
			// Rounded to the nearest grid point, so (1.4, 0.6, 0) gives (1, 1, 0).
			return base.transform.position;
		}
	}

	/// <summary>
	/// Called by Unity when the player is spawned: makes it known to the game.
	/// </summary>
	public void Start()
	{
		// The last player of each kind to start holds the slot.
		if (this.Rotating)
		{
			Application.RotatingPlayer = this;
		}
		else
		{
			Application.MovingPlayer = this;
		}
	}

	/// <summary>
	/// Uses up the trigger box on which the player stands.
	/// </summary>
	public void Trigger(TriggerBox triggerBox)
	{
		// Parent must already be set, or this throws.
		triggerBox.Parent.DestroyTrigger(triggerBox);
	}
}
