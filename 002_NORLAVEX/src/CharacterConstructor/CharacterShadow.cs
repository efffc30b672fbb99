/*
 * Each frame, moves each shadow transform under its paired bone. The shadow keeps the bone's x and
 * z but sits at a fixed world height of _projectionHeight.
 */
using UnityEngine;

namespace NORLAVEX.CharacterConstructor
{
    public class CharacterShadow : MonoBehaviour
    {
        [SerializeField]
        private CharacterShadowPair[] _shadows;
        [SerializeField]
        private float _projectionHeight = 0.05f;

        private void Update() 
        {
            for(int i=0;i<_shadows.Length;i++)
            {
                Vector3 pos = _shadows[i].Bone.position;
                pos.y = _projectionHeight;
                _shadows[i].Shadow.position = pos;
            }
        }
    }

    /// <summary>
    /// Inspector pair that links one bone to the shadow object that follows it.
    /// </summary>
    [System.Serializable] 
    public class CharacterShadowPair 
    {
        public Transform Bone;
        public Transform Shadow;
    }
}
