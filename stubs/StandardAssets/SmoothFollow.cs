// Stand-in for the Standard Assets SmoothFollow camera script (here with static distance and height, as src uses it).
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public static float distance = 10f;
    public static float height = 5f;

    public Transform target;
    public float heightDamping = 2f;
    public float rotationDamping = 3f;

    // Eases toward a point distance behind and height above the target, then looks at it.
    void LateUpdate()
    {
        if (target == null)
            return;
        float wantedAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
        float currentAngle = transform.eulerAngles.y;
        float angle = currentAngle + Mathf.DeltaAngle(currentAngle, wantedAngle) * Mathf.Clamp01(rotationDamping * Time.deltaTime);
        float currentHeight = Mathf.Lerp(transform.position.y, wantedHeight, heightDamping * Time.deltaTime);

        Vector3 position = target.position - Quaternion.Euler(0f, angle, 0f) * Vector3.forward * distance;
        transform.position = new Vector3(position.x, currentHeight, position.z);
        transform.LookAt(target);
    }
}
