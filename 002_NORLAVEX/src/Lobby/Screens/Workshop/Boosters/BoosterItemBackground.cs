/*
 * Shows the one background object set for a booster type and hides the others, using
 * type-to-object pairs set in the inspector.
 */
using JetBrains.Annotations;
using System;
using UnityEngine;

namespace NORLAVEX.Lobby.Screens.Workshop.Boosters
{
    public class BoosterItemBackground : MonoBehaviour
    {
        [Serializable]
        struct BackgroundMapping
        {
            public NORLAVEX.Lobby.Boosters.BoosterType BoosterType;
            public GameObject Background;
        }

        [SerializeField, UsedImplicitly] private BackgroundMapping[] _backgroundMapping;

        public void SetBackground(NORLAVEX.Lobby.Boosters.BoosterType boosterType)
        {
            // FindIndex takes the first matching pair and returns -1 when none matches, and then
            // every background is hidden.
            var selectedMappingIndex = Array.FindIndex(_backgroundMapping, mapping => mapping.BoosterType == boosterType);
            for (int i = 0; i < _backgroundMapping.Length; i++) 
                _backgroundMapping[i].Background.SetActive(i == selectedMappingIndex);
        }
    }
}
