/*
 * Asset holding one character's prefab, its hat and face sprites, and the background index range
 * used to pick a random sky.
 */
using UnityEngine;

[CreateAssetMenu ()]
public class HatChar : Character
{
    public GameObject prefab;
    public Sprite hat;
    public Sprite head;
    public Sprite headLose;
    public Sprite headWin;
	
	public int minRandomSky;
	public int maxRandomSky;
}
