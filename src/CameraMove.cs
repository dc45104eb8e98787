/*
 * Centres this object on a followed transform every frame, copying its x and y and fixing z at
 * depth.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public Transform playerTransform;
    public int depth;
    // Start is called before the first frame update
    void Start()
    {

    }

    void Update()
    {
        // With no target set, the camera stays wherever it last was.
        if (playerTransform != null)
        {
            transform.position = new Vector3(playerTransform.position.x, playerTransform.position.y, depth);
        }
    }
    public void setTarget(Transform target)
    {
        playerTransform = target;
    }
}
