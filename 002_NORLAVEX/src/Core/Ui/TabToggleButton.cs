using UnityEngine.UI;

namespace NORLAVEX.Core.Ui
{
    /// <summary>
    /// One tab of a tab group: a toggle that is on while its tab is shown.
    /// </summary>
    public class TabToggleButton : Toggle
    {
        public Toggle Toggle => this;

        /// <summary>
        /// Turns this tab on.
        /// </summary>
        public void SetActive()
        {
            isOn = true;
        }
    }
}
