/*
 * Base view for a shop section: on awake it stores its RectTransform's sizeDelta in Size for other
 * code to read.
 */
using NORLAVEX.Core.ZenjectUi.Presenters;
using UnityEngine;

namespace NORLAVEX.Lobby.Screens.Shop
{
    public class BaseShopContainer : ViewPresenter
    {
        public Vector2 Size { get; private set; }

        protected override void OnAwake()
        {
            var rectTransform = GetComponent<RectTransform>();
            Size = rectTransform.sizeDelta;
        }
    }
}
