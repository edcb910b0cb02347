/*
 * Output-enable radio button choices, with fixed integer values from 0 to 4.
 */
namespace TimeMaster.Enums
{
    public enum RadioButtonsOE
    {
        radioButton_On = 0,
        radioButton_Off = 1,
        radioButton_Pin1 = 2,
        radioButton_Pin2 = 3,
        radioButton_Software = 4
    }
}
