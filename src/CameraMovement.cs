/*
 * Shifts the camera with the mouse position and zooms it along its forward axis with the scroll
 * wheel, rebuilding the position from the start point each frame so offsets never pile up.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    private Vector3 originalCamPosition;
    private Transform cameraTransform;
    private float zoom;

    private void Awake()
    {
        cameraTransform = FindObjectOfType<Camera>().transform;
        originalCamPosition = cameraTransform.localPosition;
    }

    private void Start()
    {

    }

    private void Update()
    {
        var mouse = Input.mousePosition;
        // Mouse x at the left edge gives -0.5, at the centre 0.5 and at the right edge 1.5; z
        // works the same way with height.
        float xMove = mouse.x/Screen.width*2 - 0.5f;
        float zMove = mouse.y/Screen.height*2 - 0.5f;
        float wheel = Input.GetAxis("Mouse ScrollWheel");

        cameraTransform.localPosition = originalCamPosition + new Vector3(xMove, 0, zMove);
        // The limit is checked before each 0.3 step, so zoom stays near the range -6 to 2.
        if (wheel < 0 && zoom > -6)
        {
            zoom -= 0.3f;
        }else if (wheel > 0 && zoom < 2)
        {
            zoom += 0.3f;
        }
        cameraTransform.localPosition = cameraTransform.localPosition + cameraTransform.forward*zoom;
    }
}
