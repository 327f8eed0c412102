using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A trigger is composed of its cubes, which do the whole job.
/// </summary>
public class Trigger : MonoBehaviour {

	/// <summary>
	/// The layer index for the orthographic camera.
	/// </summary>
	public const int OrthographicLayerIndex = 8;
	
	/// <summary>
	/// The layer index for the perspective camera.
	/// </summary>
	public const int PerspectiveLayerIndex = 9;

	/// <summary>
	/// The cube prefab.
	/// </summary>
	public GameObject CubePrefab;

	/// <summary>
	/// The cubes in the trigger.
	/// </summary>
	private readonly List<TriggerBox> cubes = new List<TriggerBox>();

	/// <summary>
	/// Called by Unity when the trigger is spawned.
	/// </summary>
	public void Start ()
	{
	
		// This local array shadows the field, and the field is filled only at the end.
		TriggerBox[] cubes = GetComponentsInChildren<TriggerBox>();
		// With no TriggerBox children the list stays empty, so DestroyTrigger ignores every box.
		if (cubes == null || cubes.Length == 0)
		{
			Debug.LogError("There is no cube in the piece.");
			return;
		}

		foreach(TriggerBox cube in cubes)
		{
			cube.Parent = this;

			// Add the cube mesh.
			GameObject mesh = Instantiate(CubePrefab) as GameObject;
			mesh.transform.parent = cube.gameObject.transform;
			mesh.transform.localPosition = new Vector3(0, 0, 0);
            // The box's own renderer is hidden so only the prefab mesh shows.
            var plane = cube.GetComponent<MeshRenderer>();
            if (plane != null)
            {
                plane.enabled = false;
            }
		}

		this.cubes.AddRange(cubes);
	}

    /// <summary>
    /// Destroy one cube of the trigger.
    /// </summary>
    public void DestroyTrigger(TriggerBox triggerBox)
    {
        // Boxes not in this trigger are ignored, so a repeated call for the same box does nothing.
        if (!this.cubes.Contains(triggerBox))
        {
            return;
        }

        // Frees the level cell before the object goes away.
        Level.SetTriggerBoxPosition(triggerBox.Position3D, null);

        this.cubes.Remove(triggerBox);

        // Destroy only takes effect at frame end, so the box is detached from the hierarchy right
        // away.
        triggerBox.transform.parent = null;
        Destroy(triggerBox.gameObject);
    }

    public event ProjectionChangeEventHandler ProjectionChange;
}
