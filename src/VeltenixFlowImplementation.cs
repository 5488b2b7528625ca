using UnityEngine;
using System;

/// <summary>
/// The game that VeltenixFlow drives; it tells the flow what happens through the events.
/// </summary>
public abstract class VeltenixFlowImplementation : MonoBehaviour
{
	public Action eventResetReady;
	public Action eventFinish;
	public Action eventTakeScreenshot;
	public Action<int> eventAddScore;
	public Action<int> eventAddCoins;

	public abstract void play ();

	public abstract void reset (Character character);

	public abstract void revive ();

	public abstract void switchSound (bool state);
}
