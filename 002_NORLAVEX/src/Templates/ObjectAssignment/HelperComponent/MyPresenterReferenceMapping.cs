/*
 * Looks up three Text components by hierarchy paths relative to this object during Awake. Other
 * components then read them through properties that have private setters.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Templates.ObjectAssignment.HelperComponent
{
    public class MyPresenterReferenceMapping : MonoBehaviour
    {
        public Text TitleText { get; private set; }
        public Text NameText { get; private set; }
        public Text DescriptionText { get; private set; }

        void Awake()
        {
            // Paths are fixed strings, so the child hierarchy must match them exactly.
            TitleText = transform.Find("TitleBar/TitleText").GetComponent<Text>();
            NameText = transform.Find("Content/NameText").GetComponent<Text>();
            DescriptionText = transform.Find("Content/DescriptionText").GetComponent<Text>();
        }
    }
}
