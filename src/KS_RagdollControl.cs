/*
 * Cleans up a spawned ragdoll: optionally destroys it after destroyTime seconds, and removes its
 * BoxCollider after colliderDestroyTime seconds.
 */
using UnityEngine;

public class KS_RagdollControl : MonoBehaviour {

    public bool destroy = false;
    public float destroyTime = 5;
    public float colliderDestroyTime = 1;
    void Start () {
        if (destroy)
        {
            Destroy(gameObject, destroyTime);
        }

        if (gameObject.GetComponent<BoxCollider>())
        {
            Destroy(gameObject.GetComponent<BoxCollider>(), colliderDestroyTime);
        }
	}
	
	void Update () {
		
	}
}
