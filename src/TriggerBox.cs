using UnityEngine;

/// <summary>
/// A small cube composing a trigger.
/// </summary>
public class TriggerBox : MonoBehaviour 
{

	/// <summary>
	/// The trigger which contains this cube.
	/// </summary>
	public Trigger Parent;

	/// <summary>
	/// The name of the collider if it's a trigger
	/// </summary>
	public string TriggerName;

    /// <summary>
    /// To count the amount of passage
    /// </summary>
    public int Count;

	/// <summary>
	/// Backing field for Position3D.
	/// </summary>
	private Position3D position3D;

	/// <summary>
	/// The position of the cube (column, line, depth).
	/// </summary>
	public Position3D Position3D
	{
		get
		{
			return position3D;
		}

		set
		{
			// Clear the previous position.
			TriggerBox cube = Level.GetCube(position3D);
			// Clear the old cell only if it still holds this box, so a box that took it over stays
			// registered.
			if (cube == this)
			{
				Level.SetTriggerBoxPosition(position3D, null);
			}

			position3D = value;

			// Associate this cube to its new position.
			Level.SetTriggerBoxPosition(position3D, this);

            base.gameObject.transform.position = position3D;
		}
	}

    // Use this for initialization
    public void Start()
    {
        var position = base.transform.position;
        // Every box starts on Level.GameDepth, whatever depth it was placed at.
        position.z = Level.GameDepth;
        // Through the setter, so the box is registered with Level.
        this.Position3D = position;
    }

    // Update is called once per frame
    public void Update()
    {
        if (Application.RotatingPlayer == null || Application.MovingPlayer == null)
        {
            return;
        }

        // A player standing on the box triggers it every frame it stays there.
        if (Application.RotatingPlayer.Position3D == this.Position3D)
        {
            Application.RotatingPlayer.Trigger(this);
        }

        if (Application.MovingPlayer.Position3D == this.Position3D)
        {
            Application.MovingPlayer.Trigger(this);
        }
    }
}
