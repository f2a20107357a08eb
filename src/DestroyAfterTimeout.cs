using UnityEngine;

public class DestroyAfterTimeout : MonoBehaviour {
	
	public float timeout = 0.5f;
	
	// Use this for initialization
	void Start () {
		// Destroys the whole object timeout seconds after its first frame.
		Destroy(gameObject,timeout);
	}
}
