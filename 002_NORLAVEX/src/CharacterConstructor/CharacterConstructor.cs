/*
 * Lets a character be dressed at runtime from prefabs under Resources, and lets it show an
 * outline. Awake caches the body's skinned renderers and the bones under SkinRoot. Body parts and
 * outfit slots are then registered by name. WearOutfit loads an outfit prefab and parents it to
 * the character or to a cached bone. It rebinds the outfit's skinned meshes to the body's bones,
 * hides the body parts the outfit covers and records the outfit in its slot. Every change to
 * outfits or skins ends by calling ProccedOutline, so the current outline setting is applied to
 * any renderers that were just added.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.CharacterConstructor
{
    public class CharacterConstructor : MonoBehaviour {
        /// <summary>
        /// Prefix inside a Resources folder for outfit prefabs and skin materials. Asset names are
        /// appended with no separator, so the value must end with a slash.
        /// </summary>
        public string contentPath = "Characters/Lobby/Prefabs/M/";
        /// <summary>
        /// While true, every method that edits body parts, slots or outfits returns at once without
        /// changing anything.
        /// </summary>
        private bool isBaked;

        public int SkinId { get; set; }

        //Bodyparts
        public Dictionary<string, Transform> CharacterParts;

        //Outfit slots
        public Dictionary<string, OutfitSlot> OutfitSlots;

        //Renderers
        private List<SkinnedMeshRenderer> defaultRenderers;

        //Skinnedmesh rig
        public Transform SkinRoot;
        /// <summary>
        /// Maps each transform name under SkinRoot to its transform. It is filled once in Awake and
        /// lets WearOutfit attach an outfit or sub-object to a bone by name.
        /// </summary>
        private Dictionary<string, Transform> cachedBones;

        //Outline param
        private bool _outline;
        /// <summary>
        /// Outline width and color are kept between calls so that ProccedOutline can apply them
        /// again whenever renderers change.
        /// </summary>
        private float _outlineWidth = 1f;
        private Color _outlineColor = Color.yellow;
        /// <summary>
        /// Master switch: when false, EnableOutline, DisableOutline and ProccedOutline all return
        /// without touching any material.
        /// </summary>
        public bool OutlineSystem;

        void Awake () {
            CharacterParts = new Dictionary<string, Transform>();
            OutfitSlots = new Dictionary<string, OutfitSlot>();
            defaultRenderers = new List<SkinnedMeshRenderer>();
            cachedBones = new Dictionary<string, Transform>();

            //Cache renderers
            var renderers = GetComponentsInChildren<SkinnedMeshRenderer>();
            // Only the skinned renderers present at Awake, normally the bare body, are stored.
            // LinkBones later takes bones only from these, never from outfits added afterwards.
            foreach (var rend in renderers)
            {
                defaultRenderers.Add(rend);
            }

            //Cache skinned mesh bones
            if (SkinRoot != null)
            {
                // SkinRoot must be assigned before Awake runs, or no bones are cached. The result
                // includes SkinRoot itself. Each transform name under it must be unique, because
                // Dictionary.Add throws on a repeated key.
                var transforms = SkinRoot.GetComponentsInChildren<Transform>();
                foreach (var trans in transforms)
                {
                    cachedBones.Add(trans.name, trans);
                }
            }
        }

        /// <summary>
        /// Stores the width and color, then applies them at once. Outfits worn later get them too,
        /// because WearOutfit calls ProccedOutline.
        /// </summary>
        public void EnableOutline(float outlineWidth, Color outlineColor)
        {
            if (!OutlineSystem)
            {
                return;
            }
            _outline = true;
            _outlineWidth = outlineWidth;
            _outlineColor = outlineColor;
            ProccedOutline();
        }
        public void DisableOutline()
        {
            if (!OutlineSystem)
            {
                return;
            }
            _outline = false;
            ProccedOutline();
        }

        /// <summary>
        /// Sets the shader of every child renderer, inactive ones included, to the outline variant
        /// or the plain variant, depending on _outline. It writes to sharedMaterial, so every
        /// renderer that shares one of those materials is changed as well.
        /// </summary>
        private void ProccedOutline()
        {
            if (!OutlineSystem)
            {
                return;
            }
            foreach (Renderer rend in GetComponentsInChildren<Renderer>(true))
            {
                // Objects with "Shadow" in their name keep their own shader.
                if (!rend.gameObject.name.Contains("Shadow"))
                {
                    if (_outline)
                    {
                        rend.sharedMaterial.shader = Shader.Find("Hidden/Braredex/Character/CharacterPBR Outline");
                        rend.sharedMaterial.SetFloat("_Outline", _outlineWidth);
                        rend.sharedMaterial.SetColor("_OutlineColor", _outlineColor);
                    }
                    else
                    {
                        rend.sharedMaterial.shader = Shader.Find("Braredex/Character/CharacterPBR");
                    }
                }

            }
        }

        /// <summary>
        /// Rebuilds this character to match another one by name. It registers the same body parts
        /// against this object's own children, adds the same slots and wears the same assets.
        /// Returns false only when from is null.
        /// </summary>
        public bool Clone(CharacterConstructor from)
        {
            if (from == null)
            {
                Debug.LogError("CharacterConstructor to clone is NULL");
                return false;
            }

            // Outfits are removed while CharacterParts still holds the body parts, so that
            // UnwearOutfit can show the parts again. If the dictionaries were cleared first, the
            // hidden parts would stay inactive.
            UnwearAll();
            CharacterParts.Clear();
            OutfitSlots.Clear();

            //Clone body parts
            foreach (var bodyPart in from.CharacterParts)
            {
                RegisterBodypart(bodyPart.Key);
            }

            // Clone outfit slots
            foreach (var outfitSlot in from.OutfitSlots)
            {
                AddOutfitSlot(outfitSlot.Key);
            }
                
            //Get weared clothes
            var wearedClothes = from.GetWearedSlotsAndAssetsNames();
            foreach (var cloth in wearedClothes)
            {
                WearOutfit(cloth.Key, cloth.Value);
            }

            return true;
        }

        /// <summary>
        /// Binds a name to the first direct child whose name contains "_" followed by that name. It
        /// returns false if the character is baked, if the name is null or empty, if the name is
        /// already registered, or if no child matches.
        /// </summary>
        public bool RegisterBodypart(string bodypartName)
        {
            if (isBaked)
            {
                return false;
            }

            if (bodypartName == null)
            {
                return false;
            }

            if (bodypartName.Length == 0)
            {
                return false;
            }

            if (CharacterParts.ContainsKey(bodypartName))
            {
                return false;
            }

            Transform bodyPart = null;

            for (var x = 0; x < transform.childCount; x++)
            {
                // The match is a substring test, not a full-name test. "Head" matches a child
                // named "M_Head", and also "M_HeadBand" if that child comes first in the order of
                // children.
                if (transform.GetChild(x).name.Contains("_" + bodypartName))
                {
                    bodyPart = transform.GetChild(x);
                    break;
                }
            }

            if (bodyPart == null)
            {
                return false;
            }

            CharacterParts.Add(bodypartName, bodyPart);
            return true;
        }
        /// <summary>
        /// Unlike RegisterBodypart, a name that already exists returns the existing slot instead of
        /// failing. Null is returned only when baked or when the name is null or empty.
        /// </summary>
        public OutfitSlot AddOutfitSlot(string slotName)
        {
            if (isBaked)
            {
                return null;
            }

            if (slotName == null)
            {
                return null;
            }

            if (slotName.Length == 0)
            {
                return null;
            }

            if (OutfitSlots.ContainsKey(slotName))
            {
                return OutfitSlots[slotName];
            }

            var slot = new OutfitSlot();
            slot.Name = slotName;
            OutfitSlots.Add(slotName, slot);

            return slot;
        }

        /// <summary>
        /// Lists the occupied slots with the asset name of each worn outfit. Clone uses this to
        /// replay them on another character.
        /// </summary>
        private Dictionary<string, string> GetWearedSlotsAndAssetsNames()
        {
            var result = new Dictionary<string, string>();

            foreach (var slot in OutfitSlots)
            {
                if (slot.Value.WearedOutfit != null)
                {
                    result.Add(slot.Key, slot.Value.WearedOutfit.assetName);
                }
            }

            return result;
        }

        /// <summary>
        /// Replaces whatever the named slot holds with a new instance of contentPath + assetName. A
        /// missing slot or a bad path is only logged. The new outfit's grade is set from grade, and
        /// skinAssetName, when not empty, names a material loaded from the same folder.
        /// </summary>
        public void WearOutfit(string slotName, string assetName, int grade = 0, string skinAssetName = "")
        {
            if (isBaked)
            {
                return;
            }

            if (OutfitSlots.ContainsKey(slotName))
            {
                var slot = OutfitSlots[slotName];

                if (slot != null)
                {
                    // The old outfit is removed first. This shows the body parts it hid and
                    // destroys it before the new outfit hides its own parts.
                    UnwearOutfit(slotName);

                    var rsc = Resources.Load(contentPath + assetName) as GameObject;

                    if (rsc != null)
                    {
                        GameObject wNewOutfitObject = Instantiate(rsc);

                        var outfit = wNewOutfitObject.GetComponent<Outfit>();
                        if (outfit == null)
                        {
                            // A prefab without an Outfit component is not placed, graded or
                            // recorded in the slot.
                            return;
                        }

                        outfit.assetName = assetName;

                        wNewOutfitObject.transform.SetParent(transform);
                        // Default placement under the character root. It is replaced below when
                        // the outfit names a bone that exists in cachedBones.
                        wNewOutfitObject.transform.localRotation = Quaternion.Euler(-90, 0, 0);

                        if (SkinRoot != null)
                        {
                            // An empty BoneToAttach leaves the outfit under the root. If the name
                            // is not found among the cached bones, the outfit also stays where it
                            // is.
                            if (outfit.BoneToAttach.Length > 0)
                            {
                                Transform bone;
                                // TryGetValue leaves bone null when the name is missing, so the
                                // null check below covers unknown names.
                                cachedBones.TryGetValue(outfit.BoneToAttach, out bone);

                                if (bone != null)
                                {
                                    outfit.transform.SetParent(bone);
                                    outfit.transform.localRotation = Quaternion.Euler(outfit.Rotation);
                                    outfit.transform.localPosition = Vector3.zero;
                                    outfit.transform.localScale = Vector3.one;
                                }
                            }

                            // Sub-objects are moved out of the outfit and onto their own bones,
                            // each with its own position, rotation and scale.
                            // OutfitSlot.UnwearOutfit therefore has to destroy them separately.
                            if (outfit.SubObjects != null)
                            {
                                for (int k = 0; k < outfit.SubObjects.Length; k++)
                                {
                                    Transform bone;
                                    cachedBones.TryGetValue(outfit.SubObjects[k].BoneToAttach, out bone);

                                    if (bone != null)
                                    {
                                        outfit.SubObjects[k].transform.SetParent(bone);
                                        outfit.SubObjects[k].transform.localRotation =
                                            Quaternion.Euler(outfit.SubObjects[k].Rotation);
                                        outfit.SubObjects[k].transform.localPosition = outfit.SubObjects[k].Position;
                                        outfit.SubObjects[k].transform.localScale = outfit.SubObjects[k].Scale;
                                    }
                                }
                            }
                        }

                        // Rebinds every skinned mesh in the outfit to the body's bones, so the
                        // outfit follows the body's animation.
                        PrepareOutfitRig(wNewOutfitObject);

                        // Names that were never registered are logged and skipped. The rest of the
                        // list is still processed.
                        for (int k = 0; k < outfit.bodypartsToHide.Length; k++)
                        {
                            if (CharacterParts.ContainsKey(outfit.bodypartsToHide[k]))
                            {
                                CharacterParts[outfit.bodypartsToHide[k]].gameObject.SetActive(false);
                            }
                            else
                            {
                                Debug.LogError("Can't hide bodypart. Bodypart doesn't exist: " + outfit.bodypartsToHide[k]);
                            }
                        }

                        // The outfit is recorded before grading, and outlining comes last, so that
                        // the renderers just added receive the current outline shader.
                        slot.WearOutfit(outfit);
                        outfit.ChangeGrade(grade);
                        ProccedOutline();

                        if (skinAssetName != "")
                        {
                            // If the material cannot be loaded, Resources.Load returns null, and
                            // Outfit.ChangeSkin ignores a null material.
                            outfit.ChangeSkin(Resources.Load(contentPath + skinAssetName) as Material);
                        }
                    }
                    else
                    {
                        Debug.LogError("Incorrect path " + contentPath + assetName);
                    }
                }
            }
            else
            {
                Debug.Log("Outfit slot " + slotName + " doesn't exist");
            }
        }

        /// <summary>
        /// Does nothing if the slot is missing or empty. See Outfit.ChangeGrade for which grade
        /// objects end up active.
        /// </summary>
        public void ChangeOutfitGrade(string slotName, int newGrade)
        {
            if (isBaked)
            {
                return;
            }

            if (OutfitSlots.ContainsKey(slotName))
            {
                var slot = OutfitSlots[slotName];

                if (slot != null)
                {
                    if (slot.WearedOutfit != null)
                    {
                        slot.WearedOutfit.ChangeGrade(newGrade);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the material from contentPath + newSkin and gives it to every renderer of the worn
        /// outfit. ProccedOutline runs afterwards because the new material still has its own
        /// shader, not the outline one.
        /// </summary>
        public void ChangeOutfitSkin(string slotName, string newSkin)
        {
            if (isBaked)
            {
                return;
            }

            if (OutfitSlots.ContainsKey(slotName))
            {
                var slot = OutfitSlots[slotName];

                if (slot != null)
                {
                    if (slot.WearedOutfit != null)
                    {
                        slot.WearedOutfit.ChangeSkin(Resources.Load(contentPath + newSkin) as Material);
                        ProccedOutline();
                    }
                }
            }
        }

        /// <summary>
        /// Shows the body parts that the worn outfit had hidden, then lets the slot destroy the
        /// outfit and its sub-objects. A missing slot or an empty slot is a no-op, apart from the
        /// outline refresh.
        /// </summary>
        public void UnwearOutfit(string slotName)
        {
            if (isBaked)
            {
                return;
            }

            if (OutfitSlots.ContainsKey(slotName))
            {
                var slot = OutfitSlots[slotName];

                if (slot != null)
                {
                    if (slot.WearedOutfit != null)
                    {
                        for (int k = 0; k < slot.WearedOutfit.bodypartsToHide.Length; k++)
                        {
                            if (CharacterParts.ContainsKey(slot.WearedOutfit.bodypartsToHide[k]))
                            {
                                CharacterParts[slot.WearedOutfit.bodypartsToHide[k]].gameObject.SetActive(true);
                            }
                        }
                    }

                    // This is also called when the slot is empty. In that case it just returns
                    // false.
                    slot.UnwearOutfit();
                    ProccedOutline();
                }
            }
        }

        /// <summary>
        /// Only the slots that hold an outfit are visited. Each of them goes through UnwearOutfit,
        /// so hidden body parts are restored.
        /// </summary>
        public void UnwearAll()
        {
            foreach (var slot in OutfitSlots)
            {
                if (slot.Value.WearedOutfit != null)
                {
                    UnwearOutfit(slot.Key);
                }
            }
        }

        /// <summary>
        /// Every skinned renderer in the outfit is set to update even when offscreen, so its bounds
        /// are recomputed each frame from the relinked bones. It is then passed to LinkBones.
        /// </summary>
        private void PrepareOutfitRig(GameObject outfit)
        {
            SkinnedMeshRenderer[] renderers = outfit.GetComponentsInChildren<SkinnedMeshRenderer>();

            for (int k = 0; k < renderers.Length; k++)
            {
                renderers[k].updateWhenOffscreen = true;
                LinkBones(renderers[k]);
            }
        }

        /// <summary>
        /// Builds a new bone array for the outfit renderer with one entry for each original bone,
        /// in the same order, so the mesh's bone weight indexes stay valid. Each entry is the first
        /// body bone that matches, searched renderer by renderer.
        /// </summary>
        private void LinkBones(SkinnedMeshRenderer renderer)
        {
            List<Transform> sortedBones = new List<Transform>();

            for (int k = 0; k < renderer.bones.Length; k++)
            {
                bool boneLinked = false;

                for (int i = 0; i < defaultRenderers.Count; i++)
                {
                    for (int j = 0; j < defaultRenderers[i].bones.Length; j++)
                    {
                        // An exact name match is tried against every body bone of the current
                        // renderer.
                        if (renderer.bones[k].name == defaultRenderers[i].bones[j].name)
                        {
                            sortedBones.Add(defaultRenderers[i].bones[j]);
                            boneLinked = true;
                            break;
                        }
                        else
                        {
                            // Bones whose names contain "Digit" can also match by their last 8
                            // characters, and both names must be at least 8 long. For example, the
                            // body bone "Bip_L_Digit11" ends in "_Digit11", which is contained in
                            // the outfit bone "ArmorL_Digit11", so the two are linked.
                            if (renderer.bones[k].name.Contains("Digit"))
                            {
                                if (defaultRenderers[i].bones[j].name.Length > 7
                                && renderer.bones[k].name.Length > 7)
                                {
                                    if (renderer.bones[k].name.Contains(defaultRenderers[i].bones[j].name.Substring(defaultRenderers[i].bones[j].name.Length - 8)))
                                    {
                                        sortedBones.Add(defaultRenderers[i].bones[j]);
                                        boneLinked = true;
                                        break;
                                    }

                                    // The same test is made the other way round: the outfit bone's
                                    // last 8 characters are looked for inside the body bone's
                                    // name.
                                    if (defaultRenderers[i].bones[j].name.Contains(renderer.bones[k].name.Substring(renderer.bones[k].name.Length - 8)))
                                    {
                                        sortedBones.Add(defaultRenderers[i].bones[j]);
                                        boneLinked = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // The inner break only leaves the loop over bones. This second break stops the
                    // search over the other renderers once a match has been found.
                    if (boneLinked)
                    {
                        break;
                    }
                }
                if (!boneLinked)
                {
                    sortedBones.Add(renderer.bones[k]);
                }
            }
            // An unmatched bone keeps the outfit's own bone, so the later indexes stay in place.
            renderer.bones = sortedBones.ToArray();
        }

        public void Bake(RawImage debugImage = null, Text debugTime = null)
        {
        }
    }
}
