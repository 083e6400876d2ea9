/*
 * Inspector-editable timing for dialog transitions: a tween length and a start delay whose sum is
 * the total time. The fade variant also holds a target alpha from 0 to 1.
 */
using System;
using UnityEngine;

namespace GALMEZA.Dialog {
    [Serializable]
    public struct TimeSetting {
        public float duration;
        public float delayed;

        public float totalDuration() {
            return duration + delayed;
        }
    }

    [Serializable]
    public struct FadeSetting {
        public float duration;
        public float delayed;
        [Range(0, 1f)]
        public float targetAlpha;

        public float totalDuration() {
            return duration + delayed;
        }
    }
}
