/*
 * Holds sixteen item slots and a selected item; CreateEmpty fills every slot with a new Item.
 */
using UnityEngine;

public class Inventory 
{
    public Item selectedItem;
    public Item[] item = new Item[16];
    
    public void CreateEmpty( ) 
    {
        for(int i = 0; i < item.Length; i++) 
        {
            item[i] = new Item( );
        }
    }
}
