/*
 * Builds a unit model with fixed starting values, passes it to a model editor controller, and logs
 * the model's move speed each time D is pressed.
 */
using JetBrains.Annotations;
using NORLAVEX.UI.Game.DevTools.ModelEditor;
using UnityEngine;

namespace Assets.Source.WarMech.Test
{
    public class DynamicUiTest : MonoBehaviour
    {
        /// <summary>
        /// Set in the inspector; if left empty, Start throws at Init after the model is already
        /// assigned.
        /// </summary>
        [SerializeField, UsedImplicitly] private ModelEditorController _modelEditorController;

        private NORLAVEX.Battle.Unit.UnitModel _model;

        void Start()
        {
            _model = new NORLAVEX.Battle.Unit.UnitModel(300)
            {
                MoveSpeed = new NORLAVEX.Battle.Unit.Attributes.AttributeParameter(10),
                ImmortalTime = 4.5f
            };

            _modelEditorController.Init(_model);
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.D))
            {
                // Reads the live shared model, so the log shows its current move speed.
                Debug.LogFormat("MODEL MoveSpeed: {0}", _model.MoveSpeed);
            }
        }
    }
}
