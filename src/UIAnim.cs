/*
 * Coroutine UI animations that count time by adding Time.deltaTime once per frame. A group waits
 * out its delay, then either runs its children one after another or starts them all at once on
 * CoroutineObject. The alpha animation fades a target's CanvasGroup to a value over a duration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UI.Animation.Extensions.AnimationGroup
{
    public abstract class UIAnim
    {
        public abstract IEnumerator DoAnimation();
    }

    public class UIAnim_Group : UIAnim
    {
        bool mParallel;
        float mDelay;
        List<UIAnim> mAnimations = new List<UIAnim>();

        public UIAnim_Group(bool pParallel, float pDelay)
        {
            mParallel = pParallel;
            mDelay = pDelay;
        }

        public void AddAnimation(UIAnim pAnimation)
        {
            mAnimations.Add(pAnimation);
        }

        public override IEnumerator DoAnimation()
        {
            // A zero or negative delay skips the wait entirely.
            for (float lTime = 0; lTime < mDelay; lTime += Time.deltaTime)
            {
                yield return null;
            }
            foreach (UIAnim lAnimation in mAnimations)
            {
                if (mParallel)
                {
                    // Parallel children run on the shared CoroutineObject, so the group's own
                    // coroutine ends without waiting for them.
                    CoroutineObject.GetInstance().StartCoroutine(lAnimation.DoAnimation());
                }
                else
                {
                    // Yielding the child enumerator makes the group wait for that child before
                    // starting the next one.
                    yield return lAnimation.DoAnimation();
                }
            }
        }
    }

    public class UIAnim_ChangeAlphaGroup : UIAnim
    {
        float mDuration;
        RectTransform mTarget;
        float mAlpha;

        public UIAnim_ChangeAlphaGroup(float pDuration, RectTransform pTarget, float pAlpha)
        {
            mDuration = pDuration;
            mTarget = pTarget;
            mAlpha = pAlpha;
        }

        public override IEnumerator DoAnimation()
        {
            // The start alpha is read when the animation runs, not when it is built, and the
            // target must have a CanvasGroup.
            CanvasGroup lGroup = mTarget.GetComponent<CanvasGroup>();
            float lStart = lGroup.alpha;
            for (float lTime = 0; lTime < mDuration; lTime += Time.deltaTime)
            {
                // Going from 1 to 0 over 0.5 s at 60 fps, the last frame inside the loop sets
                // about 0.03, so the assignment after the loop is what reaches the exact target.
                lGroup.alpha = Mathf.Lerp(lStart, mAlpha, lTime / mDuration);
                yield return null;
            }
            lGroup.alpha = mAlpha;
        }
    }
}
