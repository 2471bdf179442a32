/*
 * Destroys its object once a non-looping particle system on it has finished, waiting its duration
 * plus start lifetime plus one second; objects with no particle system or a looping one are left
 * alone.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Jalvovik/Misc/ParticleDestroy")]
public class ParticleDestroy : MonoBehaviour {
    private Transform myTransform;

    private void Awake() {
        myTransform = this.transform;
    }

    private void Start() {
        // 非循環的粒子，播完就刪除此物件
        if (myTransform.GetComponent<ParticleSystem>() != null && !myTransform.GetComponent<ParticleSystem>().loop) {
            StartCoroutine(WaitToDestroy(myTransform.GetComponent<ParticleSystem>().duration + myTransform.GetComponent<ParticleSystem>().startLifetime + 1));
        }
    }

    IEnumerator WaitToDestroy(float seconds) {
        yield return new WaitForSeconds(seconds);

        Destroy(myTransform.gameObject);
    }
}
