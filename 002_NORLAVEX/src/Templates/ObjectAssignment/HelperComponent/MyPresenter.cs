/*
 * Fills a panel's texts through Text references found by a companion mapping component.
 * RequireComponent makes sure that component exists. The mapping resolves the references in its
 * Awake. This class caches the mapping in Awake and uses it only in Start, after every Awake has
 * run.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Templates.ObjectAssignment.HelperComponent
{
    [RequireComponent(typeof(MyPresenterReferenceMapping))]
    public class MyPresenter : MonoBehaviour
    {
        private MyPresenterReferenceMapping _references;

        /// <summary>
        /// Only the mapping component is cached here, because its Text properties may still be
        /// unset during Awake.
        /// </summary>
        void Awake()
        {
            _references = GetComponent<MyPresenterReferenceMapping>();
        }

        void Start()
        {
            Debug.Log("[MyPresenter] Start()");
            
            // Placeholder text and colours fill the three fields.
            _references.TitleText.text = "TITLE";
            _references.TitleText.color = Color.white;

            _references.NameText.text = "NAME";
            _references.NameText.color = Color.green;

            _references.DescriptionText.text = "DESCRIPTION DESCRIPTION DESCRIPTION DESCRIPTION DESCRIPTION DESCRIPTION " +
                                               "DESCRIPTION DESCRIPTION ...";
            _references.DescriptionText.color = Color.cyan;
        }
    }
}
