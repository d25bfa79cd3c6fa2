/*
 * Names create, modify and delete actions as codes 0, 1 and 2.
 */
namespace GeneralLib.DesktopControls
{
    public enum ActionType
    {
        BMCreate = 0,
        BMModify = 1,
        BMDelete = 2,
    }
}
