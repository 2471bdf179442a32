/*
 * Flies a mortar bomb fired by a building along an arched path to where its target stood at
 * launch, then explodes there. IgniteMortarBomb builds a five-point path, hands the motion to
 * iTween and starts a coroutine that waits the same travel time. When the wait ends, the bomb
 * hides, spawns the explosion and a ground decal, plays a sound, deals area damage to people and
 * destroys its object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Jalvovik/Projectiles/MortarBomb")]

public class MortarBomb : MonoBehaviour {

    private Transform myTransform;
    private Transform target;
    /// <summary>
    /// Captured at launch, so the damage lands where the target was then, even if it has since
    /// moved.
    /// </summary>
    private Vector3 toPosition;
    private GameObject buildingGameObject;
    private Transform buildingArea;
    private BuildingBase buildingBase;
    private float areaDamageRadius;
    private Transform bomb;
    private Transform particle;

    public GameObject explosionPrefab;

    private float speed = 10.0f;
    private float heightFactor = 0.5f;

    void Awake() {
        myTransform = transform;
    }

    public void IgniteMortarBomb(Transform target, GameObject buildingGameObject, BuildingBase buildingBase, float areaDamageRadius) {
        this.target = target;
        this.toPosition = this.target.position;
        this.buildingGameObject = buildingGameObject;
        // The building's Area child is passed on with the damage call.
        this.buildingArea = this.buildingGameObject.transform.FindChild("Area");
        this.buildingBase = buildingBase;
        this.areaDamageRadius = areaDamageRadius;
        this.bomb = myTransform.FindChild("Wrapper/Bomb");
        this.particle = myTransform.FindChild("Wrapper/Bomb_trail");

        float distance = Vector3.Distance(myTransform.position, target.position);
        // At speed 10, a 30-unit shot takes 3 seconds; the same time drives both the tween and the
        // damage delay.
        float travelTime = distance/speed;

        Vector3 pathOrigin = myTransform.position;
        // The arc points sit 25%, 55% and 80% along the line, at heights of 0.35, 0.5 and 0.35
        // times the distance. For 20 units, they are 5, 11 and 16 units along, at 7, 10 and 7
        // units up.
        Vector3 pathPoint01 = myTransform.position + 0.25f*distance*((this.target.position - myTransform.position).normalized) + Vector3.up*(distance*heightFactor*0.7f);
        Vector3 pathPoint02 = myTransform.position + 0.55f*distance*((this.target.position - myTransform.position).normalized) + Vector3.up*(distance*heightFactor);
        Vector3 pathPoint03 = myTransform.position + 0.80f*distance*((this.target.position - myTransform.position).normalized) + Vector3.up*(distance*heightFactor*0.7f);
        Vector3 pathEnd = target.position;
        Vector3[] pathArray = { pathOrigin, pathPoint01, pathPoint02, pathPoint03, pathEnd };
        iTween.MoveTo(gameObject, iTween.Hash("path", pathArray, "orienttopath", true, "time", travelTime, "easetype", iTween.EaseType.linear));
        StartCoroutine(WaitToCauseDamage(travelTime));
    }

    private IEnumerator WaitToCauseDamage(float seconds) {
        // Counts down in fixed steps, so the explosion comes at about the time the linear tween
        // reaches the end of the path.
        while (seconds > 0.0f) {
            seconds -= Time.fixedDeltaTime;
            yield return new WaitForFixedUpdate();
        }
        // All explosion effects, the damage and the destroy sit inside this check.
        if (bomb != null && bomb.GetComponent<Renderer>() != null) {
            bomb.GetComponent<Renderer>().enabled = false;
            if (particle != null) {
                particle.GetComponent<ParticleSystem>().Stop();
            }
            if (explosionPrefab != null) {
                GameObject explosion = Instantiate(explosionPrefab, myTransform.position, explosionPrefab.transform.rotation) as GameObject;
                if (explosion != null) {
                    // Moves the explosion four units toward the camera along its view axis.
                    explosion.transform.Translate(-ControllerHelper.mainCamera.transform.forward*4, Space.World);
                    if (!Functions.IsLowiPhoneGeneration()) {
                        Transform ruins = myTransform.FindChild("Decal");
                        if (ruins != null) {
                            // Unparenting lets the decal stay in the scene after the bomb object
                            // is destroyed. It is laid flat with a random turn about the vertical,
                            // and only when IsLowiPhoneGeneration is false.
                            ruins.parent = null;
                            ruins.rotation = Quaternion.identity;
                            ruins.Rotate(new Vector3(90.0f, UnityEngine.Random.Range(0.0f, 360.0f), 0.0f));
                            ruins.position = explosion.transform.position;
                            ruins.gameObject.SetActive(true);
                        }
                    }
                }
            }
            ControllerHelper.soundManager.PlaySFX(buildingBase.buildingType, SoundManager.SoundType.ProjectileExplosion);
            // Damage is centred on toPosition at Part01Level, and only people take this hit.
            ControllerHelper.peopleController.TakeAreaHitFromBuilding(buildingGameObject, buildingArea, buildingBase, toPosition, areaDamageRadius, Base.AreaDamageHitPositionLevel.Part01Level);
            Destroy(gameObject);
        }
    }

}
