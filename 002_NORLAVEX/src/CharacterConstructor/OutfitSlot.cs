/*
 * A named slot that holds at most one worn outfit and destroys it when it is taken off.
 */
using UnityEngine;

namespace NORLAVEX.CharacterConstructor
{
    public class OutfitSlot
    {
        private string name = "";
        public Outfit WearedOutfit;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// The Unity bool conversion rejects both null and destroyed outfits. Any previous outfit
        /// is overwritten without being destroyed, so callers must call UnwearOutfit first.
        /// </summary>
        public bool WearOutfit(Outfit outfit)
        {
            if (outfit)
            {
                WearedOutfit = outfit;
                return true;
            }
            return false;
        }

        public bool UnwearOutfit()
        {
            if (WearedOutfit != null)
            {
                if (WearedOutfit.SubObjects != null)
                {
                    for (int k = 0; k < WearedOutfit.SubObjects.Length; k++)
                    {
                        // Sub-objects may have been reparented onto bones, so destroying the
                        // outfit would not reach them. Each one is destroyed on its own.
                        Object.Destroy(WearedOutfit.SubObjects[k].gameObject);
                    }
                }

                Object.Destroy(WearedOutfit.gameObject);
                WearedOutfit = null;
                return true;
            }
            return false;
        }
    }
}
