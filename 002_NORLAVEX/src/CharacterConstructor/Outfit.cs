/*
 * Holds the data of one wearable outfit prefab: the body parts it hides, its grade groups, its
 * sub-objects and where it attaches. It also offers ways to switch grade or material.
 */
using UnityEngine;

namespace NORLAVEX.CharacterConstructor
{
    public class Outfit : MonoBehaviour
    {
        public string[] bodypartsToHide;
        public OutfitGradeContainer[] grades;
        public OutfitSubObject[] SubObjects;

        public string assetName;

        public Renderer[] Renderers;

        /// <summary>
        /// Name of the bone in cachedBones that CharacterConstructor.WearOutfit parents the outfit
        /// to, using Rotation as its local rotation. An empty name leaves the outfit on the
        /// character root.
        /// </summary>
        public string BoneToAttach = "";
        public Vector3 Rotation = Vector3.zero;

        /// <summary>
        /// Grade groups 0 through newGrade are activated and all higher groups are deactivated.
        /// With three groups and newGrade 1, groups 0 and 1 are shown and group 2 is hidden. A
        /// negative value hides every group, and a value past the end shows every group. Null
        /// objects are skipped.
        /// </summary>
        public void ChangeGrade(int newGrade)
        {
            if (grades != null)
            {
                for (int i = 0; i < grades.Length; i++)
                {
                    if (i <= newGrade)
                    {
                        for (int j = 0; j < grades[i].gameObjects.Length; j++)
                        {
                            if (grades[i].gameObjects[j] != null)
                            {
                                grades[i].gameObjects[j].SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < grades[i].gameObjects.Length; j++)
                        {
                            if (grades[i].gameObjects[j] != null)
                            {
                                grades[i].gameObjects[j].SetActive(false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A null material is ignored. The material replaces the shared material of every renderer
        /// in Renderers.
        /// </summary>
        public void ChangeSkin(Material skinMaterial)
        {
            if (skinMaterial == null)
            {
                return;
            }

            // An empty Renderers array is filled from the children first, so prefabs need no
            // hand-filled list.
            if (Renderers.Length == 0)
            {
                ScanForRenderers();
            }

            foreach (Renderer renderer in Renderers)
            {
                renderer.sharedMaterial = skinMaterial;
            }
        }

        public void ScanForRenderers()
        {
            Renderers = GetComponentsInChildren<Renderer>();
        }
    }
}
