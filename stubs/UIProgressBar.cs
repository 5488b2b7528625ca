// Stand-in for NGUI's UIProgressBar, a third-party UI control: it holds the fraction it shows.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public float value;
}
