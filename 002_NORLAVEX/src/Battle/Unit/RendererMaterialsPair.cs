using UnityEngine;

namespace NORLAVEX.Battle.Unit
{
    /// <summary>
    /// A renderer of the unit together with its original materials, so an override material can
    /// be undone.
    /// </summary>
    public class RendererMaterialsPair
    {
        public Renderer RendererLink { get; set; }

        public Material[] Materials { get; set; }

        public void RestoreMaterials()
        {
            if (RendererLink != null)
            {
                RendererLink.materials = Materials;
            }
        }
    }
}
