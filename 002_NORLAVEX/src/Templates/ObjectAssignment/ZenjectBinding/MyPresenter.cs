/*
 * Shows Zenject filling readonly Text fields, each chosen by an Id. Start writes placeholder text
 * and colours and needs the injection to have finished first.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Templates.ObjectAssignment.ZenjectBinding
{
    public class MyPresenter : MonoBehaviour
    {
        /// <summary>
        /// Each Id must match one given in MyPresenterInstaller, or no binding is found for that
        /// field.
        /// </summary>
        [Inject(Id = "Title")] private readonly Text _titleText;
        [Inject(Id = "Name")] private readonly Text _nameText;
        [Inject(Id = "Description")] private readonly Text _descriptionText;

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
