/*
 * Warehouse notification names. SHOW_PANEL, REF_STORAGE and ONENABLE are mediator notes, while
 * MOVE_TO_BACKPACK and RESTORT are types the command switches on.
 */
using PureMVC.Patterns;

public class WarehouseNotes
{
    public const string WAREHOUSE_SHOW_PANEL = "WAREHOUSE_SHOW_PANEL";
    public const string WAREHOUSE_REF_STORAGE = "WAREHOUSE_REF_STORAGE";
    public const string WAREHOUSE_MOVE_TO_BACKPACK = "WAREHOUSE_MOVE_TO_BACKPACK";
    public const string WAREHOUSE_RESTORT = "WAREHOUSE_RESTORT";
    public const string WAREHOUSE_ONENABLE = "WAREHOUSE_ONENABLE";
}
