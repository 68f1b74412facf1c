/*
 * Coroutine helpers that run a callback after a wait; they do nothing until passed to
 * StartCoroutine, and a null callback is skipped.
 */
using System;
using System.Collections;
using PrireLin.Utilities;
using UnityEngine;

namespace PrireLin.Utilities
{
     public static class DelayCall
    {
        public static IEnumerator DoAfter(float time, Action onComplete)
        {
            yield return new WaitForSeconds(time);
            if (onComplete != null)
            {
                onComplete();
            }
        }

        /// <summary>
        /// Waits one frame per count, so 0 or a negative count runs the callback on the first step;
        /// DoAfter(1, cb) picks this frame overload, while DoAfter(1f, cb) waits one scaled second.
        /// </summary>
        public static IEnumerator DoAfter(int frame, Action onComplete)
        {
            for (int i = 0; i < frame; i++)
            {
                yield return null;
            }
            if (onComplete != null)
            {
                onComplete();
            }
        }
    }
}
