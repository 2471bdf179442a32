/*
 * Throws a troop grenade along an arched spline from a start point to a target and reports an
 * estimated flight time. IgniteGrenade places the object and builds the path. Update advances it
 * with Spline.MoveOnPath until the path parameter reaches 1, then hides the grenade and
 * deactivates the object so it can be thrown again.
 */
using UnityEngine;

[AddComponentMenu("Jalvovik/Projectiles/TroopGrenade")]

public class TroopGrenade : MonoBehaviour {

    private Transform myTransform;
    public Transform grenade;
    private Quaternion myRotation;
    private Renderer grenadeRenderer;
    public ParticleSystem trail;
    private Vector3 startPoint;
    private Vector3[] pathPoints;
    private Vector3 targetPoint;
    private bool isActive;
    private float lerpValue;
    private float speed = 11.0f;
    private float heightFactor = 0.4f;
    private float flyTime;

    void Awake() {
        myTransform = transform;
        // Allocated once and reused by every throw.
        pathPoints = new Vector3[7];
        grenadeRenderer = grenade.GetComponent<Renderer>();
        // When IsLowiPhoneGeneration is true, the trail is switched off for good and all later
        // trail calls are skipped.
        if (Functions.IsLowiPhoneGeneration()) {
            trail.gameObject.SetActive(false);
        }
    }

	void Update () {
        if (isActive) {
            // MoveOnPath updates lerpValue and myRotation through their references; the rotation
            // is applied on the next line.
            myTransform.position = Spline.MoveOnPath(pathPoints, myTransform.position, ref lerpValue, ref myRotation, speed, 100.0f, EasingType.CubicInOut, true, true);
            myTransform.rotation = myRotation;
            if (lerpValue >= 1.0f) {
                // Resetting lerpValue and deactivating the object leave it ready for the next
                // IgniteGrenade.
                lerpValue = 0.0f;
                isActive = false;
                grenadeRenderer.enabled = false;
                if (!Functions.IsLowiPhoneGeneration()) {
                    trail.Stop();
                }
                gameObject.SetActive(false);
            }
        }
	}

    /// <summary>
    ///   <para>Starts a grenade travelling on a parabolic path and returns flight time.</para>
    /// </summary>
    public float IgniteGrenade(Vector3 startPosition, Vector3 targetPosition) {
        startPoint = startPosition;
        targetPoint = targetPosition;
        myTransform.position = startPoint;
        flyTime = InitGrenade();
        return flyTime;
    }

    private float InitGrenade() {
        isActive = false;
        lerpValue = 0.0f;
        float distance = Vector3.Distance(myTransform.position, targetPoint);
        // At speed 11, an 11-unit throw reports 11 / 11 × 1.3 = 1.3 seconds.
        float flyTime = distance/speed*1.30f; // 30% "safety".
        // Points 1 to 5 run from the start to the target at 0%, 25%, 55%, 88% and 100% of the
        // distance, with heights of 0, 0.24, 0.4, 0.26 and 0 times the distance. For 10 units, the
        // peak is 4 units up and 5.5 units along.
        pathPoints[1] = myTransform.position + 0.00f*distance*((targetPoint - myTransform.position).normalized) + Vector3.up * (distance * heightFactor*0.0f);
        pathPoints[2] = myTransform.position + 0.25f*distance*((targetPoint - myTransform.position).normalized) + Vector3.up * (distance * heightFactor*0.6f);
        pathPoints[3] = myTransform.position + 0.55f*distance*((targetPoint - myTransform.position).normalized) + Vector3.up * (distance * heightFactor*1.0f);
        pathPoints[4] = myTransform.position + 0.88f*distance*((targetPoint - myTransform.position).normalized) + Vector3.up * (distance * heightFactor*0.65f);
        pathPoints[5] = myTransform.position + 1.00f*distance*((targetPoint - myTransform.position).normalized) + Vector3.up * (distance * heightFactor*0.0f);
        gameObject.SetActive(true);
        grenadeRenderer.enabled = true;
        if (!Functions.IsLowiPhoneGeneration()) {
            // Clearing before playing removes particles left over from the previous throw.
            trail.Clear();
            trail.Play();
        }
        // Activation is set last, after the path is complete.
        isActive = true;
        return flyTime;
    }
}
