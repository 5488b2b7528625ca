/*
 * Eases the camera toward the ragdoll body's horizontal position after Zoom, or back to its start
 * after ToStart. Reset snaps the camera back and disables the component.
 */
using UnityEngine;

public class CameraZoomer : MonoBehaviour
{
	public static CameraZoomer instance;
	
	public Transform toLook;
	
	private Camera cam;
	
	private Vector3 startPos;
	private float startSize;

	private Vector3 toPos;
	
	private bool goToStart;
	
	// Use this for initialization
	void Start ()
	{
		instance = this;	
		cam = GetComponent<Camera> ();
		
		startPos = transform.position;
		startSize = cam.orthographicSize;
		
		toPos = startPos;
		
		// The component stays disabled until Zoom or ToStart, so Update does nothing before then.
		enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (goToStart) {
			// Lerping by 5*deltaTime each frame approaches the target ever more slowly, so the
			// component keeps running until Reset.
			transform.position = Vector3.Lerp (transform.position, startPos, 5 * Time.deltaTime);
			
		} else {
			// Only x follows the body; y and z keep their start values.
			toPos.x = RagdollController.instance.cuerpo.transform.position.x;
			transform.position = Vector3.Lerp (transform.position, toPos, 5 * Time.deltaTime);
		}
	}
	
	public void Zoom ()
	{
		enabled = true;
		goToStart = false;
	}
	
	public void Reset ()
	{
		transform.position = startPos;
		cam.orthographicSize = startSize;
		enabled = false;
	}
	
	public void ToStart ()
	{
		enabled = true;
		goToStart = true;
	}
}
