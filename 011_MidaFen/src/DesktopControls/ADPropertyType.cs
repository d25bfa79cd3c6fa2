/*
 * Codes 0 to 15 classify a property's value kind, such as text, dropdowns, directory users and
 * groups, dates, checkboxes and images; default(ADPropertyType) is Text.
 */
using System;

namespace GeneralLib.DesktopControls
{
    /// <summary>
    /// Property type used for AD object controls
    /// </summary>
    public enum ADPropertyType
    {
        Text = 0,
        MultiLine = 1,
        Dropdown = 2,
        ADUser = 3,
        ADUsers = 4,
        ADGroups = 5,
        ADObjects = 6,
        DateTime = 7,
        Country = 8,
        MultiValue = 9,
        Check = 10,
        Radio = 11,
        UserAccountControl = 12,
        ProfileHomeFolder = 13,
        Image = 14,
        GroupType = 15,
    }
}
