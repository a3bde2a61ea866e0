/*
 * Controls the ball's tether, facing and death. AttachTether moves the hook object to a point,
 * shows both hand rays, enables the SpringJoint2D and plays the tether sound; it does nothing once
 * IsDying is set. BreakTether hides the rays and disables the joint. FixedUpdate flips the sprite
 * by comparing the current x position with lastPosition from the previous physics step.
 * BlackHoleKill stops physics on the body, starts the death animation and runs a coroutine that
 * shrinks the ball towards a point, then calls LevelManager.PlayerDied.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Player : MonoBehaviour {
    public GameObject tetherHookObject;
    public TetherRay rightHand;
    public TetherRay leftHand;
    public bool IsDying;

    private SpringJoint2D joint;
    private Vector3 lastPosition = new Vector3 (0f, 0f, 0f);
    private AudioSource tetherSourceSound;
    private Animator playerAnimator;

    public void Awake () {
        joint = GetComponent<SpringJoint2D> ();
        tetherSourceSound = GetComponent<AudioSource> ();
        playerAnimator = GetComponent<Animator> ();
    }

    public void Start () {
        // Starts untethered, with the rays hidden and the joint off.
        BreakTether ();
    }

    public void BeHappy () {
        // Uses the same IsTethered animator flag as the tether, so BreakTether also ends the happy
        // state.
        playerAnimator.SetBool ("IsTethered", true);
    }

    public void DontBeHappy () {
        playerAnimator.SetBool ("IsTethered", false);
    }

    public void AttachTether (Vector2 toPoint) {
        if (!IsDying) {
            tetherHookObject.transform.position = toPoint;

            if (rightHand)
                rightHand.ShowRay(true);

            if (leftHand)
                leftHand.ShowRay(true);

            if (joint)
                joint.enabled = true;

            if (!tetherSourceSound.isPlaying) {
                tetherSourceSound.Play();
            }

            playerAnimator.SetBool ("IsTethered", true);
        }
    }

    public void BreakTether () {
        if (rightHand)
            rightHand.ShowRay(false);

        if (leftHand)
            leftHand.ShowRay(false);

        if (joint)
            joint.enabled = false;

        playerAnimator.SetBool ("IsTethered", false);
    }

    public void FixedUpdate () {
        if (!IsDying) {
            // An x scale of 1 faces left; -1 is used otherwise, including when the ball has not
            // moved.
            transform.localScale = new Vector3(IsFacingLeft() ? 1 : -1, 1, 1);
        }

        // Stored after the flip, so the next physics step compares against this position.
        lastPosition = transform.position;
    }

    public void BlackHoleKill (Vector3 towards) {
        BreakTether ();        
        this.IsDying = true;

        // Start the special death animation
        Rigidbody2D thisRigidBody = GetComponent<Rigidbody2D> ();        
        // Making the body kinematic stops gravity and forces from acting on it, so SpinDeathCo can
        // move it directly.
        thisRigidBody.isKinematic = true;
        playerAnimator.SetBool ("IsBlackHoleDying", true);

        // play the float away to nothing animation for a maximum of 2 seconds
        StartCoroutine (SpinDeathCo (towards));
    }

    float MovingSpeed()
    {
        return Math.Abs(lastPosition.x - this.transform.position.x);
    }

    bool IsFacingLeft()
    {
        return lastPosition.x > this.transform.position.x;
    }

    bool IsStill()
    {
        return lastPosition.x == this.transform.position.x && lastPosition.y == this.transform.position.y;
    }

    IEnumerator SpinDeathCo (Vector3 towards) {
        float speed = 10f;
        float scale = 1.0f;
        // The scale drops by 0.1 every 0.02 s, starting from 1.0, until it falls below -0.1, which
        // takes about a dozen steps. WaitForSeconds uses scaled time, so a timeScale of 0 holds
        // the animation.
        while (scale >= -0.1f) {
            transform.localScale = new Vector3(IsFacingLeft() ? scale : -scale, scale, scale);
            transform.position = Vector2.MoveTowards(transform.position, towards, speed * Time.deltaTime);
            
            yield return new WaitForSeconds(0.02f);            

                scale -= 0.1f;
            
        }

        yield return new WaitForSeconds (1f);
		LevelManager.Instance.PlayerDied();

        yield return null;
    }
}
