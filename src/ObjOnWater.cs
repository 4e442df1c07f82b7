/*
 * When the object enters a trigger on the Water layer, it spawns a splash effect, shows and plays
 * the wave particle, freezes its Rigidbody and starts an endless bob through DoWave.
 */
using UnityEngine;
using DG.Tweening;

public class ObjOnWater : MonoBehaviour
{

    public ParticleSystem waveParticle;
    public GameObject waterEffect;
    public float duration = 1f;
    public float waveDistance = 0.3f;
    public bool autoStart = true;

    /// <summary>
    /// Splash counter: only the first two water entries spawn waterEffect. Later entries just
    /// restart the particle and the bob.
    /// </summary>
    private int waterumber = 2;

    public ObjOnWater()
    {
    }

    public void Start()
    {
        // The particle is hidden until the first water contact.
        waveParticle.gameObject.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == (int)SRLayers.Water)
        {
            if (waterEffect != null && waterumber > 0)
            {
                waterumber--;
                GameObject.Instantiate(waterEffect, this.transform.position, Quaternion.Euler(Vector3.zero));
            }

            waveParticle.gameObject.SetActive(true);
            waveParticle.Play();

            Rigidbody rigidbody = GetComponent<Rigidbody>();
            // Kinematic with zeroed velocities stops physics, so only the bob tween moves the
            // object.
            rigidbody.isKinematic = true;
            rigidbody.velocity = Vector3.zero;
            rigidbody.angularVelocity = Vector3.zero;

            this.DoWave();
        }
    }

    void OnTriggerExit()
    {

    }

    public void DoWave()
    {
        // Relative yoyo loop bobbing up by waveDistance and back forever; each further entry
        // restarts it rather than stacking another tween.
        this.transform.DOKill();
        this.transform.DOMoveY(waveDistance, duration).SetRelative(true).SetLoops(-1, LoopType.Yoyo);
    }
}
