using UnityEngine;

[AddComponentMenu("Jalvovik/Projectiles/Bullet")]

public class Bullet : MonoBehaviour {

    private Transform myTransform;
    private bool isActive;
    private Vector3 direction;
    private float speed;
    private float deactivateDelay;

    void Awake() {
        myTransform = transform;
    }

	// Update is called once per frame
	void Update () {
        if (isActive) {
            deactivateDelay -= Time.deltaTime;

            if (deactivateDelay <= 0.0f) {
                isActive = false;
                this.gameObject.SetActive(false);
            }
            else {
                myTransform.Translate(direction * Time.deltaTime * speed);
            }
        }
	}

    /// <summary>
    ///   <para>Starts the bullet traveling for a while before deactivating it (back to pool etc...).</para>
    /// </summary>
    public void StartBullet(Vector3 direction, float speed, float deactivateDelay) {
        // Direction is normalized so only speed sets the distance covered per second.
        this.direction = direction.normalized;
        this.speed = speed;
        // The lifetime is stretched by 20%, so a delay of 1.0 keeps the bullet flying for 1.2
        // seconds before it hides itself.
        this.deactivateDelay = deactivateDelay*1.2f;
        isActive = true;
    }
}
