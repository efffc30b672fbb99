using NORLAVEX.Battle.Unit;
using UnityEngine;

namespace NORLAVEX.UI.Game.DevTools.ModelEditor
{
    /// <summary>
    /// Developer tool of the UI test scene that edits a unit model it is handed.
    /// </summary>
    public class ModelEditorController : MonoBehaviour
    {
        public UnitModel Model { get; private set; }

        public void Init(UnitModel model)
        {
            Model = model;
        }
    }
}
