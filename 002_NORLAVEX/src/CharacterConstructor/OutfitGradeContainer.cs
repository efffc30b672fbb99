/*
 * One grade level: the objects that Outfit.ChangeGrade shows or hides together.
 */
using System;
using UnityEngine;

namespace NORLAVEX.CharacterConstructor
{
    [Serializable]
    public class OutfitGradeContainer
    {
        public GameObject[] gameObjects;
    }
}
