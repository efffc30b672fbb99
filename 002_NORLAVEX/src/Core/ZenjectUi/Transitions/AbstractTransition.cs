/*
 * Base contract for a MonoBehaviour transition: Play starts it, by default or by clip and trigger
 * name, and returns a transition.
 */
using System;
using UnityEngine;

namespace NORLAVEX.Core.ZenjectUi.Transitions
{
    public abstract class AbstractTransition : MonoBehaviour
    {
        public abstract Action OnComplete { get; set; }

        public abstract AbstractTransition Play();

        public abstract void Clear();

        public abstract AbstractTransition Play(string clipName, string triggerName);

        public abstract void Activate(bool state);
    }
}
