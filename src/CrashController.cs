/*
 * Plays a crash sound on collision, louder for faster and more head-on impacts.
 */
using UnityEngine;

[System.Serializable]
public class CrashController : MonoBehaviour {


    public SoundController sound;
    MyCar car;

    void OnCollisionEnter(Collision collInfo)
    {
        if (enabled && collInfo.contacts.Length > 0)
        {
            float volume = Mathf.Clamp01(collInfo.relativeVelocity.magnitude * 0.08f);
            // Scaled by how head-on the hit is, with a 0.3 floor, then mapped into 0.5–1: speed 10
            // and a glancing hit give 0.8 × 0.3 = 0.24, then 0.62.
            volume *= Mathf.Clamp01(0.3f + Mathf.Abs(Vector3.Dot(collInfo.relativeVelocity.normalized, collInfo.contacts[0].normal)));
            volume = volume * 0.5f + 0.5f;
            StartCoroutine(sound.Crash(volume));
        }
    }


    void Start()
    {

        sound = (SoundController)transform.root.GetComponent(typeof(SoundController));
        car = (MyCar)transform.GetComponent(typeof(MyCar));



    }
}
