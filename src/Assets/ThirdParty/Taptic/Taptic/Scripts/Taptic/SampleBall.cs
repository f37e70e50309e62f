/*
 * Turns each collision of a demo ball into sound and haptic feedback scaled by impact speed. The
 * relative velocity magnitude sets the sound volume and picks one of three ImpactFeedback
 * strengths.
 */
using UnityEngine;

namespace TapticPlugin
{
    [RequireComponent(typeof(Rigidbody))]
    [RequireComponent(typeof(AudioSource))]
    public class SampleBall : MonoBehaviour
    {
        public AudioClip se;

        private Vector3 startPosition;
        private AudioSource audioSource;

        void OnEnable()
        {
            startPosition = transform.position;
            audioSource = GetComponent<AudioSource>();
        }

        void OnCollisionEnter(Collision collision)
        {
            // Relative speed of the two colliding bodies at contact.
            var hit = collision.relativeVelocity.magnitude;

            audioSource.PlayOneShot(se, hit);

            Debug.LogFormat("hit :{0}", hit);

            ImpactFeedback feedback;
            // Below 2 gives Light, 2 up to under 5 gives Midium, and 5 or more gives Heavy; e.g.
            // 3.2 lands in the middle band.
            if (hit < 2f)
            {
                feedback = ImpactFeedback.Light;
            }
            else if (hit < 5f)
            {
                feedback = ImpactFeedback.Midium;
            }
            else
            {
                feedback = ImpactFeedback.Heavy;
            }

            TapticManager.Impact(feedback);
        }

        public void Retey()
        {
            // Moves back to the position captured in OnEnable; the Rigidbody's velocity is not
            // changed.
            transform.position = startPosition;
        }
    }
}
