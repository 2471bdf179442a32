/*
 * Pools a particle effect: Start gathers every child ParticleSystem and hides the object, and each
 * Play or Emit method reactivates it, moves it, clears the gathered systems, plays or emits, then
 * starts a timer that parks and deactivates it. Every play call first stops the pending
 * WaitToSetInactive coroutine, so a replay restarts the timer instead of letting an older one hide
 * the new effect.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Jalvovik/Misc/ParticleSetInactive")]
public class ParticleSetInactive : MonoBehaviour {
    private Transform myTransform;
    private ParticleSystem[] particleSystems;
    /// <summary>
    /// -1 marks that the material's original render queue has not been read yet; SetFXLayer stores
    /// it the first time it raises the queue.
    /// </summary>
    private int baseRenderQueue = -1;

    private void Awake() {
        myTransform = this.transform;
    }

    private void Start() {
        particleSystems = myTransform.GetComponentsInChildren<ParticleSystem>();
        // The systems are gathered before deactivating, because GetComponentsInChildren skips
        // inactive objects by default; the object then stays hidden until a play call.
        myTransform.gameObject.SetActive(false);
    }

    public void PlayMineParticle(Vector3 playPosition) {
        // StopCoroutine with a name only stops coroutines started through the string overload,
        // which is why every call here starts WaitToSetInactive by name.
        StopCoroutine("WaitToSetInactive");

        if (!myTransform.gameObject.activeSelf) {
            myTransform.gameObject.SetActive(true);
        }

        // 設為預設要播放的粒子位置
        myTransform.position = playPosition;
        // Offsets the effect 4 units along the negated camera forward vector, applied through
        // Translate in the object's own space.
        myTransform.Translate(-ControllerHelper.mainCamera.transform.forward * 4);

        // 關閉所有的粒子
        for (int i = 0; i < particleSystems.Length; i++) {
            if (particleSystems[i] != null) {
                if (particleSystems[i].isPlaying) {
                    particleSystems[i].Stop();
                }
                // Clear removes particles still alive, so a replay starts from an empty system
                // instead of mixing with the previous burst.
                particleSystems[i].Clear();
            }
        }

        // 播放粒子
        GetComponent<ParticleSystem>().Play();

        // 時間到就關閉此物件
        StartCoroutine("WaitToSetInactive", myTransform.GetComponent<ParticleSystem>().duration + myTransform.GetComponent<ParticleSystem>().startLifetime + 1);
    }

    public void PlayMissileParticle(Vector3 playPosition, GameObject targetGameObject) {
        StopCoroutine("WaitToSetInactive");

        if (!myTransform.gameObject.activeSelf) {
            myTransform.gameObject.SetActive(true);
        }

        // 設為預設要播放的粒子位置
        myTransform.position = playPosition;
        myTransform.Translate(-ControllerHelper.mainCamera.transform.forward * 4);

        // 判斷目標是否為 Aircraft， 是就加入在FXLayer裡
        SetFXLayer(targetGameObject != null && targetGameObject.name.Contains("Aircraft"));

        // 關閉所有的粒子
        for (int i = 0; i < particleSystems.Length; i++) {
            if (particleSystems[i] != null) {
                if (particleSystems[i].isPlaying) {
                    particleSystems[i].Stop();
                }
                particleSystems[i].Clear();
            }
        }

        // 播放粒子
        GetComponent<ParticleSystem>().Play();

        // 時間到就關閉此物件
        StartCoroutine("WaitToSetInactive", myTransform.GetComponent<ParticleSystem>().duration + myTransform.GetComponent<ParticleSystem>().startLifetime + 1);
    }

    public void PlayAAMissileParticle(Vector3 playPosition, Transform targetGameObject) {
        StopCoroutine("WaitToSetInactive");

        if (!myTransform.gameObject.activeSelf) {
            myTransform.gameObject.SetActive(true);
        }

        // 設為預設要播放的粒子位置
        myTransform.position = playPosition;
        myTransform.Translate(-ControllerHelper.mainCamera.transform.forward * 4);

        // 判斷目標是否為 Aircraft 部分 ， 是就加入在FXLayer裡
        SetFXLayer(targetGameObject.parent != null && targetGameObject.parent.parent != null && targetGameObject.parent.parent.parent != null && targetGameObject.parent.parent.parent.gameObject.name.Contains("Aircraft"));

        // 關閉所有的粒子
        for (int i = 0; i < particleSystems.Length; i++) {
            if (particleSystems[i] != null) {
                if (particleSystems[i].isPlaying) {
                    particleSystems[i].Stop();
                }
                particleSystems[i].Clear();
            }
        }

        // 播放粒子
        GetComponent<ParticleSystem>().Play();

        // 時間到就關閉此物件
        StartCoroutine("WaitToSetInactive", myTransform.GetComponent<ParticleSystem>().duration + myTransform.GetComponent<ParticleSystem>().startLifetime + 1);
    }

    public void PlayNormalParticle(Vector3 playPosition) {
        StopCoroutine("WaitToSetInactive");

        if (!myTransform.gameObject.activeSelf) {
            myTransform.gameObject.SetActive(true);
        }

        // 設為預設要播放的粒子位置
        myTransform.position = playPosition;

        // 關閉所有的粒子
        for (int i = 0; i < particleSystems.Length; i++) {
            if (particleSystems[i] != null) {
                if (particleSystems[i].isPlaying) {
                    particleSystems[i].Stop();
                }
                particleSystems[i].Clear();
            }
        }

        // 播放粒子
        GetComponent<ParticleSystem>().Play();

        // 時間到就關閉此物件
        StartCoroutine("WaitToSetInactive", myTransform.GetComponent<ParticleSystem>().duration + myTransform.GetComponent<ParticleSystem>().startLifetime + 1);
    }
    public void PlayBattleCardParticle(Vector3 playPosition, float delayToSetInactive) {
        StopCoroutine("WaitToSetInactive");

        if (!myTransform.gameObject.activeSelf) {
            myTransform.gameObject.SetActive(true);
        }

        // 設為預設要播放的粒子位置
        myTransform.position = playPosition;
        // Uses a 100-unit offset, plays only the first child's system, and takes the hide delay
        // from the caller.
        myTransform.Translate(-ControllerHelper.mainCamera.transform.forward * 100);

        // 關閉所有的粒子
        for (int i = 0; i < particleSystems.Length; i++) {
            if (particleSystems[i] != null) {
                if (particleSystems[i].isPlaying) {
                    particleSystems[i].Stop();
                }

                particleSystems[i].Clear();
            }
        }

        // 播放粒子
        myTransform.GetChild(0).GetComponent<ParticleSystem>().Play();

        // 時間到就關閉此物件
        StartCoroutine("WaitToSetInactive", delayToSetInactive);
    }

    public void EmitAmount(Vector3 playPosition, float visualizationAmount) {
        StopCoroutine("WaitToSetInactive");

        if (!myTransform.gameObject.activeSelf) {
            myTransform.gameObject.SetActive(true);
        }

        // 設為預設要播放的粒子位置
        myTransform.position = playPosition;

        // 關閉所有的粒子
        for (int i = 0; i < particleSystems.Length; i++) {
            if (particleSystems[i] != null) {
                if (particleSystems[i].isPlaying) {
                    particleSystems[i].Stop();
                }
                particleSystems[i].Clear();
            }
        }

        // 放出設定數量的粒子
        GetComponent<ParticleSystem>().Emit((int)Mathf.Clamp(visualizationAmount * 20, 1, 20));

        // 時間到就關閉此物件
        StartCoroutine("WaitToSetInactive", GetComponent<ParticleSystem>().duration);
    }

    private void SetFXLayer(bool inFXLayer) {
        // Lowering before any base was recorded does nothing, so Renderer.material, which makes a
        // per-renderer copy when read, is not touched.
        if (!inFXLayer && baseRenderQueue < 0) return;
        Material mat = myTransform.GetComponent<Renderer>().material;
        if (baseRenderQueue < 0) baseRenderQueue = mat.renderQueue;
        // The FX layer is the base queue plus 8, e.g. 3000 becomes 3008; turning it off returns to
        // the base.
        mat.renderQueue = inFXLayer ? baseRenderQueue + 8 : baseRenderQueue;
    }

    IEnumerator WaitToSetInactive(float seconds) {
        yield return new WaitForSeconds(seconds);

        myTransform.position = ParticleManager.particleInactivePosition;
        myTransform.gameObject.SetActive(false);
    }

    void OnDestroy() {
        // Destroys the material instance that reading Renderer.material creates, since it is not
        // freed with the object.
        if (myTransform != null && myTransform.GetComponent<Renderer>() != null && myTransform.GetComponent<Renderer>().material != null) {
            Destroy(myTransform.GetComponent<Renderer>().material);
        }
    }
}
