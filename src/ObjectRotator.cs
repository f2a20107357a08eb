/*
 * Spins the object about its local up axis at rotMult degrees per second.
 */
using UnityEngine;

public class ObjectRotator : MonoBehaviour
{
    public float rotMult = 1.0f;

    void Update()
    {
        transform.Rotate(Vector3.up * (Time.deltaTime * rotMult));
    }
}
