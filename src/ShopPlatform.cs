/*
 * One slot of the shop strip. It may hold a skin model under skinRoll, moves itself around the
 * strip in Update, and plays its own rise, fall and skin jump animations. ShopController sets
 * minX, maxX and togglePositionOffset when it creates the slot.
 */
using UnityEngine;
using System.Collections;
using System;

public class ShopPlatform : MonoBehaviour
{
    [HideInInspector] public float minX;
    [HideInInspector] public float maxX;

    [HideInInspector] public ShopController shop;

    public delegate void AnimationComplete();

    public int skinIndex = -1;

    public Transform middleSquare;
    public GameObject wrapper;
    public Transform skinRoll;
    public int positionIndex;
    public bool HasSkin { private set; get; }

    public float togglePositionOffset;

    public Animator animator;
    public Animator skinAnimator;

    private static AnimationComplete hd;

    /// <summary>
    /// Starts as an empty delegate, so the animation end handlers can invoke it with no subscribers
    /// without throwing.
    /// </summary>
    public AnimationComplete OnAnimationCompleteEvent = delegate { };

    void Update()
    {
        // Each frame, a platform past maxX jumps back by the strip width and one past minX jumps
        // forward, so the platforms form a loop. With maxX 10, minX -5 and width 15, world x 10.5
        // becomes -4.5.
        if (transform.position.x > maxX)
        {
            transform.localPosition = transform.localPosition - new Vector3(togglePositionOffset, 0, 0);
        }

        if (transform.position.x < minX)
        {
            transform.localPosition = transform.localPosition + new Vector3(togglePositionOffset, 0, 0);
        }
    }

    public void SetSkin(GameObject s, int i)
    {
        // Removes any previous skin first, so calling it again, as UnlockSkin does, swaps the view
        // rather than stacking a second one.
        Util.removeChildren(skinRoll.transform);
        s.transform.SetParent(skinRoll);
        s.transform.localPosition = Vector3.zero;
        s.transform.localRotation = Quaternion.Euler(0, 180, 0);
        name = "Platform for " + s.name;
        HasSkin = true;
        skinIndex = i;
    }

    public void FallDownWithRandomDelay()
    {
        // Cancels any pending delayed rise or fall so only the latest request plays, after a
        // random delay of up to 0.1 s.
        StopAllCoroutines();
        StartCoroutine(FallDown(UnityEngine.Random.Range(0f, 0.1f)));
    }

    IEnumerator FallDown(float delay)
    {
        yield return new WaitForSeconds(delay);

        animator.Play("Down");

        yield return null;
    }

    public void MoveUpWithRandomDelay()
    {
        StopAllCoroutines();
        StartCoroutine(MoveUp(UnityEngine.Random.Range(0f, 0.1f)));
    }

    IEnumerator MoveUp(float delay)
    {
        yield return new WaitForSeconds(delay);

        animator.Play("Up");

        yield return null;
    }

    // events
    public void AnimationDownEnd()
    {
        OnAnimationCompleteEvent();
    }

    public void AnimationUpEnd()
    {
        OnAnimationCompleteEvent();
    }

    public void StartSkinRollAnimation()
    {
        skinAnimator.Play("Jumping");
    }

    public void StopSkinRollAnimation()
    {
        skinAnimator.Play("Idle");
    }

}
