/*
 * Shows an attribute-driven way to fill fields. Each Text field names its hierarchy path with
 * ObjectMapping. The required ObjectReferenceMapper sets these fields in its Awake. Start then
 * writes placeholder text and colours, relying on that assignment having happened first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Templates.ObjectAssignment.HelperComponentAttribute
{
    [RequireComponent(typeof(ObjectReferenceMapper))]
    public class MyPresenter : MonoBehaviour
    {
        /// <summary>
        /// Paths are relative to this GameObject's transform, not to the scene root.
        /// </summary>
        [ObjectMapping("TitleBar/TitleText")] private Text _titleText;
        [ObjectMapping("Content/NameText")] private Text _nameText;
        [ObjectMapping("Content/DescriptionText")] private Text _descriptionText;

        void Start()
        {
            Debug.Log("[MyPresenter] Start()");
            
            _titleText.text = "TITLE";
            _titleText.color = Color.white;

            _nameText.text = "NAME";
            _nameText.color = Color.green;

            _descriptionText.text = "DESCRIPTION DESCRIPTION DESCRIPTION DESCRIPTION DESCRIPTION DESCRIPTION " +
                                    "DESCRIPTION DESCRIPTION ...";
            _descriptionText.color = Color.cyan;
        }
    }
}
