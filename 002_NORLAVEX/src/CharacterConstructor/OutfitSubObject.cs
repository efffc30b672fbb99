/*
 * Part of an outfit that WearOutfit moves onto its own bone by name, then places there using these
 * local values.
 */
using UnityEngine;

namespace NORLAVEX.CharacterConstructor
{
    public class OutfitSubObject : MonoBehaviour
    {
        public string BoneToAttach = "";
        public Vector3 Rotation = Vector3.zero;
        public Vector3 Position = Vector3.zero;
        public Vector3 Scale = Vector3.one;
    }
}
