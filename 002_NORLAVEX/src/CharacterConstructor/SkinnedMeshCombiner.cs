/*
 * Merges every skinned mesh under a game object into one SkinnedMeshRenderer added to that object.
 * Bone lists and bone weights are concatenated, with the indexes shifted for each source mesh.
 * Each mesh's main texture is packed into one atlas, and each vertex's UVs are remapped into its
 * mesh's rect. The source objects are destroyed. The result uses a new material made from the
 * given shader. An optional RawImage and Text show the atlas and the elapsed milliseconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.CharacterConstructor
{
    /// <summary>
    /// Skinned Mesh Combiner - combines the skinned meshes of a character into one skinned mesh
    /// and packs their textures into a single atlas.
    /// </summary>
    public class SkinnedMeshCombiner
    {
        //Combines all the children meshes with one parent
        public static void Combine(GameObject gameObject, Shader shader, RawImage debugImage = null, Text debugTime = null)
        {
            var ticks = System.Environment.TickCount;

            var wSkinnedMeshes = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
            var wBones = new List<Transform>();
            var wBoneWeights = new List<BoneWeight>();
            var wCombines = new List<CombineInstance>();
            var wTextures = new List<Texture2D>();

            int total = 0;

            // Calculate number of submeshes
            foreach (var wSkinnedMesh in wSkinnedMeshes)
            {
                // Sizes wVertexCountIds. That array is filled with one entry per source mesh, at
                // the index of the mesh.
                total += wSkinnedMesh.sharedMesh.subMeshCount;
            }

            //Vertex ids for sorting UV channels
            int[] wVertexCountIds = new int[total];

            // Running count of the bones appended so far. It is added to each later mesh's bone
            // weight indexes.
            int numBonesAlready = 0; //Used to shift bones for each instance

            //Combine each skinned mesh with parent
            for (var i = 0; i < wSkinnedMeshes.Length; i++)
            {
                var wSkinnedMesh = wSkinnedMeshes[i];
                var wBoneWeight = new CombineInstance();

                //Combine bone weights with shifted bones
                foreach (var weight in wSkinnedMesh.sharedMesh.boneWeights)
                {
                    var w = weight;
                    // If the first mesh has 20 bones, a bone index of 3 in the second mesh becomes
                    // 23. That is where its bone sits in wBones, which is appended in the same
                    // order.
                    w.boneIndex0 += numBonesAlready;
                    w.boneIndex1 += numBonesAlready;
                    w.boneIndex2 += numBonesAlready;
                    w.boneIndex3 += numBonesAlready;
                    wBoneWeights.Add(w);
                }
                numBonesAlready += wSkinnedMesh.bones.Length;

                foreach (var bone in wSkinnedMesh.bones)
                {
                    wBones.Add(bone);
                }

                // A mesh without a texture adds a plain white texture, so every mesh keeps its
                // own atlas rect.
                if (wSkinnedMesh.material.mainTexture != null)
                {
                    wTextures.Add(
                        wSkinnedMesh.GetComponent<Renderer>().material.mainTexture as Texture2D);
                }
                else
                {
                    var wBlank = new Texture2D(1, 1);
                    wBlank.SetPixel(0, 0, Color.white);
                    wBlank.Apply();
                    wTextures.Add(wBlank);
                }

                wBoneWeight.mesh = wSkinnedMesh.sharedMesh;
                // The vertex count per mesh marks where its UV range ends in the combined mesh,
                // which keeps the mesh order.
                wVertexCountIds[i] = wBoneWeight.mesh.vertexCount;

                // Moves the mesh's vertices from its own space into the space of the target
                // object, the same space the bindposes below are built for.
                wBoneWeight.transform = gameObject.transform.worldToLocalMatrix * wSkinnedMesh.transform.localToWorldMatrix;
                wCombines.Add(wBoneWeight);
                // Unity's Object.Destroy takes effect at the end of the frame, so the source data
                // used later in this method is still readable here.
                Object.Destroy(wSkinnedMesh.gameObject); //destory source mesh
            }

            //Extract to transform matrix
            var wTransforms = new List<Matrix4x4>();
            for (var i = 0; i < wBones.Count; i++)
            {
                // Bindpose for each bone: maps the target object's local space into that bone's
                // local space, matching the combine transforms above.
                wTransforms.Add(wBones[i].worldToLocalMatrix * gameObject.transform.localToWorldMatrix);
            }

            //Add new skinned mesh renderer to this object
            var wCombinedSkinnedMesh = gameObject.AddComponent<SkinnedMeshRenderer>();
            wCombinedSkinnedMesh.sharedMesh = new Mesh();
            // Merges all submeshes into one and applies the per-mesh matrices, so one material can
            // draw the whole mesh.
            wCombinedSkinnedMesh.sharedMesh.CombineMeshes(wCombines.ToArray(), true, true);
            
            var atlasTex = new Texture2D(2, 2, TextureFormat.RGB24, false);
            // Packs the textures with no padding into an atlas of at most 512 pixels and marks it
            // no longer readable. It returns one normalized rect per texture, in the order the
            // meshes were visited.
            var uvList = atlasTex.PackTextures(wTextures.ToArray(), 0, 512, true);

            atlasTex.wrapMode = TextureWrapMode.Repeat;

            //UV adjustment
            var wUVs = wCombinedSkinnedMesh.sharedMesh.uv;

            var wUvs = new Vector2[wUVs.Length];
            int wCurrentMatIndex = 0;

            int wCurrentVertexStart = 0;
            for (var j = 0; j < wUvs.Length; j++)
            {
                // Scales and offsets the UV into the mesh's rect. For a rect at (0.5, 0) with size
                // 0.5 × 0.5, a UV of (0.2, 0.4) becomes (0.6, 0.2).
                wUvs[j].x = (wUVs[j].x * uvList[wCurrentMatIndex].width) + uvList[wCurrentMatIndex].x;
                wUvs[j].y = (wUVs[j].y * uvList[wCurrentMatIndex].height) + uvList[wCurrentMatIndex].y;

                // Moves on to the next rect once a mesh's range ends.
                if (j + 1 >= wVertexCountIds[wCurrentMatIndex] + wCurrentVertexStart)
                {
                    wCurrentVertexStart += wVertexCountIds[wCurrentMatIndex];
                    wCurrentMatIndex++;
                }
            }

            //Assign materials
            var combinedMaterial = new Material(shader);
            combinedMaterial.mainTexture = atlasTex;

            wCombinedSkinnedMesh.sharedMesh.uv = wUvs;
            wCombinedSkinnedMesh.sharedMaterial = combinedMaterial;

            wCombinedSkinnedMesh.bones = wBones.ToArray();
            wCombinedSkinnedMesh.sharedMesh.boneWeights = wBoneWeights.ToArray();
            wCombinedSkinnedMesh.sharedMesh.bindposes = wTransforms.ToArray();
            wCombinedSkinnedMesh.sharedMesh.RecalculateBounds();

            var ticks2 = System.Environment.TickCount;

            if (debugImage != null)
            {
                debugImage.texture = atlasTex;
                debugImage.rectTransform.sizeDelta = new Vector2(atlasTex.width, atlasTex.height);

                // Moves the debug image right and down by half the atlas size.
                debugImage.rectTransform.localPosition = new Vector3(
                    debugImage.rectTransform.localPosition.x + (atlasTex.width / 2),
                    debugImage.rectTransform.localPosition.y - (atlasTex.height / 2),
                    0
                );
            }

            if (debugTime != null)
            {
                // TickCount is in milliseconds, so this is the wall time the combine took.
                debugTime.text = "Time: " + (ticks2 - ticks) + " ms";
            }
        }
    }
}
