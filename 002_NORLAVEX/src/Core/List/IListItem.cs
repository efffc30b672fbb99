/*
 * UI list item with a RectTransform, an index, a selection state and a settable click callback
 * that takes an int.
 */
using System;
using UnityEngine;

namespace NORLAVEX.Core.List
{
    public interface IListItem
    {
        Action<int> OnClickEvent { get; set; }

        bool IsSelected { get; }

        int CurrentIndex { get; set; }

        RectTransform RectTransform { get; }

        void SetSelected(bool status);
    }
}
