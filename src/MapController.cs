/*
 * An empty component: Start and Update do nothing.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{
	public MapController ()
	{
	}

	void Start ()
	{
	}

	void Update ()
	{
	}
}
