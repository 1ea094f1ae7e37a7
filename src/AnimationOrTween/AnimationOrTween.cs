/*
 * Declares three serializable enums with explicitly assigned values, two of which span -1, 0 and
 * 1.
 */
using UnityEngine;
using System;

namespace AnimationOrTween
{
    [Serializable]
    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    [Serializable]
    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
    }

    [Serializable]
    public enum Direction
    {
        /// <summary>
        /// Casting Direction to int gives -1, 0 or 1.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}
