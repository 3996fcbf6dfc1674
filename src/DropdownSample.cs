/*
 * On a button click, writes both dropdowns' selected indices into the text, or an error when the
 * placeholder dropdown's value is -1, meaning nothing is chosen.
 */
using TMPro;
using UnityEngine;

public class DropdownSample : MonoBehaviour
{
    #region Inspector Variables
    [SerializeField] private TextMeshProUGUI text;
    [SerializeField] private TMP_Dropdown dropdownWithoutPlaceholder;
    [SerializeField] private TMP_Dropdown dropdownWithPlaceholder;
    #endregion

    public void OnButtonClick()
    {
        text.text = dropdownWithPlaceholder.value > -1 ? "Selected values:\n" + dropdownWithoutPlaceholder.value + " - " + dropdownWithPlaceholder.value : "Error: Please make a selection";
    }
}
