using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Random = UnityEngine.Random;
using EZ_Pooling;

// Sphere is a small ball entity in a snake/rope that the player can follow as the path can bend along XZ axis..

public class Sphere : MonoBehaviour
{
    public Snake snake;
    public MeshRenderer mesh;
    public TrailRenderer trail;
    public Rigidbody rigid;
    public Collider coll;
    // Explosion
    public ParticleSystemRenderer explodeParticlesRenderer;
    public ParticleSystem explodeParticles;
    // Fever
    public ParticleSystem feverParticles;

    //TESTING

    public SpriteRenderer TESTING_trackingPoint;
    public ParticleSystem TESTING_feverParticles;
    public bool isFirst;
    public bool isReleased;
    public bool isOnJump;
    public bool isOnRing;
    public bool exploded;
    private Vector3 originPos; // set when on jump

    #region Common

    public void Reset(Snake onSnake)
    {
        snake = onSnake;
        CancelInvoke(); // a despawn still pending from its last use

        gameObject.layer = 11;// Player's sphere
        isReleased = false;
        isFirst = false;
        exploded = false;
        isOnJump = false;
        isOnRing = false;
        originPos = Vector3.zero;

        transform.localScale = Vector3.one;
        transform.rotation = Quaternion.identity;

        // Sync the body to the transform so the pooled sphere doesn't snap back to its last
        // position.
        rigid.position = transform.position;
        rigid.ResetInertiaTensor();
        rigid.velocity = Vector3.zero;
        rigid.angularVelocity = Vector3.zero;

        // Reset physic
        rigid.isKinematic = true;
        // Ends non-kinematic even if Stick made the body kinematic during its last use.
        rigid.isKinematic = false;
        rigid.useGravity = false; // a jump or a gap turned it on; on the snake it rides the path

        // Reset collider
        coll.enabled = true;

        // Reset visuals
        mesh.enabled = true;
        // FallToGap may have swapped in a material copy, so restore the shared one.
        mesh.material = GamePlay.Instance.sphereColorMaterial;
        explodeParticlesRenderer.material = GamePlay.Instance.sphereColorMaterial;

        // Trail reset
        trail.Clear();
        TESTING_update();
    }

    public void SetFirst()
    {
        gameObject.layer = 10;// Player's first sphere

        isFirst = true;
        TESTING_update();
    }

    //TESTING

    void TESTING_update()
    {
        if (isFirst)
        {
            if (TESTING.Instance != null)
                TESTING_change();
        }
        else
        {
            if (TESTING.Instance != null)
                TESTING_change();
            if (TESTING.Instance != null && TESTING.trackingPoint)
            {
                mesh.enabled = false;
                TESTING_trackingPoint.enabled = false;
            }
        }
    }

    public void TESTING_change()
    {
        trail.enabled = !TESTING.removeTrail;
        mesh.shadowCastingMode = TESTING.removeShadow ? UnityEngine.Rendering.ShadowCastingMode.Off : UnityEngine.Rendering.ShadowCastingMode.On;
        mesh.enabled = !TESTING.trackingPoint;
        TESTING_trackingPoint.enabled = TESTING.trackingPoint;
    }

    #endregion

    #region Triggers

    private void OnTriggerEnter(Collider other)
    {
        if (exploded)
            return;

        // Layer 8 releases the jump. Layers 9 and 14 only count while the sphere is still on the
        // snake.
        if (other.gameObject.layer == 8) // Jump
        {
            ReleaseFromJump();
        }
        else if (other.gameObject.layer == 9 && !isReleased) // Hit a sphere to collect/booster
        {
            var sphereToCollect = other.gameObject.GetComponent<SphereToCollect>();

            // A layer-9 trigger without SphereToCollect counts as a booster.
            if (sphereToCollect != null)
            {
                snake.HitSphereToCollect(transform.position, sphereToCollect.index);
            }
            else
            {
                snake.HitBooster(transform.position);
            }
        }
        else if (other.gameObject.layer == 14 && !isReleased) // Hit an obstacle gap hole
        {
            FallToGap(other.transform.position);
            snake.HitObstacle();
        }
    }

    private void OnCollisionEnter(UnityEngine.Collision collision)
    {
        // Every ending sets exploded, so a finished sphere never reports a second hit.
        if (exploded)
            return;

        if (collision.gameObject.layer == 8) // Jump - disabled use of trigger on spheres
        {
            HitJump();
        }
        else if (collision.gameObject.layer == 9) // Obstacle
        {
            if (!TESTING.cheat)
            {
                if (isReleased)
                {
                    Explode();
                    snake.HitSpike();
                }
                else
                {
                    // In fever the sphere survives and only the obstacle explodes.
                    if (GameStats.isFever) // ignored
                    {
                        Obstacle obstacle = collision.gameObject.GetComponent<Obstacle>();
                        if (obstacle != null)
                        {
                            obstacle.Explode();
                        }
                    }
                    else
                    {
                        Explode();
                        snake.HitObstacle();
                    }
                }
            }
            else // CHEAT !!!
            {
                if (isReleased)
                {
                    ExplodeIn(missed: false);
                    GameStats.ringMissed = true;
                    snake.parent.HitRingIn();
                }
                else
                {
                    if (GameStats.isFever) // ignored
                    {
                        Obstacle obstacle = collision.gameObject.GetComponent<Obstacle>();
                        if (obstacle != null)
                        {
                            obstacle.Explode();
                        }
                    }
                    else if (snake.spheres.Count == 1)
                    {
                        snake.parent.CHEAT_isMoving = true; // Cheat!!!
                    }
                    else
                    {
                        Explode();
                        snake.HitObstacle();
                    }
                }
            }
        }
        else // Ground
        {
            // Any other layer counts as ground; only released spheres land on it.
            if (isReleased)
            {
                HitRingSurface();
            }
        }
    }

    private void OnCollisionExit(UnityEngine.Collision collision)
    {
        if (TESTING.cheat)
        {
            if (collision.gameObject.layer == 9) // Obstacle
            {
                snake.parent.CHEAT_isMoving = false; // Cheat!!!
            }
        }
    }

    #endregion

    // Update position of the sphere according to the position of path

    public void UpdatePosition(Vector3 position)
    {
        if (isOnJump)
        {
            // On a jump, y rises one-for-one with z travelled since the jump began; e.g. origin (y
            // 1, z 10) at path z 13 gives y 4.
            position.y = originPos.y + position.z - originPos.z;
        }
        else if (!isReleased)
        {
            // On the snake the path drives x and z only.
            position.y = transform.position.y;
        }
        else
        {
            // Once released, physics owns y and z; only x follows the path.
            position.y = transform.position.y;
            position.z = transform.position.z;
        }

        transform.position = position;
    }

    public void HitRingSurface()
    {
        isOnRing = true;
        snake.spheresInAir.Remove(this);
    }

    #region Jump

    public void HitJump()
    {
        // Each sphere starts a jump once, and never after release.
        if (isOnJump || isReleased)
            return;

        isOnJump = true;
        originPos = transform.position; // On jump x/z are managed by the snake
        gameObject.layer = 10; // Player's first sphere
        snake.parent.followCam = false;
        snake.countLabel.gameObject.SetActive(false);
    }

    public void ReleaseFromJump()
    {
        if (!isOnJump || isReleased)
            return;

        isOnJump = false;
        isReleased = true;
        rigid.useGravity = true;
        // Launch 7 up and 7 forward under gravity. The sphere moves from spheres to spheresInAir
        // until HitRingSurface removes it.
        rigid.velocity = new Vector3(0, 7f, 7f);

        snake.spheresInAir.Add(this);
        snake.spheres.Remove(this);
        if (isFirst) // if the jumper was the first sphere, swap its position with the second one
        {
            snake.ChangePivot();
        }
    }

    #endregion

    #region Explosins/Endings

    public void Stick(Transform toStick)
    {
        if (exploded)
            return;

        // Set first so triggers and the other endings ignore this sphere from now on.
        exploded = true;

        transform.SetParent(toStick, true);
        snake.spheres.Remove(this);
        coll.enabled = false;
        rigid.useGravity = false;
        // Kinematic with no gravity so physics doesn't pull it off its new parent.
        rigid.isKinematic = true;
        transform.DOLocalMove(toStick.up * 2f + toStick.forward * 2.5f, 0.2f);
    }

    public void Explode()
    {
        if (exploded)
            return;

        exploded = true;

        snake.spheres.Remove(this);
        if (isFirst) // if the sphere to explode was the first one, swap its position with the second one
        {
            snake.ChangePivot();
        }
        coll.enabled = false;
        if (!TESTING.trackingPoint)
        {
            mesh.enabled = false;
            var mainModule = explodeParticles.main;
            mainModule.startColor = mesh.material.color;
            explodeParticles.Play();
        }
        else
            mesh.enabled = false;
        // Invoked by name; Reset's CancelInvoke drops it if the sphere is reused before it fires.
        Invoke("Despawn", 0.5f);
    }

    public void FallToGap(Vector3 gapPosition)
    {
        if (exploded)
            return;

        exploded = true;

        snake.spheres.Remove(this);
        if (isFirst) // if the sphere to explode was the first one, swap its position with the second one
        {
            snake.ChangePivot();
        }
        rigid.useGravity = true;
        // Velocity equals the offset to the gap, so without gravity it would reach the gap center
        // in about 1 s.
        rigid.velocity = gapPosition - transform.position;
        // Copy the material so the render queue change leaves the shared sphere material
        // untouched. 1995 draws just before the default opaque queue of 2000.
        mesh.material = new Material(mesh.material);
        mesh.material.renderQueue = 1995;
        gameObject.layer = 15; // obstacle to background (player's background)
        Invoke("Despawn", 2.5f);
    }

    public void ExplodeIn(bool missed)
    {
        if (exploded)
            return;

        exploded = true;

        snake.spheres.Remove(this);
        if (isFirst) // if the sphere to explode was the first one, swap its position with the second one
        {
            snake.ChangePivot();
        }
        if (!missed)
            transform.DOMoveX(0, 0.25f).SetDelay(0.25f); // go to center

        transform.DOScale(0, 0.25f).SetDelay(0.25f);
        Invoke("Despawn", 0.5f);
    }

    public void Despawn()
    {
        EZ_PoolManager.Despawn(transform);
    }

    #endregion
}
