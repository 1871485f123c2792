using UnityEngine;

public class OrderIndicator : MonoBehaviour
{
    private void Start()
    {
        // Lives 0.8 s, sinking to y = 0 and shrinking to nothing over that time.
        Destroy(gameObject, 0.8f);
        transform.rotation = Quaternion.Euler(90,0,0);
    }

    private void Update()
    {
        iTween.MoveTo(gameObject,
            new Vector3(transform.position.x, 0, transform.position.z), 0.8f);
        iTween.ScaleTo(gameObject, new Vector3(0, 0, 0), 0.8f);
        // The tweens are started once; a disabled behaviour gets no more Update calls.
        enabled = false;
    }
}
