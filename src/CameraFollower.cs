/*
 * Eases toward the target's x and z, keeping its own height; at 60 fps each frame closes about 5%
 * of the gap.
 */
using UnityEngine;

public class CameraFollower : MonoBehaviour
{
    public Transform target;

    private void Start()
    {
        
    }

    private void Update()
    {
        transform.position = Vector3.Lerp(transform.position,
            new Vector3(target.position.x, transform.position.y, target.position.z), Time.deltaTime*3); //smoothed
    }
}
