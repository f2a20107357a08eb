using UnityEngine;

public class IceBeamSpawn : MonoBehaviour {
	
	public GameObject targetPoint;
	private LineRenderer lr;
	// Use this for initialization
	void Start () {
		lr = GetComponent<LineRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// Updated every frame so the beam follows both ends; targetPoint must be set.
		lr.SetPosition(0,transform.position);
		lr.SetPosition(1,targetPoint.transform.position);
	}
}
