// Stand-in for DOTween (DG.Tweening), the tweening library: DOScale moves a transform's localScale to
// the target over the given seconds, one engine frame at a time.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOScale(this Transform target, Vector3 endValue, float duration) =>
            SceneManager.tweens.Add(Scale(target, target.localScale, endValue, duration));

        static IEnumerator Scale(Transform target, Vector3 from, Vector3 to, float duration)
        {
            for (float elapsed = 0; elapsed < duration;)
            {
                elapsed += Time.deltaTime;
                float k = Math.Min(1, elapsed / duration);
                target.localScale = new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k);
                yield return null;
            }
        }
    }
}
