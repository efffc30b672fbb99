/*
 * Holds a tutorial dialog's position and size; both are set in the constructor and can be changed
 * later.
 */
using UnityEngine;

namespace NORLAVEX.Tutorial.Battle.UI.Dialog
{
    public class TutorialDialogModel
    {
        public TutorialDialogModel(Vector3 position, Vector2 size)
        {
            Position = position;
            Size = size;
        }

        public Vector3 Position { get; set; }
        public Vector2 Size { get; set; }
    }
}
