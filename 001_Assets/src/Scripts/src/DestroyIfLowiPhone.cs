/*
 * Destroys its GameObject on low-generation iPhones; otherwise it removes only this component, so
 * the check runs once.
 */
using UnityEngine;

[AddComponentMenu("Jalvovik/Misc/DestroyIfLowiPhone")]
public class DestroyIfLowiPhone : MonoBehaviour
{
    void Start()
    {
        if (Functions.IsLowiPhoneGeneration())
            Destroy(gameObject);
        else
            Destroy(gameObject.GetComponent<DestroyIfLowiPhone>());
    }
}
