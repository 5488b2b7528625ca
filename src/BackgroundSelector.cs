/*
 * Switches the visible scenery, keeping one Background's object active at a time and applying its
 * sky color to the main camera.
 */
using UnityEngine;
using System;

public class BackgroundSelector : MonoBehaviour
{

	public static BackgroundSelector instance;
	
	public Background[] backs;

	private GameObject actualBack;

	// Use this for initialization
	void Start ()
	{
		instance = this;
	}
	
	public void SetBackground (int index)
	{
		// Null on the first call, so there is nothing to hide then.
		if (actualBack) {
			actualBack.SetActive (false);
		}
		
		actualBack = backs [index].background;
		
		actualBack.SetActive (true);

		Camera.main.backgroundColor = backs [index].skyColor;
	}
	
	[Serializable]
	public class Background
	{
		public Color skyColor;
		public GameObject background;
	}
}
