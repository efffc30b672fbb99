/*
 * On Awake, creates a 256-pixel square ARGB32 render texture with a 16-bit depth buffer, shows it
 * through the RawImage on the same object, and destroys it together with the object.
 */
using UnityEngine;

namespace NORLAVEX.Battle.Minimap
{
    public class MinimapRenderer : MonoBehaviour
    {
        private RenderTexture _renderTarget;
        public RenderTexture RenderTarget => _renderTarget;
        
        private void Awake()
        {
            int size = 256;
            
            _renderTarget = new RenderTexture(size, size, 16, RenderTextureFormat.ARGB32);
            _renderTarget.Create();
            
            gameObject.GetComponent<UnityEngine.UI.RawImage>().texture = _renderTarget;
        }
        
        private void OnDestroy()
        {
            Destroy(_renderTarget);
        }
    }
}
